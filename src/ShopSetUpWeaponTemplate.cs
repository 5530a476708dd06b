/*
 * Fills one shop row for a single weapon assigned by ShopPopulateWeapons: name, description, icon,
 * displayed level, a Purchase or Upgrade label, the next price and an equip button. SetUp reads
 * the weapon's level from PlayerPrefs and wires both the ShopEquip on the equip sprite and the
 * purchase button to this weapon. It re-runs from Start, on later enables and during shop-wide
 * refreshes. While the weapon is equipped, Update polls the GameManager's slots so the row redraws
 * once the weapon is unequipped.
 */
using UnityEngine;

public class ShopSetUpWeaponTemplate : MonoBehaviour {

	public UILabel weaponName;
	public UILabel weaponDesr;
	public UISprite equip;
	public UI2DSprite icon;
	public UILabel lvlText;
	public ShopPurchase purchaseButton;
	public UILabel purchaseText;
	public UILabel upgradeText;
	public UILabel costText;
	public Color costInactiveColor;
	public Color costactiveColor;

	private GameManager gameManager;
	private bool equippedWeapon;

	[HideInInspector]
	public Weapon weapon;

	private bool set;

	void Awake () {
		gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
	}
	
	void Start () {
		SetUp();
	}

	void OnEnable () {
		// The set flag stops OnEnable from drawing the row before Start has run SetUp for the
		// first time.
		if (set) SetUp();
	}

	void Update () {
		// Polling only runs while the row believes the weapon is equipped; a weapon becoming
		// equipped is picked up by a later SetUp, not here.
		if (equippedWeapon) {
			if (!CheckIfWeaponIsEquipped()) {
				equippedWeapon = false;
				SetUp();
			}
		}
	}

	public void SetUp () {
        int weaponLvl = PlayerPrefs.GetInt(weapon.weaponName + "LVL");
			
		weaponName.text = weapon.weaponName;
		weaponDesr.text = weapon.weaponDesc;
		
		int lvl;
		// A stored level of -1 marks an unowned weapon: the row shows Purchase and level 1.
		// Otherwise it shows Upgrade and the stored level plus one.
		if (weaponLvl == -1) {
			lvl = 1;
			purchaseText.enabled = true;
			upgradeText.enabled = false;
		}
		else {
			lvl = weaponLvl + 1;
			purchaseText.enabled = false;
			upgradeText.enabled = true;
		}
		ShopEquip eq = equip.gameObject.GetComponent<ShopEquip>();
		eq.weapon = weapon;
		eq.gameManager = gameManager;
		eq.template = this;
		
		//sort data into script for purchase
		purchaseButton.weapon = weapon;
		purchaseButton.gameManager = gameManager;
		purchaseButton.templateWeapon = this;

		//Sort Data for text/GUI
		icon.sprite2D = weapon.mkStatsPerLevel[weapon.GetWeaponMK(weaponLvl)].mkWeaponSprite;
		lvlText.text = lvl.ToString();

		// The equip button is shown only for an owned weapon that sits in none of the three slots.
		if (weaponLvl == -1) {
			//set weapon state set
			equip.gameObject.SetActive(false);
		}
		else if (CheckIfWeaponIsEquipped()) {
			equip.gameObject.SetActive(false);
			equippedWeapon = true;
		}
		else {
			equip.gameObject.SetActive(true);
		}
		
		//Sort data into upgradeCost/MAX depending on weapon level
        if (weapon.CheckForMaxLevelReached(weaponLvl)) {
            upgradeText.text = "MAX";
            costText.text = "MAXED";
        }
		else {
			upgradeText.text = "Upgrade";
            costText.text = weapon.weaponStatsPerLevel[weaponLvl + 1].levelPrice.ToString();

            if (weaponLvl == -1 && gameManager.money >= weapon.weaponStatsPerLevel[weaponLvl + 1].levelPrice ) {
                costText.color = costactiveColor;
            }
            else if (weaponLvl > -1 && gameManager.money >= weapon.weaponStatsPerLevel[weaponLvl + 1].levelPrice ) {
                costText.color = costactiveColor;
            }
            else if (gameManager.money >= weapon.weaponStatsPerLevel[weaponLvl + 1].levelPrice) {
                costText.color = costactiveColor;
            }
            else {
                costText.color = costInactiveColor;
            }
		}
		set = true;
	}

	/// <summary>
	/// Matches by weaponName against the melee, one-handed and two-handed slots, so two weapons
	/// sharing a name count as the same weapon.
	/// </summary>
	private bool CheckIfWeaponIsEquipped () {
		if (gameManager.currentMelee.weaponName == weapon.weaponName)
			return true;
		if (gameManager.currentOneHanded.weaponName == weapon.weaponName) 
			return true;
		if (gameManager.currentTwoHanded.weaponName == weapon.weaponName) 
			return true;

		return false;
	}


}
