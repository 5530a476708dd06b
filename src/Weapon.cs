using UnityEngine;

public enum WEAPONTYPE
{
	melee,oneHanded,twoHanded
}

[System.Serializable] public struct WeaponData
{
	public float firingRate;	// Speed of firing
	public int baseDamagePerLevel;	//Damage per level
	public int levelPrice;	// Price per level
}

[System.Serializable] public struct WeaponMkData
{
	public int mkLevelReq;
	public Sprite mkWeaponSprite;
	public WeaponSkin mkWeaponSkin;
	public string soundGroup;
	public int magazineSize;
	public float reloadTime;
}

public class Weapon : MonoBehaviour
{
	public WEAPONTYPE weaponType;

	public string weaponName = "No Name";
	[HideInInspector] public string currentWeapon;
	[MultilineAttribute(4)]public string weaponDesc="No Name";

	public WeaponData[] weaponStatsPerLevel;
	/// <summary>
	/// Entries must rise in mkLevelReq, because GetWeaponMK and CheckForMaxLevelReached read them
	/// in order.
	/// </summary>
	public WeaponMkData[] mkStatsPerLevel;

	public int WeaponAnimID;
	/// <summary>
	/// -1 maps to mk 0 in GetWeaponMK, but per-level tables need 0 or more.
	/// </summary>
	public int weaponLevel = -1;
	[HideInInspector] public int currentAmmountOfBullets;

	public FIRINGMODE firingMode;
	protected GameManager gameManager;

	void Start()
	{
	}


	public void Init()
	{
		gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
	}

	#region Getter and Setter Methods
	/// <summary>
	/// Only the current mk's skin stays active, and its sound group becomes currentWeapon.
	/// </summary>
	public void LoadCurrentSkin(){
		for(int i=0; i < mkStatsPerLevel.Length;i++){
			if(i == GetWeaponMK(weaponLevel)){
				mkStatsPerLevel[i].mkWeaponSkin.gameObject.SetActive(true);
				currentWeapon = mkStatsPerLevel[i].soundGroup;

             }else{
				mkStatsPerLevel[i].mkWeaponSkin.gameObject.SetActive(false);
			}
		}
	}

	//Return true if the last mk is reached else return false
	public bool CheckForMaxLevelReached(int _level){
		//Check how many skinLV are set as max level
		int mkLevelsReached = 0;
		// True only when the level meets every mk requirement; an empty table gives true.
		for(int i=0;i< mkStatsPerLevel.Length;i++){
			if(_level >= mkStatsPerLevel[i].mkLevelReq)
				mkLevelsReached ++;
			else
				return false;
		}
		
		if(mkLevelsReached >= mkStatsPerLevel.Length)
			return true;
		else
			return false;
	}

	/// <summary>
	/// With requirements 0, 5 and 10, level 7 gives mk 1 and level 12 gives mk 2.
	/// </summary>
	public int GetWeaponMK(int _level){

		int returnVal = 0;
		for(int i=0; i < mkStatsPerLevel.Length;i++){

			//Return 0, because of the -1 level as default.
			if(_level == -1)
			{
				returnVal = 0;
				return returnVal;
			}

			//Check if the current iterration is bigger as the length -1
			if(i >=  mkStatsPerLevel.Length-1)
			{
				returnVal = mkStatsPerLevel.Length-1;
				break;
			}

			//if the level is in between the current and next level return the current iteration.
			if(_level >= mkStatsPerLevel[i].mkLevelReq && _level < mkStatsPerLevel[i+1].mkLevelReq)
			{
				returnVal = i;
				break;
			}
		}

		// Reached with returnVal 0 only when the table is empty, which then returns -1.
		if(returnVal >= mkStatsPerLevel.Length)
			returnVal--;

		return returnVal;
	}


	/// <summary>
	/// Levels stop at the last mk requirement, so per-level tables must reach that index.
	/// </summary>
	public void LevelUP(){
		if(!CheckForMaxLevelReached(weaponLevel))
			weaponLevel++;
	}

	#endregion

	public virtual void MeleeDamage(Collider2D _Other){}


}
