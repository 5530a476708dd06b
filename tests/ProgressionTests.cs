/*
 * Tests souls and breakables, the shop and totem, doors and keys, the menus, the hero's death and
 * saving, grouped one class per feature. Each test starts a level through Play.Start, types input
 * lines and reads back status lines. Those lines give the level name, hero position, hp, money,
 * ammo, mode, weapons and event names. Play.Restart saves PlayerPrefs and reloads them before
 * starting, so only what PlayerPrefs holds carries over, as in a new run of the program. Several
 * tests write PlayerPrefs keys directly and then restart, so the level reads them on load.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Souls, health souls and the breakables of mission 1001.</summary>
public class SoulAndBreakableTests
{
	[Fact]
	public void HittingTheSoulStoneThrowsSoulsThatFlyToTheHeroAsMoney()
	{
		Play.Start("1001");
		// Walking left for 24 puts the soul stone within melee reach.
		Play.Type("Horizontal=-1 x24");
		Assert.Contains("CrystalDamage", Play.Type("Melee"));
		string status = Play.Type("frames 60");
		// The trailing space keeps "money 2" from matching a larger amount such as 20. The two
		// souls are also stored under "Souls", and none are left loose.
		Assert.Contains("money 2 ", status);
		Assert.Contains("labels Money=2", status);
		Assert.Equal(2, PlayerPrefs.GetInt("Souls"));
		Assert.Empty(Play.All<CurrencySoul>());
	}

	[Fact]
	public void TheSpawnerPaysTheWholeAmountInAtMostTenSoulsAndHealthSoulsHeal()
	{
		Play.Start("1001");
		Assert.Contains("in safe house", Play.Type("Horizontal=-1 x113"));		// the zombies keep off
		SoulSpawner spawner = Play.Find<Pots>("Pots").soulSpawner;
		// Moves the spawner far from the hero so no soul is collected while it is counted.
		spawner.transform.position = new Vector3(61f, 1f, 0f);		// out of the hero's reach
		// Each case gives total, soul count and largest soul. Small totals pay one soul per unit
		// (7 gives 7 × 1), and larger ones are split into fewer, bigger souls, never more than ten
		// (150 gives 10, the largest worth 15).
		foreach (var (total, count, most) in new[] { (7, 7, 1), (37, 8, 5), (150, 10, 15) })
		{
			spawner.StartSpawning(total, 0);
			// Souls appear over several frames, not all at once.
			Assert.True(Play.All<CurrencySoul>().Length < count);		// one after another, over frames
			Play.Type("frames 330");
			CurrencySoul[] souls = Play.All<CurrencySoul>();
			Assert.Equal(total, souls.Sum(s => s.soulAmmount));
			Assert.Equal(count, souls.Length);
			Assert.Equal(most, souls.Max(s => s.soulAmmount));
			// Destroy takes effect at the end of a frame, so one frame runs before the next case
			// counts again.
			foreach (CurrencySoul s in souls) UnityEngine.Object.Destroy(s.gameObject);
			Engine.Frame();
		}

		// A soul that lands stays loose for 0.8 s before it settles.
		spawner.StartSpawning(1, 0);
		// Steps up to 60 frames until the first soul exists.
		for (int i = 0; i < 60 && Play.All<CurrencySoul>().Length == 0; i++) Engine.Frame();
		Rigidbody2D body = Play.All<CurrencySoul>()[0].rigidbody2D;
		Play.Type("frames 36");
		Assert.False(body.isKinematic);
		Play.Type("frames 60");
		Assert.True(body.isKinematic);

		// Health souls heal by their amount in percent of base health, up to it, and add no money.
		SoulSpawner health = Play.Find<Zombie>("Zombie").healthSpawner;
		// Detaching the spawner keeps it from moving with the zombie.
		health.transform.parent = null;		// as the enemy's HealthDrop does
		health.transform.position = Play.Hero.transform.position + new Vector3(0, 1, 0);
		// Hurt(50) leaves 50 hp. Twenty souls heal 20 % of 100, giving 70, and the next 40 would
		// reach 110 but stop at 100.
		Play.Hero.Hurt(50);
		health.StartSpawning(20, 0);
		string status = Play.Type("frames 150");
		Assert.Contains("hp 70 ", status);
		Assert.Contains("HealthPickUp", status);
		// Health souls add nothing to the money.
		Assert.Equal(0, Play.Game.money);
		health.StartSpawning(40, 0);
		Assert.Contains("hp 100 ", Play.Type("frames 150"));
	}

	[Fact]
	public void PotsCountHitsAndPaySoulsOnlyOnTheLastOne()
	{
		Play.Start("1001");
		Play.Type("Horizontal=-1 x15");
		// The first hit only damages the pot and drops no souls, so money stays 0 after 60 frames.
		string first = Play.Type("Melee");
		Assert.Contains("PotDamage", first);
		Assert.DoesNotContain("CrystalDamage", first);
		Assert.Contains("money 0 ", Play.Type("frames 60"));
		// The second hit breaks the pot, and 240 frames later its 5 souls have reached the hero.
		Assert.Contains("PotDeath", Play.Type("Melee"));
		Assert.Contains("money 5 ", Play.Type("frames 240"));
		// The broken pot's collider is disabled, so a third swing hits no pot.
		Assert.False(Play.Find<Pots>("Pots").collider2D.enabled);
		Assert.DoesNotContain("Pot", Play.Type("Melee"));
	}

	[Fact]
	public void SoulStonesPayOnEveryHitAndTheRegrowingOneSavesAndRegrows()
	{
		Play.Start("1001");
		Play.Type("frames 1");
		SoulStone stone = Play.Find<SoulStone>("SoulStone");
		stone.Hurt(100);
		stone.Hurt(100);
		// Two hits in the same frame are reported once with a count.
		Assert.Contains("CrystalDamage x2", Play.Type("frames 1"));
		stone.Hurt(100);
		Assert.Contains("CrystalDeath", Play.Type("frames 1"));
		Assert.False(stone.collider2D.enabled);
		Play.Type("frames 120");
		// Counts the souls still flying plus the money already collected, so the 6 does not depend
		// on how many souls have arrived.
		Assert.Equal(6, Play.All<CurrencySoul>().Sum(s => s.soulAmmount) + Play.Game.money);

		SoulStoneRegen regen = Play.Find<SoulStoneRegen>("SoulStoneRegen");
		regen.Hurt(1);
		regen.Hurt(1);
		regen.Hurt(1);
		// Three hits of 1 take the regrowing stone's saved health to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SoulStoneMission1StoneHealth"));
		Play.Restart("1001");
		// After a restart the stone loads that saved health and stays without a collider.
		Assert.False(Play.Find<SoulStoneRegen>("SoulStoneRegen").collider2D.enabled);

		// Half the regrow time (60 minutes) gives back half of 3 health, floored; the half point
		// is kept over a load, so 15 more minutes make 2.25; a clock set back keeps the saved health.
		const string time = "SoulStoneMission1StoneTime";
		// The time is written as an invariant-culture string, the same format the next step parses
		// back.
		PlayerPrefs.SetString(time, DateTime.UtcNow.AddMinutes(-30).ToString(CultureInfo.InvariantCulture));
		Play.Restart("1001");
		Assert.Equal(1, Play.Field<int>(Play.Find<SoulStoneRegen>("SoulStoneRegen"), "currentHealth"));
		Assert.True(Play.Find<SoulStoneRegen>("SoulStoneRegen").collider2D.enabled);
		PlayerPrefs.SetString(time, DateTime.Parse(PlayerPrefs.GetString(time), CultureInfo.InvariantCulture).AddMinutes(-15).ToString(CultureInfo.InvariantCulture));
		Play.Restart("1001");
		Assert.Equal(2, Play.Field<int>(Play.Find<SoulStoneRegen>("SoulStoneRegen"), "currentHealth"));
		PlayerPrefs.SetString(time, DateTime.UtcNow.AddDays(1).ToString(CultureInfo.InvariantCulture));
		Play.Restart("1001");
		Assert.False(Play.Find<SoulStoneRegen>("SoulStoneRegen").collider2D.enabled);
	}

	[Fact]
	public void PotsGiveTwoMoreSoulsPerWorldLevel()
	{
		Play.Start("1001");
		// Written before Restart, so the level reads world level 1 when it loads.
		PlayerPrefs.SetInt("WorldCompletionLevel", 1);
		Play.Restart("1001");
		Play.Type("frames 1");
		Pots pots = Play.Find<Pots>("Pots");
		pots.Hurt(1);
		pots.Hurt(1);
		Play.Type("frames 240");
		// Two hits break the pot, and the payout is the base 5 plus 2 for world level 1.
		Assert.Equal(5 + 2, Play.All<CurrencySoul>().Sum(s => s.soulAmmount) + Play.Game.money);
	}
}

/// <summary>The shop at the statue, its rows and purchases, the statues and the totem.</summary>
public class ShopTests
{
	static ShopSetUpWeaponTemplate[] Rows()
	{
		// Sorts rows by descending local y, so index 0 is the top row.
		return Play.All<ShopSetUpWeaponTemplate>().OrderBy(r => -r.transform.localPosition.y).ToArray();
	}

	static void OpenShop()
	{
		// Walks 38 right from the hub's start to the shop prompt; using it pauses the game.
		Assert.Contains("UseText=Open Shop", Play.Type("Horizontal=1 x38"));
		Assert.Contains("paused", Play.Type("Jump"));
	}

	[Fact]
	public void TheShopSellsAWeaponForItsPriceAndEquipsIt()
	{
		Play.Start("MainMenu");
		// Jumping away from the shop uses nothing and does not pause.
		Assert.DoesNotContain("paused", Play.Type("Jump"));		// away from the shop
		// Opens the pause panel, takes the cheat money, then closes the panel.
		Play.Type("click PauseButton ShowUIPanel");
		Play.Type("click CheatsButton GiveMoney");
		Play.Type("click ResumeButton HideUIPanel");
		OpenShop();
		Assert.Equal(new[] { "Pistol", "Saber", "Rifle", "Colt", "Ak47" }, Rows().Select(r => r.weapon.weaponName));
		// The Equip button of a weapon not yet owned is inactive, so clicking it finds nothing.
		Assert.Equal("no active object named Equip#4", Play.Type("click Equip#4 Equip"));	// not owned yet

		// The purchase costs 60, taking 10000 to 9940.
		string bought = Play.Type("click Buy#4 PurchaseWeapon");
		Assert.Contains("money 9940 ", bought);
		Assert.Contains("MenuMoney=9940", bought);
		Assert.Contains("WeaponMkLevelUp", bought);
		Assert.Contains("weapons Saber 0, Colt 0, Rifle 0", Play.Type("click Equip#4 Equip"));
		// The health upgrade costs 10, raises hp to 150 and shows stat level 2.
		string health = Play.Type("click BuyHealth PurchasePlayer");
		Assert.Contains("hp 150 | money 9930 ", health);
		Assert.Contains("StatLevel=2", health);

		// Runs the back button's three handlers in order, which ends with the game unpaused and
		// the shop hidden.
		Play.Type("click ShopBackStatues ShowUIPanel");
		Play.Type("click ShopBackStatues UnPauseGame");
		Assert.DoesNotContain("paused", Play.Type("click ShopBackStatues HideUIPanel"));
		Assert.False(Play.Game.hudManager.shop.activeSelf);
	}

	[Fact]
	public void TooLittleMoneyOrAMaximumLevelRefusesThePurchase()
	{
		Play.Start("MainMenu");
		Play.Game.AddMoney(50);
		OpenShop();
		ShopSetUpWeaponTemplate[] rows = Rows();
		// With 50 money the fourth row's price shows in the inactive colour and the top row's in
		// the active one.
		Assert.Equal(rows[3].costInactiveColor, rows[3].costText.color);
		Assert.Equal(rows[0].costactiveColor, rows[0].costText.color);
		// The refused purchase leaves the money at 50 and the weapon's saved level at -1.
		Assert.Contains("money 50 ", Play.Type("click Buy#4 PurchaseWeapon"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ColtLVL"));

		string pistol = Play.Type("click Buy PurchaseWeapon");		// level 0 to 1 costs 40
		Assert.Contains("money 10 ", pistol);
		Assert.Contains("Pistol 1", pistol);
		Assert.Equal(1, PlayerPrefs.GetInt("PistolLVL"));
		// With 0 money both health purchases are refused and the player level stays 1.
		Assert.Contains("money 0 ", Play.Type("click BuyHealth PurchasePlayer"));
		Assert.Contains("money 0 ", Play.Type("click BuyHealth PurchasePlayer"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));

		Play.Game.AddMoney(1000);
		// Level 4 is the top: purchases at that level are refused and the money stays 1000.
		PlayerPrefs.SetInt("PistolLVL", 4);
		PlayerPrefs.SetInt("PlayerLevel", 4);
		Play.Type("click Buy PurchaseWeapon");
		Play.Type("click BuyHealth PurchasePlayer");
		Assert.Equal(1000, Play.Game.money);
		Assert.Equal(4, PlayerPrefs.GetInt("PistolLVL"));
		Assert.Equal(4, PlayerPrefs.GetInt("PlayerLevel"));
		// SetUp re-reads the saved level, and the price text shows MAXED.
		rows[0].SetUp();
		Assert.Equal("MAXED", rows[0].costText.text);
	}

	[Fact]
	public void TheTotemSellsItsLevelsAndTheStatuesLightOneBulbPerLevel()
	{
		Play.Start("MainMenu");
		ShopStatues statue = Play.Find<ShopStatues>("PistolStatue");
		// At level 0 only the first of the statue's three bulbs is lit.
		Assert.Equal(new[] { true, false, false }, statue.branches.Select(b => b.activeSelf));
		Assert.Contains("UseCost=10", Play.Type("Horizontal=1 x75"));
		// With no money, using the totem buys nothing.
		Assert.DoesNotContain("SkillLevelUp", Play.Type("Jump"));
		Play.Game.AddMoney(25);
		// With 25 money the totem sells a level for 10, leaving 15, and its next price is 20. The
		// following Jump is then refused, since 15 is less than 20.
		string bought = Play.Type("Jump");
		Assert.Contains("money 15 ", bought);
		Assert.Contains("UseCost=20", bought);
		Assert.Contains("SkillLevelUp", bought);
		Assert.DoesNotContain("SkillLevelUp", Play.Type("Jump"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerStathealthLVL"));
		Assert.True(Play.Find<Totem>("Totem").branches[0].activeSelf);

		Play.Game.AddMoney(100);
		Assert.Contains("UseText=Open Shop", Play.Type("Horizontal=-1 x38"));
		Play.Type("Jump");
		Play.Type("click Buy PurchaseWeapon");
		// Buying a pistol level lights the statue's second bulb.
		Assert.Equal(new[] { true, true, false }, statue.branches.Select(b => b.activeSelf));
	}
}

/// <summary>Mission doors, the level end, keys, teleport doors, the world door and world upgrades.</summary>
public class DoorTests
{
	[Fact]
	public void ALockedDoorRefusesAndAnOpenOneLoadsItsMission()
	{
		Play.Start("MainMenu");
		Assert.Contains("UseText=Mission 2", Play.Type("Horizontal=1 x150"));
		Play.Type("Jump");
		// The mission 2 door is locked, so after 60 frames the hub is still loaded.
		Assert.StartsWith("MainMenu", Play.Type("frames 60"));
		Assert.Contains("UseText=Mission 1", Play.Type("Horizontal=-1 x38"));
		Play.Type("Jump");
		Assert.StartsWith("1001", Play.Type("frames 60"));
	}

	[Fact]
	public void TheKeyTheTeleportAndTheNecroStonesLeadThroughTheLevelEndToTheNextMission()
	{
		Play.Start("1001");
		Play.Type("Horizontal=-1 x150");
		// Walking left picked up the world key, which removes it and raises the saved key count to
		// 1.
		Assert.Null(GameObject.Find("WorldKey"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldbostonKeys"));
		// Puts a zombie clone just behind the hero, half a unit right and one up.
		GameObject zombie = UnityEngine.Object.Instantiate(Play.Find<Zombie>("Zombie").gameObject, Play.Hero.transform.position + new Vector3(0.5f, 1f, 0f), Quaternion.identity) as GameObject;
		Play.Type("frames 2");		// a zombie behind the hero in the door stops no teleport
		// Attacking in the teleport door moves the hero to x 56.
		Assert.Contains("hero 56.0,", Play.Type("Melee"));
		UnityEngine.Object.Destroy(zombie);
		Play.Type("frames 250");		// its slow wears off
		Assert.Contains("UseText=Teleport to mission 2", Play.Type("Horizontal=-1 x22"));
		Play.Type("Jump");
		// The teleport door refuses while its portal is closed.
		Assert.StartsWith("1001", Play.Type("frames 60"));			// the portal is not open yet
		Play.Type("Horizontal=-1 x22");
		// Two necro stones open the portal: the first hit reads 1-2, the second 2-2 and wins the
		// level.
		Assert.Contains("Crystals=1-2", Play.Type("Melee"));
		Play.Type("frames 30");
		Play.Type("Horizontal=-1 x24");
		string open = Play.Type("Melee");
		Assert.Contains("Crystals=2-2", open);
		Assert.Contains("LevelWon", open);
		Play.Type("Horizontal=1 x48");
		Play.Type("Jump");
		string next = Play.Type("frames 60");
		Assert.StartsWith("1002", next);
		// The completion event string names mission 1001, and mission 1002 is saved as available.
		Assert.Contains("ga MissionCompleted:1001=1", next);
		Assert.Equal(1, PlayerPrefs.GetInt("1002"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldbostonKeys"));		// the level's key was taken already
		// After a restart the key stays gone, because its pickup was saved.
		Play.Restart("1001");
		Play.Type("frames 1");
		Assert.Null(GameObject.Find("WorldKey"));						// and stays taken
	}

	[Fact]
	public void AWorldKeyOpensTheWorldDoorAndAWorldUpgradeClearsKeysAndLocks()
	{
		Play.Start("MainMenu");
		Assert.Contains("hero 29.1,", Play.Type("Horizontal=1 x300"));
		PlayerPrefs.SetInt("WorldbostonKeys", 1);
		PlayerPrefs.SetInt("1001Keys", 1);
		PlayerPrefs.SetInt("1002", 1);
		// With a key in hand the hero gets on to x 33.1 and the saved key count drops to 0.
		Assert.Contains("hero 33.1,", Play.Type("Horizontal=1 x60"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldbostonKeys"));
		Play.Restart("MainMenu");
		Play.Type("frames 1");
		// After a restart the door block is gone and the 1002 door's portal is active.
		Assert.Null(GameObject.Find("DoorBlock"));
		Assert.True(Play.Find<LevelLoadDoor>("Door1002").portalActive.gameObject.activeSelf);

		Play.Type("click PauseButton ShowUIPanel");
		// The world upgrade reloads the hub, raises the world level to 1 and brings the block
		// back. It also deletes the mission key, sets 1002 back to 0 and leaves 1001 open.
		Assert.StartsWith("MainMenu", Play.Type("click CheatsButton UpgradeWorld"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldCompletionLevel"));
		Assert.NotNull(GameObject.Find("DoorBlock"));
		Assert.False(PlayerPrefs.HasKey("1001Keys"));
		Assert.Equal(0, PlayerPrefs.GetInt("1002"));
		Assert.Equal(1, PlayerPrefs.GetInt("1001"));
	}
}

/// <summary>The NGUI menu buttons.</summary>
public class MenuTests
{
	[Fact]
	public void MenuButtonsShowPanelsPauseAndRunTheDeveloperCommands()
	{
		Play.Start("MainMenu");
		string shown = Play.Type("click PauseButton ShowUIPanel");
		// Showing the pause panel selects its Resume button.
		Assert.Contains("selected ResumeButton", shown);
		Assert.Contains("PauseTitle=Pause Menu", shown);
		Assert.Contains("paused", Play.Type("click CheatsButton PauseGame"));
		// While paused, movement input leaves the hero at x 0.0.
		Assert.Contains("hero 0.0,", Play.Type("Horizontal=1 x10"));
		Assert.DoesNotContain("paused", Play.Type("click CheatsButton UnPauseGame"));
		Assert.Contains("money 10000 ", Play.Type("click CheatsButton GiveMoney"));
		Play.Type("click CheatsButton AddLevelToMelee");
		Play.Type("click CheatsButton AddLevelToOneHanded");
		// The three cheats each raise one weapon to level 1: melee, one-handed and two-handed.
		Assert.Contains("weapons Saber 1, Pistol 1, Rifle 1", Play.Type("click CheatsButton AddLevelToTwoHandes"));
		Assert.Equal(1, PlayerPrefs.GetInt("RifleLVL"));
		Play.Type("click ResumeButton HideUIPanel");
		// Once the panel is hidden, its buttons can no longer be clicked.
		Assert.Equal("no active object named CheatsButton", Play.Type("click CheatsButton GiveMoney"));
		Assert.DoesNotContain("hero 0.0,", Play.Type("Horizontal=1 x10"));
	}

	[Fact]
	public void LevelUpsStopAtTheMaximumAndDeletingTheSavesReloadsTheLevelAfresh()
	{
		Play.Start("MainMenu");
		Play.Type("click PauseButton ShowUIPanel");
		Play.Type("click CheatsButton GiveMoney");
		// Six level-ups stop at the maximum of 4.
		for (int i = 0; i < 6; i++) Play.Type("click CheatsButton AddLevelToOneHanded");
		Assert.Equal(4, PlayerPrefs.GetInt("PistolLVL"));
		// DeleteSaves reloads the hub with no money, base weapon levels and no tutorial flag.
		string fresh = Play.Type("click CheatsButton DeleteSaves");
		Assert.StartsWith("MainMenu", fresh);
		Assert.Contains("money 0 ", fresh);
		Assert.Contains("Pistol 0", fresh);
		Assert.False(PlayerPrefs.HasKey("tutorialdone"));
	}
}

/// <summary>The hero's death, the game-over menu, restart, main menu and the safe house.</summary>
public class DeathTests
{
	[Fact]
	public void ZombieBlowsKillTheHeroTheGameOverMenuShowsAndRestartReloadsTheLevel()
	{
		Play.Start("1001");
		Play.Type("Horizontal=1 x46");
		string status = "";
		// Waits, in 60-frame steps for at most 30 steps, until the zombies have taken hp to 0.
		for (int i = 0; i < 30 && !status.Contains("hp 0 "); i++) status = Play.Type("frames 60");
		Assert.Contains("hp 0 ", status);
		// After death the controls are locked, so walking left leaves the hero's x still starting
		// with 6.
		Assert.Contains("hero 6.", Play.Type("Horizontal=-1 x20"));		// controls are locked
		status = Play.Type("frames 120");
		Assert.Contains("paused", status);
		Assert.Contains("GameOverTitle=Game Over", status);
		// RestartLevel reloads 1001 with the hero at x 0.0, full hp and the game unpaused.
		string restarted = Play.Type("click GameController RestartLevel");
		Assert.StartsWith("1001 | hero 0.0,", restarted);
		Assert.Contains("hp 100 ", restarted);
		Assert.DoesNotContain("paused", restarted);
	}

	[Fact]
	public void TheMenuWaitsTwoSecondsAfterDeathAndMainMenuSavesAndLoadsTheHub()
	{
		Play.Start("1001");
		Assert.Contains("in safe house", Play.Type("Horizontal=-1 x113"));
		Assert.DoesNotContain("in safe house", Play.Type("Horizontal=1 x60"));
		// This level-up is only kept if the death saves it.
		Play.Game.currentOneHanded.LevelUP();
		Play.Hero.Hurt(1000);
		// The first death saved the file. Deleting it, then hurting the dead hero again, checks
		// that no second save writes it back.
		File.Delete(PlayerPrefs.FilePath);
		Play.Hero.Hurt(10);		// no second death, so no second save
		Assert.False(File.Exists(PlayerPrefs.FilePath));
		// The game-over menu is still closed after 110 frames and open after 125.
		Assert.DoesNotContain("paused", Play.Type("frames 110"));
		Assert.Contains("paused", Play.Type("frames 15"));
		Assert.Equal(1, PlayerPrefs.GetInt("PistolLVL"));					// saved on death
		// GoToMainMenu loads the hub, and the level-up saved on death is still there.
		string hub = Play.Type("click GameController GoToMainMenu");
		Assert.StartsWith("MainMenu", hub);
		Assert.Contains("Pistol 1", hub);
	}
}

/// <summary>The saves across a restart of the program.</summary>
public class SaveTests
{
	[Fact]
	public void MoneyBoughtWeaponsAndHealthSurviveARestart()
	{
		Play.Start("MainMenu");
		Play.Type("click PauseButton ShowUIPanel");
		Play.Type("click CheatsButton GiveMoney");
		Play.Type("click ResumeButton HideUIPanel");
		Play.Type("Horizontal=1 x38");
		Play.Type("Jump");
		Play.Type("click Buy#4 PurchaseWeapon");
		Play.Type("click Equip#4 Equip");
		Play.Type("click BuyHealth PurchasePlayer");
		Play.Restart("MainMenu");
		// After a restart the hub shows the bought weapon equipped, the extra health and the money
		// left.
		Assert.Contains("hp 150 | money 9930 | ammo 6/5 | mode dual | weapons Saber 0, Colt 0, Rifle 0", Play.Type("frames 1"));
	}

	[Fact]
	public void LoadSaveReadsTheSavedLevelsAndAnUnknownSavedWeaponFallsBackToTheDefault()
	{
		Play.Start("MainMenu");
		PlayerPrefs.SetInt("RifleLVL", 2);
		PlayerPrefs.SetInt("PlayerLevel", 1);
		// LoadSave reads PlayerPrefs in place, without reloading the level.
		Play.Game.LoadSave();
		Assert.Equal(1, Play.Hero.playerLevel);
		Assert.Contains("Rifle 2", Play.Type("frames 1"));

		// An unknown saved weapon name falls back to the pistol, and the saved name is rewritten.
		PlayerPrefs.SetString("currentOneHanded", "Blunderbuss");
		Play.Restart("MainMenu");
		Assert.Contains("weapons Saber 0, Pistol 0, Rifle 2", Play.Type("frames 1"));
		Assert.Equal("Pistol", PlayerPrefs.GetString("currentOneHanded"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ColtLVL"));
	}
}
