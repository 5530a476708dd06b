/*
 * Builds the weapon shop list: one player health row plus one row for every weapon in the
 * GameManager's melee, one-handed and two-handed databases, ordered by first-level price. Awake
 * spawns all rows as children of this object, then re-lays out the grid and scroll view. The
 * object stores itself in the static instance so purchase buttons can call ResetAllTemplates,
 * which re-runs SetUp on every spawned row after a level or money change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopPopulateWeapons : MonoBehaviour {

	public ShopSetUpPlayerStatTemplate playerTemplate;
	public ShopSetUpWeaponTemplate weaponTemplate;
	public UIGrid grid;

	private GameManager gameManager;
	private ShopSetUpPlayerStatTemplate _playerTemplate;
	/// <summary>
	/// Holds every spawned weapon row so ResetAllTemplates can refresh them later.
	/// </summary>
	private List<ShopSetUpWeaponTemplate> weaponTemplates = new List<ShopSetUpWeaponTemplate>();
	/// <summary>
	/// Set in Awake and read by ShopPurchase; if more than one shop list awakens, the last one
	/// wins.
	/// </summary>
	public static ShopPopulateWeapons instance;

	void Awake () {
		instance = this;
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
		grid.Reposition();

		gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
		_playerTemplate = Instantiate(playerTemplate) as ShopSetUpPlayerStatTemplate;
		_playerTemplate.player = gameManager.currentPlayerChar.GetComponent<Player>();
		_playerTemplate.transform.parent = gameObject.transform;
		_playerTemplate.transform.localPosition = new Vector3(0,0,0);
		_playerTemplate.transform.localScale = new Vector3(1,1,1);
		
		// Merge array data
		Weapon[] wArray = new Weapon[gameManager.MeleeWeaponDB.Length + gameManager.OneHandedWeaponDB.Length + gameManager.TwoHandedWeaponDB.Length];
		gameManager.MeleeWeaponDB.CopyTo(wArray, 0);
		gameManager.OneHandedWeaponDB.CopyTo(wArray, gameManager.MeleeWeaponDB.Length);
		gameManager.TwoHandedWeaponDB.CopyTo(wArray, gameManager.MeleeWeaponDB.Length + gameManager.OneHandedWeaponDB.Length);
		
		// Create a list for sorting
		List<Weapon> weaponList = new List<Weapon>(wArray);
		// Sort the list so the cheaper upgrades go first
		weaponList.Sort(delegate(Weapon a, Weapon b){
			// Sorts ascending by the price at level index 0, so every weapon needs at least one
			// weaponStatsPerLevel entry. List.Sort is not stable, so weapons with equal prices may
			// come out in any order.
			return a.weaponStatsPerLevel[0].levelPrice.CompareTo(b.weaponStatsPerLevel[0].levelPrice);
		});
		
		// Display weapon list
		for (int i = 0; i < weaponList.Count; i++) {
			ShopSetUpWeaponTemplate newTemp = Instantiate(weaponTemplate) as ShopSetUpWeaponTemplate;
			weaponTemplates.Add(newTemp);
			newTemp.weapon = weaponList[i];
			newTemp.transform.parent = gameObject.transform;
			newTemp.transform.localPosition = new Vector3(0,0,0);
			newTemp.transform.localScale = new Vector3(1,1,1);
		}
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
		grid.Reposition();
	}

	public void ResetAllTemplates() {
		foreach (ShopSetUpWeaponTemplate tem in weaponTemplates) {
			tem.SetUp();
		}
		_playerTemplate.SetUp();
	}

}
