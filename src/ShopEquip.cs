using UnityEngine;

public class ShopEquip : MonoBehaviour
{
	public GameManager gameManager;						// assigned gameobject.	
	[HideInInspector]
	public Weapon weapon;								// assigned weapon.
	[HideInInspector]
	public ShopSetUpWeaponTemplate template;			// assigned ShopSetup (used to spawn weapon thumbs in shop).

	//'assign'able
	public void Equip() 
	{
		//if weapon is unlocked - equip it
		if (PlayerPrefs.GetInt(weapon.weaponName + "LVL") > -1)
		{
			gameManager.SetWeaponAsCurrent(weapon.weaponType, weapon);
			template.SetUp();
		}
	}
}
