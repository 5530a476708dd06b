/*
 * Steps levels frame by frame through Play, checking the returned status, scene objects and
 * PlayerPrefs for boot routing and level-start saves.
 */
using UnityEngine;
using Xunit;

/// <summary>The boot level and the start of a playable level.</summary>
public class StartTests
{
	[Fact]
	public void BootLoadsTheTutorialFirstAndTheHubOnceItIsDone()
	{
		Play.Start("Boot");
		Assert.StartsWith("Boot", Play.Type("frames 100"));
		// Status is expected to begin with the active level's name; 100 then 50 frames place the
		// switch to Tutorial between them.
		Assert.StartsWith("Tutorial", Play.Type("frames 50"));
		Assert.True(GameObject.Find("PcGraphics").activeSelf);
		Assert.Null(GameObject.Find("MobileGraphics"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialdone"));

		Play.Restart("Boot");
		// With tutorialdone at 1, a new boot should skip the tutorial and reach MainMenu.
		Assert.StartsWith("MainMenu", Play.Type("frames 150"));
	}

	[Fact]
	public void LevelStartSpawnsTheHeroAndCreatesTheSaves()
	{
		Play.Start("MainMenu");
		// Runs before any frame, so the hero must already stand at playerRoot.
		Assert.Equal(Play.Game.playerRoot.transform.position, Play.Game.currentPlayerChar.transform.position);
		string status = Play.Type("frames 2");
		Assert.Equal("Washington", Play.Game.currentPlayerChar.name);
		foreach (Weapon w in Play.Game.MeleeWeaponDB) Assert.True(PlayerPrefs.HasKey(w.weaponName + "LVL"));
		foreach (Weapon w in Play.Game.TwoHandedWeaponDB) Assert.True(PlayerPrefs.HasKey(w.weaponName + "LVL"));
		Assert.Equal(1, PlayerPrefs.GetInt("1001"));
		Assert.True(PlayerPrefs.HasKey("PlayerLevel") && PlayerPrefs.HasKey("Souls"));
		Assert.Equal(Play.Game.defaultMelee.weaponName, PlayerPrefs.GetString("currentMelee"));
		Assert.Equal(MODE.dual, Play.Game.mode);
		Assert.Contains("Health=" + Play.Hero.GetBaseHealth(), status);
	}
}
