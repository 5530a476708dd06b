using UnityEngine;

/// <summary>
/// Drives the NGUI screen display: player health, reload, ammo, money, crystal count and the bar
/// for the targeted enemy. Values are compared with cached copies so labels are reassigned only
/// when they change.
/// </summary>
public class HudManager : MonoBehaviour
{
	public UISprite health;								// assigned health instance.
	public UILabel healthNumber;						// assigned health number text instance.
	public UISprite reloadBar;							// assigned reload bar instance.
	public GameObject dualWeaponHudContainer;			// assigned hud container for dual weapons.
	public GameObject twoHandedWeaponHudContainer;		// assigned hud container for two handed weapons.
	public UI2DSprite oneHandedWeaponIcon;				// assigned one handede weapon icon instance.
	public UILabel oneHandedLevelText;					// assigned one handede weapon level text instance.
	public UILabel oneHandedMagazineText;				// assigned one handede weapon number of bullets text instance.
	public UI2DSprite twoHandedWeaponIcon;				// assigned two handed weapon icon instance.
	public UILabel twoHandedLevelText;					// assigned two handede weapon level text instance.
	public UILabel twoHandedMagazineText;				// assigned two handede weapon number of bullets text instance.
	public UI2DSprite meleeWeaponIcon;					// assigned melee weapon icon instance.
	public UILabel meleeLevelText;						// assigned melee weapon level text instance.
	public UILabel moneyText;							// assigned money number text instance (not in menu).
	public UILabel moneyTextMenu;						// assigned money number text instance (in menu).
	public GameObject hdEffects;						// assigned hdeffects object to turn on and off depending on screen.
	public GameObject gameoverHud;						// assigned full screen gameover menu hud object to show and hud when killed.	
	public GameObject gameHud;							// assigned screen hud that shows when playing the game.

	//screen areas

	public UISprite poisonBar;							// assigned poison bar (not valid for already created projects - add to scene and link it up).
	public UILabel crystalsBroken;						// assigned text instance of how many crystals has been broken towards the target.

	//enemy bar
	public UIWidget enemyBar;							// assigned enemy bar object to show enemy information when attacking and to hide when this enemy has been dead for too long.
	public UISprite enemyBarHealth;						// assigned enemy bar's health instance - so we can stretch it correctly.
	public UISprite enemyBarArmor;						// assigned enemy bar's armor instance - so we can stretch it correctly.
	public UISprite enemyBarShield;						// assigned enemy bar's shield instance - so we can stretch it correctly.
	public UILabel enemyBarLvlText;						// assigned enemy bar's lvl text instance - so we can change it depending on which enemy is attacked.
	public UILabel enemyBarEnemyName;					// assigned enemy bar's name text instance - so we can change it depending on which enemy is attacked.
	public TweenAlpha missionFade;						// assigned tween alpha component used on mission start to show which mission is in progress.
	public UILabel missionNameText;						// assigned text instance of which world we are in.	

	//shop
	public GameObject shop;								// assigned shop object (can be turned on or off).
	public GameObject shopBackMenu;						// assigned shop back menu button object (can be turned on or off).
	public GameObject shopBackStatues;					// assigned shop back to statues button object (can be turned on or off).

	public GameObject noMoreWorldsYet;					// assigned win box instance to show when player has defeated our demo world (was used in demp world only).
	
	//used for calculating bar width
	int maxHealthWidth;									// how wide was the health bar when it was full (needed to be set for hp bar to be able to resize).
	int maxReloadBarWidth;								// how wide was the reload bar when it was full (needed to be set for reload bar to be resized).
	Player player;										// player instance.
	GameManager gameManager;							// gamemanager instance.
	int maxEnemyBarHealthWidth;							// how wide was the enemy bar's health bar when it was full (needed so we can resize it during game).
	int maxEnemyBarArmorWidth;							// how wide was the enemy bar's armor bar when it was full (needed so we can resize it during game).
	int maxEnemyBarShieldWidth;							// how wide was the enemy bar's shield bar when it was full (needed so we can resize it during game).
	float enemyBarTimer;								// how long will the enemy bar stay on screen after dead enemy or after disengaged with attacking enemy.
	public float enemyBarStayTime = 1f;					// how long will the enemy bar stay on screen after dead enemy or after disengaged with attacking enemy.
	public float enemyBarHideSpeed = 1f;				// how much of the enemy bar's shown alpha will dissappear every second after exceeding the currently selected duration above.
	
	//private variables - used for detecting when values have changed and need keeping up to date
	int oldMoney = 666;
	int oldHealth = 666;
	int oldNecroStones = 666;
	
	// initial reference
	void Start () 
	{
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager>();
		
		// The widths set in the scene are taken as the full sizes, so the bars must be full at
		// Start.
		maxHealthWidth = health.width;							//how wide was the health bar when it was full (needed to be set for hp bar to be able to resize)
		maxReloadBarWidth = reloadBar.width;					//how wide was the reload bar when it was full (needed to be set for reload bar to be resized)

		player = gameManager.currentPlayerChar.GetComponent<Player> ();

		maxEnemyBarHealthWidth = enemyBarHealth.width;			//sizes needed for enemy bar health to be able to resize it when we attack enemies - for all three

		maxEnemyBarShieldWidth = enemyBarShield.width;
		maxEnemyBarArmorWidth = enemyBarArmor.width;

		//set up money text
		moneyText.text = gameManager.money.ToString();
		moneyTextMenu.text = gameManager.money.ToString();

		//turn off necrostone game hud
		if(!gameManager.isCrystalGamePlayEnabled)
			crystalsBroken.transform.parent.gameObject.SetActive(false);
	}

	//update controls and check if hud values has changed and update
	void Update () 
	{
		//check if money text has been changed
		if(oldMoney != gameManager.money)
		{
			moneyText.text = gameManager.money.ToString();
			moneyTextMenu.text = gameManager.money.ToString();
			oldMoney = gameManager.money;
		}

		//check for which hud to turn on - need for not showing two sets of hud texts at once - as we could) - on start set them up correctly
		if(gameManager.mode == MODE.dual){
			if(!dualWeaponHudContainer.activeSelf)
				dualWeaponHudContainer.SetActive(true);
			
			if(twoHandedWeaponHudContainer.activeSelf)
				twoHandedWeaponHudContainer.SetActive(false);
		}
		
		if(gameManager.mode == MODE.twohanded){
			if(dualWeaponHudContainer.activeSelf)
				dualWeaponHudContainer.SetActive(false);
			
			if(!twoHandedWeaponHudContainer.activeSelf)
				twoHandedWeaponHudContainer.SetActive(true);
		}

		//health bar control
		if (oldHealth != player.GetCurrentHealth()) {
			//calcualte its width
			health.width = Mathf.Clamp(maxHealthWidth * 
			                            (player.GetCurrentHealth()*100/player.GetBaseHealth())/100,
			                            0, maxHealthWidth);
			
			oldHealth = player.GetCurrentHealth();
			healthNumber.text = player.GetCurrentHealth().ToString();
		}
		
		//reload bar control (needed to update every frame)
		if(reloadBar.width != Mathf.Clamp(maxReloadBarWidth - maxReloadBarWidth * player.GetCurrentWeaponCooldownPercent()/100, 0, maxReloadBarWidth))
			reloadBar.width = Mathf.Clamp(maxReloadBarWidth - maxReloadBarWidth * player.GetCurrentWeaponCooldownPercent()/100, 0, maxReloadBarWidth);

		//enemy bar timer down
		if(enemyBarTimer > 0)
			enemyBarTimer = enemyBarTimer - Time.deltaTime;
		else if(enemyBar.alpha > 0)
			enemyBar.alpha = Mathf.Lerp(enemyBar.alpha, -1, enemyBarHideSpeed * Time.deltaTime);

		//weapon bar control for three bar (melee, one and two handed)
		weaponHudVariableControl(WEAPONTYPE.melee);
		weaponHudVariableControl(WEAPONTYPE.oneHanded);
		weaponHudVariableControl(WEAPONTYPE.twoHanded);

		if (gameManager.isCrystalGamePlayEnabled && oldNecroStones != gameManager.necroStonesBroken)
		{
			crystalsBroken.text = gameManager.necroStonesBroken.ToString() + "-" + gameManager.levelEndDoor.crystalsToBreak.ToString();
			oldNecroStones = gameManager.necroStonesBroken;
		}			
	}

	//used in update to control weapon bars as they all share similar mechanics
	void weaponHudVariableControl(WEAPONTYPE _weaponType)
	{
		UILabel mag = null;
		Weapon weapon = null;

		// Melee leaves mag null, so only ranged weapons update an ammo label.
		switch(_weaponType) {
		case WEAPONTYPE.melee:
				weapon = gameManager.currentMelee;
			break;
		case WEAPONTYPE.oneHanded:
			mag = oneHandedMagazineText;
			weapon = gameManager.currentOneHanded;
			break;
		case WEAPONTYPE.twoHanded:
			mag = twoHandedMagazineText;
			weapon = gameManager.currentTwoHanded;
			break;
		}

		//if mag was not null (no mange on melee) and ammunition has changed - update it
		if(mag != null && mag.text != weapon.currentAmmountOfBullets.ToString())
			mag.text = weapon.currentAmmountOfBullets.ToString();
	}
	//'public' func - show enemy bar and update its values
	public void ShowEnemyBar(Enemy _enemy)
	{
		//if no shield - turn off whole shield bar
		if(_enemy.currentShield <= 0  || !_enemy.hasShield)
			enemyBarShield.gameObject.SetActive(false);
		else
			enemyBarShield.gameObject.SetActive(true);

		//if no armor - turn off whole armor bar
		if(_enemy.currentArmor <= 0  || !_enemy.hasArmor)
			enemyBarArmor.gameObject.SetActive(false);
		else
			enemyBarArmor.gameObject.SetActive(true);

		//if dead hide enemy bar immediatly else update values
		if(_enemy.currentHealth <= 0){
			// A dead target hides the bar at once instead of waiting for the fade.
			enemyBar.alpha = 0f;
			enemyBarTimer = 0;
		}
		else{
			enemyBar.alpha = 1f;
			enemyBarTimer = enemyBarStayTime;

			//update level - assign only if needed
			if(enemyBarLvlText.text != _enemy.level.ToString())
				enemyBarLvlText.text = _enemy.level.ToString();

			//update health
			if(enemyBarHealth.width != Mathf.Clamp(maxEnemyBarHealthWidth * (_enemy.currentHealth*100/_enemy.GetHealth())/100, 0, maxEnemyBarHealthWidth))
				enemyBarHealth.width = Mathf.Clamp(maxEnemyBarHealthWidth * (_enemy.currentHealth*100/_enemy.GetHealth())/100, 0, maxEnemyBarHealthWidth);

			//update armor
			if(enemyBarArmor.width != Mathf.Clamp(maxEnemyBarArmorWidth * (_enemy.currentArmor*100/_enemy.GetArmor())/100, 0, maxEnemyBarArmorWidth))
				enemyBarArmor.width = Mathf.Clamp(maxEnemyBarArmorWidth * (_enemy.currentArmor*100/_enemy.GetArmor())/100, 0, maxEnemyBarArmorWidth);

			//update shield
			if(enemyBarShield.width != Mathf.Clamp(maxEnemyBarShieldWidth * (_enemy.currentShield*100/_enemy.GetShield())/100, 0, maxEnemyBarShieldWidth))
				enemyBarShield.width = Mathf.Clamp(maxEnemyBarShieldWidth * (_enemy.currentShield*100/_enemy.GetShield())/100, 0, maxEnemyBarShieldWidth);

			//update name - assign only if needed
			if(enemyBarEnemyName.text != _enemy.enemyName)
				enemyBarEnemyName.text = _enemy.enemyName;
		}
	}

	//'public' func - show enemy bar and update its values - overload for bosses
	public void ShowEnemyBar(Boss _enemy)
	{
		// Boss version: shows printLevel and scales against the base values.
		enemyBarArmor.gameObject.SetActive(false);	//armor cant be avtive for bosses

		//if no shield - turn off whole shield bar
		if(_enemy.currentShield <= 0)
			enemyBarShield.gameObject.SetActive(false);
		else
			enemyBarShield.gameObject.SetActive(true);
		
		//if dead hide enemy bar immediatly else update values
		if(_enemy.currentHealth <= 0){
			enemyBar.alpha = 0f;
			enemyBarTimer = 0;
		}
		else{
			enemyBar.alpha = 1f;
			enemyBarTimer = enemyBarStayTime;
			
			//update level - assign only if needed
			if(enemyBarLvlText.text != _enemy.printLevel.ToString())
				enemyBarLvlText.text = _enemy.printLevel.ToString();

			//update health - only do if needed
			if(enemyBarHealth.width != Mathf.Clamp(maxEnemyBarHealthWidth * (_enemy.currentHealth*100/_enemy.GetBaseHealth())/100, 0, maxEnemyBarHealthWidth))
				enemyBarHealth.width = Mathf.Clamp(maxEnemyBarHealthWidth * (_enemy.currentHealth*100/_enemy.GetBaseHealth())/100, 0, maxEnemyBarHealthWidth);
			
			//update shield
			if(enemyBarShield.width != Mathf.Clamp(maxEnemyBarShieldWidth * (_enemy.currentShield*100/_enemy.GetBaseShield())/100, 0, maxEnemyBarShieldWidth))
				enemyBarShield.width = Mathf.Clamp(maxEnemyBarShieldWidth * (_enemy.currentShield*100/_enemy.GetBaseShield())/100, 0, maxEnemyBarShieldWidth);
			
			//update name - assign only if needed
			if(enemyBarEnemyName.text != _enemy.enemyName)
				enemyBarEnemyName.text = _enemy.enemyName;
		}
	}

	// 'public' func - shop control
	public void OpenShop()
	{
		//show shop and its 3D blur background
		hdEffects.SetActive (true);
		shop.SetActive (true);

		//by default we are appending shop when player has died - so on button press we need the shop up (as we were when player died to the back to levels screen)
		shopBackStatues.SetActive (true);
		shopBackMenu.SetActive (false);

		//turn off game hud and pause
		gameHud.SetActive (false);
		// The game hud is hidden and the game paused together, so the shop is shown over a frozen
		// game.
		gameManager.PauseGame (true);
	}	

	//'public' func - show gameover screen with its 3D blur (show when player has died)
	public void ShowGameOverMenu()
	{
		//turn on game over menu hud and turn off game hud
		hdEffects.SetActive (true);
		gameoverHud.SetActive (true);
		gameHud.SetActive (false);
	}

	//'public' func - used mostly in demo world as a signalation that there is no more worlds to play
	public void ShowUpgradeBox()
	{
		//show no more worls to play box
		noMoreWorldsYet.SetActive (true);
		gameHud.SetActive (false);
	}
}
