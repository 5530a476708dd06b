/*
 * Fills the shop row for the player's health upgrade from the level kept in PlayerPrefs and the
 * player's per-level stats. It also hands the Player, the GameManager and itself to the row's
 * purchase button. SetUp runs from Start, again on each later enable, and whenever the shop list
 * refreshes its rows.
 */
using UnityEngine;

public class ShopSetUpPlayerStatTemplate : MonoBehaviour {

	public UILabel statText;
	public UILabel statDescr;
	public UILabel statNumberText;
	public UILabel lvlText;
	public ShopPurchase purchaseButton;
	public UILabel upgradeText;
	public UILabel costText;
	public Color costInactiveColor;
	public Color costactiveColor;

	private GameManager gameManager;
	[HideInInspector]
	public Player player;

	private bool set;

	void Awake () {
		gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
	}

	void Start () {
		player = gameManager.currentPlayerChar.GetComponent<Player>();
		SetUp();
	}

	void OnEnable () {
		// OnEnable runs before Start on first activation, so the set flag skips it until Start has
		// assigned player and drawn the row once.
		if (set) SetUp();
	}

	public void SetUp () {
        int playerLvl = PlayerPrefs.GetInt("PlayerLevel");

		statText.text = "Health";
		statDescr.text = "Increases Player's Health Points";

		int lvl;

		// The displayed level is one above the stored level, and -1 is also shown as 1; for
		// example, stored 2 shows 3.
		if (playerLvl == -1)
			lvl = 1;
		else
			lvl = playerLvl + 1;
		
		//sort data into script for purchase
		purchaseButton.player = player;
		purchaseButton.gameManager = gameManager;
        purchaseButton.templatePlayer = this;

		//Sort Data for text/GUI
		statNumberText.text = player.GetBaseHealth().ToString();
		lvlText.text = lvl.ToString();

        // At or past the last index there is no next cost to read, so the row shows MAX instead of
        // a price.
        if (playerLvl >= player.playerBaseStatsPerlevel.Length - 1) {
            upgradeText.text = "MAX";
            costText.text = "MAXED";
        }
		else {
			upgradeText.text = "Upgrade";
            costText.text = player.playerBaseStatsPerlevel[playerLvl + 1].cost.ToString();

            // The cost is painted in the active color whenever money covers the next level's cost,
            // and in the inactive color otherwise.
            if (playerLvl == -1 && gameManager.money >= player.playerBaseStatsPerlevel[playerLvl + 1].cost ) {
                costText.color = costactiveColor;
            }
            else if (playerLvl > -1 && gameManager.money >= player.playerBaseStatsPerlevel[playerLvl + 1].cost ) {
                costText.color = costactiveColor;
            }
            else if (gameManager.money >= player.playerBaseStatsPerlevel[playerLvl + 1].cost) {
                costText.color = costactiveColor;
            }
            else {
                costText.color = costInactiveColor;
            }
        }
		set = true;
	}
}
