/*
 * Handles the shop's upgrade buttons. Each row template wires its button with the GameManager and
 * either a Player or a Weapon. The button charges money and raises the level when the next step is
 * affordable, then calls ShopPopulateWeapons.instance.ResetAllTemplates so all rows redraw their
 * prices, levels and colors.
 */
using UnityEngine;

public class ShopPurchase : MonoBehaviour {

	[HideInInspector]
	public GameManager gameManager;
	public ShopSetUpWeaponTemplate templateWeapon;
	public ShopSetUpPlayerStatTemplate templatePlayer;

	[HideInInspector]
	public Weapon weapon;
	public Player player;

	public void PurchasePlayer () {
		int level = PlayerPrefs.GetInt("PlayerLevel");

		//check if player is at max level
		if (level >= player.playerBaseStatsPerlevel.Length - 1) 
			return;

		// The money is taken first, so the refreshed shop rows show the new balance.
		if (level == -1 && gameManager.money >= player.playerBaseStatsPerlevel[0].cost) {
			gameManager.RemoveMoney(player.playerBaseStatsPerlevel[0].cost);
			levelUpPlayer();
		} else if (level > -1 && gameManager.money >= player.playerBaseStatsPerlevel[level + 1].cost) {
			gameManager.RemoveMoney(player.playerBaseStatsPerlevel[level + 1].cost);
			levelUpPlayer();
		}
	}

	public void PurchaseWeapon () {
		// The level key is the weapon name plus LVL. A level of -1 is priced at index 0, and a
		// level of 0 or more at level + 1. If money falls short, nothing happens and no feedback
		// is given.
		int lvl = PlayerPrefs.GetInt(weapon.weaponName + "LVL");
		
		//check if weapon is at max level
		if (weapon.GetWeaponMK(lvl) >= weapon.mkStatsPerLevel.Length - 1) 
			return;

		if (lvl == -1 && gameManager.money >= weapon.weaponStatsPerLevel[0].levelPrice) {
            gameManager.RemoveMoney(weapon.weaponStatsPerLevel[0].levelPrice);
			levelUPWeapon(weapon.weaponName);
		} else if (lvl > -1 && gameManager.money >= weapon.weaponStatsPerLevel[lvl + 1].levelPrice) {
			gameManager.RemoveMoney(weapon.weaponStatsPerLevel[lvl + 1].levelPrice);
			levelUPWeapon(weapon.weaponName);
		}
	}

	void levelUpPlayer () {
		// The stat change itself is left to GameManager; afterwards every row is refreshed.
		gameManager.AddToPlayerStats();
		ShopPopulateWeapons.instance.ResetAllTemplates();
	}

	void levelUPWeapon (string _name) {
		MasterAudio.FireCustomEvent("WeaponMkLevelUp");
        // Raises the stored level by one, then reloads any equipped slot holding a weapon of this
        // name so its new stats apply before the rows are refreshed.
        PlayerPrefs.SetInt(_name + "LVL", PlayerPrefs.GetInt(_name + "LVL") + 1);
		if (gameManager.currentMelee.weaponName == weapon.weaponName)
			gameManager.LoadWeapon(gameManager.currentMelee);
		if (gameManager.currentOneHanded.weaponName == weapon.weaponName) 
			gameManager.LoadWeapon(gameManager.currentOneHanded);
		if (gameManager.currentTwoHanded.weaponName == weapon.weaponName) 
			gameManager.LoadWeapon(gameManager.currentTwoHanded);

		ShopPopulateWeapons.instance.ResetAllTemplates();
	}
}
