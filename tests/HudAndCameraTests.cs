/*
 * Drives the game through the Play helpers and checks survival mode, the HUD, the cameras and
 * small effect utilities. Each test calls Play.Start, which gives a fresh engine, seeded
 * randomness and emptied saves, and then loads a level. It feeds input lines to Play.Type, which
 * returns a status line, and asserts on substrings of that line and on component fields read
 * directly. TypeUntil repeats a line until some text shows up, and X pulls a number out of a
 * status line. Play.Start resets the engine, so a test that starts a second level has to fetch its
 * managers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Survival, the HUD, the cameras and the utilities.</summary>
public class HudAndCameraTests
{
	/// <summary>
	/// Reads the base's currentHealth through Play.Field, which uses reflection and walks up the
	/// base classes, so a private field works; a missing field throws ArgumentException.
	/// </summary>
	static int BaseHealth() { return Play.Field<int>(Play.Find<SurvivalBase>("SurvivalBase"), "currentHealth"); }

	// Types the line until a status line holds the text (at most tries times); returns all lines typed.
	static string TypeUntil(string line, string text, int tries)
	{
		// The check runs before each line is typed, so at most tries lines are sent, and none once
		// the text has appeared.
		string all = "";
		for (int i = 0; i < tries && !all.Contains(text); i++)
			all += Play.Type(line) + "\n";
		// Returns everything typed even when the text never appeared, so the caller's assertion
		// reports the failure with the full output.
		return all;
	}

	// ---------------------------------------------------------------- 14 survival

	[Fact]
	public void SurvivalFromTheHubDoorRunsItsWavesToVictoryAndBackToTheHub()
	{
		Play.Start("MainMenu");
		// Sets the saved key "1003" to 1 before walking, so the door reached at the end of the
		// walk offers mission 3.
		PlayerPrefs.SetInt("1003", 1);
		Assert.Contains("UseText=Mission 3", Play.Type("Horizontal=1 x190"));
		Play.Type("Jump");
		// Read right after the Jump with no frames typed, so the fade must begin in the same step
		// that uses the door.
		Assert.True(Play.Game.hudManager.missionFade.GetComponent<UIWidget>().alpha > 0f);	// fading out
		string start = Play.Type("frames 60");
		// Status lines begin with the current level's name, so this shows that level 1003 has
		// loaded.
		Assert.StartsWith("1003", start);
		Assert.Contains("MissionName=Survival", start);
		Assert.Contains("WaveNumber=Wave: 0", start);
		Assert.Contains("text Get Ready!", start);
		string wave1 = Play.Type("frames 150");
		Assert.Contains("WaveNumber=Wave: 1", wave1);
		Assert.Contains("text New Wave", wave1);
		// Every enemy spawned by the first wave must carry the survival flag.
		Assert.All(Play.All<Enemy>(), e => Assert.True(e.survivalMode));

		Play.Type("Horizontal=1 x50");			// to the base, where the zombies come
		// Keeps attacking, up to 80 lines, until a status line begins with the hub's name, which
		// means the last wave was won and the hub reloaded.
		string fight = TypeUntil("Melee x20", "MainMenu |", 80);
		Assert.Contains("Wave Ended", fight);
		Assert.Contains("WaveNumber=Wave: 2", fight);
		Assert.Contains("Victory!", fight);
		Assert.StartsWith("MainMenu", Play.Type("frames 1"));
		// The victory has to award some money.
		Assert.True(Play.Game.money > 0);
		Assert.DoesNotContain("Game Over", fight);
	}

	[Fact]
	public void ZombiesHurtTheBaseAndTheGameIsLostWhenItsHealthIsGone()
	{
		Play.Start("1003");
		// 600 frames let the first zombies reach the base.
		Play.Type("frames 600");
		int left = BaseHealth();
		// Health must have dropped below 300 without reaching zero.
		Assert.InRange(left, 1, 299);			// the zombies walked to the base and hit it
		SurvivalBase survivalBase = Play.Find<SurvivalBase>("SurvivalBase");
		// Leaves exactly 1 point, to show that the game survives a base at 1 health.
		survivalBase.Hurt(left - 1);
		Assert.Equal(1, BaseHealth());
		Assert.DoesNotContain("Game Over", Play.Type("frames 1"));
		survivalBase.Hurt(1);
		// The final point triggers Game Over within two frames, pauses the game and hides the game
		// HUD.
		string lost = Play.Type("frames 2");
		Assert.Contains("GameOverTitle=Game Over", lost);
		Assert.Contains("paused", lost);
		Assert.False(Play.Game.hudManager.gameHud.activeSelf);
		// Ten frames later the level is still 1003, so a lost game waits on the menu and loads
		// nothing by itself.
		Assert.StartsWith("1003", Play.Type("frames 10"));
	}

	[Fact]
	public void WavesGrowLevelUpAndAdmitEachKindFromItsWave()
	{
		Play.Start("1003");
		SurvivalManager sm = Play.Find<SurvivalManager>("SurvivalManager");
		// Set right after the level loads, before the first wave begins.
		sm.enemiesPerWave = 3;
		sm.increaseEnemyAmmountEveryXWave = 2;		// wave n: 3 + 2 * (n / 2) enemies
		sm.increaseEnemiesBy = 2;
		sm.maxWaves = 3;
		sm.delayBetweenSpawns = 0.1f;
		// Expected counts from the formula: wave 1 is 3 + 2·0 = 3, wave 2 is 3 + 2·1 = 5, wave 3
		// is 3 + 2·1 = 5.
		int[] counts = { 3, 5, 5 };
		// Expected level of each kind in each wave; 0 means the kind may not appear yet. Zombies
		// go 2, 3, 3 because of the cap, and polearm zombies only join from wave 2.
		var levels = new Dictionary<string, int[]> { { "Zombie", new[] { 2, 3, 3 } }, { "PolearmZombie", new[] { 0, 2, 2 } } };
		for (int wave = 1; wave <= 3; wave++)
		{
			// Waits, in 30-frame steps for at most 300 frames, until the wave number shows. The
			// extra 90 frames let all spawns finish at 0.1 s apart.
			string shown = TypeUntil("frames 30", "Wave: " + wave, 10) + Play.Type("frames 90");
			Assert.Contains("New Wave", shown);
			Enemy[] spawned = Play.All<Enemy>();
			Assert.Equal(counts[wave - 1], spawned.Length);
			foreach (Enemy e in spawned)
			{
				string kind = e.enemyName;
				// A kind missing from the table makes the lookup throw, so only these two kinds
				// may spawn.
				Assert.True(levels[kind][wave - 1] > 0, kind + " before its wave");
				Assert.Equal(levels[kind][wave - 1], e.level);		// capped at maxEnemyLevel 3
			}
			Assert.Equal(counts[wave - 1], Play.All<Enemy>().Length);		// no more spawn meanwhile
			for (int i = 0; i < spawned.Length; i++)
			{
				// A frame runs before each kill, and the wave must not end while any enemy from it
				// is still alive.
				Assert.DoesNotContain("Wave Ended", Play.Type("frames 1"));
				spawned[i].Hurt(100000);
			}
			// One frame after the last kill is enough for the wave to end.
			string end = Play.Type("frames 1");
			if (wave < 3)
			{
				Assert.Contains("Wave Ended", end);
				// The counter line reports the same number of spawned and dead enemies, for
				// example 5 and 5 in wave 2.
				Assert.Contains("EnemyCounter" + counts[wave - 1] + ", DeadEnemies" + counts[wave - 1], end);
			}
			else
			{
				Assert.Contains("Victory!", end);
				// 61 more frames after the victory bring the hub back.
				Assert.StartsWith("MainMenu", Play.Type("frames 61"));
			}
		}
	}

	// ---------------------------------------------------------------- 15 HUD

	[Fact]
	public void HudShowsTheHeroAndTheUsePromptFollowsItsTarget()
	{
		Play.Start("MainMenu");
		string start = Play.Type("frames 2");
		// The leading space in " fps)" keeps the match on the frame-rate label.
		foreach (string label in new[] { "Health=100", "Money=0", "OneHandedAmmo=8", "MissionName=Hub", " fps)" })
			Assert.Contains(label, start);
		UseGUI use = Play.Game.useGUI;
		// The use prompt starts hidden.
		Assert.False(use.container.activeSelf);

		Assert.Contains("UseText=Open Shop", Play.Type("Horizontal=1 x40"));
		Play.Type("frames 60");
		Assert.True(use.container.activeSelf);
		Assert.False(use.cost.activeSelf);
		Vector3 target = GameObject.Find("Shop").transform.Find("UseTarget").position;
		// Maps the shop's UseTarget from world to screen through the game camera, then into UI
		// world space through the UI camera. The prompt must sit within half a unit of that point.
		Vector3 onScreen = Play.Game.cameraUI.ScreenToWorldPoint(Play.Game.cameraGame.WorldToScreenPoint(target));
		Assert.True(Vector2.Distance(onScreen, use.transform.position) < 0.5f, "prompt " + use.transform.position + " target " + onScreen);

		// Too little money for the totem: its price shows in the inactive colour, and in the active one once affordable.
		string totem = Play.Type("Horizontal=1 x40");
		// The totem's prompt text is blank and its cost is 10; the hero holds 0 money at this
		// point.
		Assert.Contains("UseText= , UseCost=10", totem);
		Assert.Equal(use.textColorInActive, use.costText.color);
		// Stepping away hides the prompt.
		Play.Type("Horizontal=1 x20");
		Assert.False(use.container.activeSelf);
		// Exactly 10 money covers the cost, so the price turns to the active colour on return.
		Play.Game.AddMoney(10);
		Play.Type("Horizontal=-1 x20");
		Assert.True(use.container.activeSelf);
		Assert.Equal(use.textColorActive, use.costText.color);
	}

	[Fact]
	public void HudBarsAndLabelsFollowHealthReloadMoneyModeAndPoison()
	{
		Play.Start("MainMenu");
		HudManager hud = Play.Game.hudManager;
		Play.Type("frames 2");
		Play.Hero.Hurt(30);
		Assert.Contains("Health=70", Play.Type("frames 1"));
		// The bar is 200 wide at full health, so 70 health gives 140.
		Assert.Equal(140, hud.health.width);			// 70 % of 200

		// One shot takes the one-handed ammo from 8 to 7 and starts a reload.
		Assert.Contains("OneHandedAmmo=7", Play.Type("Onehanded"));
		Play.Type("frames 1");
		// One frame into the reload the bar is below its full width of 100, and 30 frames later it
		// is full again.
		Assert.True(hud.reloadBar.width < 100);
		Play.Type("frames 30");
		Assert.Equal(100, hud.reloadBar.width);

		Play.Game.AddMoney(25);
		Assert.Contains("Money=25", Play.Type("frames 1"));
		// The pause menu's money label follows the HUD's value.
		Assert.Equal("25", hud.moneyTextMenu.text);

		// Dual mode shows its own container; switching to two-handed swaps it for the two-handed
		// one.
		Assert.True(hud.dualWeaponHudContainer.activeSelf);
		Assert.Contains("TwoHandedAmmo=", Play.Type("Twohanded"));
		Assert.True(hud.twoHandedWeaponHudContainer.activeSelf);
		Assert.False(hud.dualWeaponHudContainer.activeSelf);

		// PoisonManager hides the poison bar; without crystal gameplay the poison particle goes too.
		Assert.False(hud.poisonBar.transform.parent.gameObject.activeSelf);
		// The poison bar keeps its full width of 100 while hidden.
		Assert.Equal(100, hud.poisonBar.width);
		Assert.False(Play.Hero.poisonParticle.gameObject.activeSelf);
	}

	[Fact]
	public void PoisonBuildsUpOutsideTheSafeHouseHurtsWhenFullAndTheSafeHouseDrawsItOut()
	{
		Play.Start("1001");
		HudManager hud = Play.Game.hudManager;
		PoisonManager poison = Play.All<PoisonManager>()[0];
		// Walks left into the safe house, which the status line reports.
		Assert.Contains("in safe house", Play.Type("Horizontal=-1 x113"));
		Play.Type("frames 60");
		Assert.False(hud.poisonBar.transform.parent.gameObject.activeSelf);
		// No poison particles are emitted inside the safe house.
		Assert.Equal(0f, Play.Hero.poisonParticle.emissionRate);

		// A high poisoning speed fills the bar within seconds, and a damage of 7 makes poison hits
		// easy to tell from other damage.
		poison.poisoningSpeed = 50f;
		poison.poisonDamage = 7;
		Assert.DoesNotContain("in safe house", Play.Type("Horizontal=1 x30"));
		Play.Type("frames 30");
		Assert.True(hud.poisonBar.transform.parent.gameObject.activeSelf);
		// 30 frames outside put the bar partly full, between 30 and 70.
		Assert.InRange(hud.poisonBar.width, 30, 70);
		Play.Type("frames 120");
		Assert.Equal(100, hud.poisonBar.width);
		int lost = 100 - Play.Hero.GetCurrentHealth();
		// The health lost must be a whole multiple of 7, so only poison has hurt the hero.
		Assert.True(lost > 0 && lost % 7 == 0);

		Play.Type("Horizontal=-1 x30");
		// Back in the safe house, 600 frames drain the bar to 0 and hide it.
		Play.Type("frames 600");
		Assert.False(hud.poisonBar.transform.parent.gameObject.activeSelf);
		Assert.Equal(0, hud.poisonBar.width);
	}

	[Fact]
	public void EnemyBarsShowTheTargetThenFadeAndTheUpgradeBoxReplacesTheHud()
	{
		Play.Start("1001");
		Play.Type("frames 1");
		HudManager hud = Play.Game.hudManager;
		Zombie zombie = Play.Find<Zombie>("Zombie");			// armoured, no shield
		// Halving the zombie's health should halve the bar, 100 wide when full, to 50.
		zombie.currentHealth /= 2;
		hud.ShowEnemyBar(zombie);
		Assert.Equal(1f, hud.enemyBar.alpha);
		Assert.Equal(50, hud.enemyBarHealth.width);
		Assert.True(hud.enemyBarArmor.gameObject.activeSelf);
		Assert.False(hud.enemyBarShield.gameObject.activeSelf);
		// The bar stays fully visible for 30 frames, then fades out within the next 120.
		Assert.Contains("EnemyLevel=1, EnemyName=Zombie", Play.Type("frames 30"));
		Assert.Equal(1f, hud.enemyBar.alpha);
		Play.Type("frames 120");
		Assert.True(hud.enemyBar.alpha <= 0f);
		hud.ShowEnemyBar(zombie);
		zombie.currentHealth = 0;
		hud.ShowEnemyBar(zombie);					// a dead target hides the bar at once
		Assert.Equal(0f, hud.enemyBar.alpha);

		// A second Start resets the engine, so the HUD must be fetched again.
		Play.Start("1002");
		Play.Type("frames 1");
		hud = Play.Game.hudManager;
		BossTrex boss = Play.Find<BossTrex>("BossTrex");
		hud.ShowEnemyBar(boss);
		Assert.Equal(1f, hud.enemyBar.alpha);
		Assert.False(hud.enemyBarArmor.gameObject.activeSelf);
		// The boss bar shows printLevel, not level.
		Assert.Contains("EnemyLevel=" + boss.printLevel + ", EnemyName=T-Rex", Play.Type("frames 1"));

		// Behind the last boss's door no level loads: the upgrade box replaces the HUD.
		Play.Find<BossDoor>("BossDoor").isLastBoss = true;
		// The 180 frames come before the boss is killed.
		Play.Type("frames 180");
		boss.Hurt(1000);
		Play.Type("frames 120");
		// Converts the distance to x = 17 into frames at 8 units per second and 60 frames per
		// second. A hero at x = 9, for example, gives (17 − 9) · 60 / 8 = 60 frames.
		Play.Type("Horizontal=1 x" + (int)((17f - Play.Hero.transform.position.x) * 60f / 8f));
		Play.Type("Jump");
		string s = Play.Type("frames 60");
		// The level is still 1002, yet the mission is recorded as completed.
		Assert.StartsWith("1002", s);
		Assert.Contains("MissionCompleted:1002", s);
		Assert.Contains("NoMoreWorldsTitle=No more worlds yet", s);
		Assert.False(hud.gameHud.activeSelf);
	}

	// ---------------------------------------------------------------- 18 cameras

	static float X(string status, string part)
	{
		// Takes the text after the first occurrence of part, up to the next comma or space, and
		// parses it with the invariant culture. For "cam 3.5,3.0 size 5.0" and part "cam ", it
		// returns 3.5.
		string s = status.Substring(status.IndexOf(part) + part.Length);
		return float.Parse(s.Substring(0, s.IndexOfAny(new[] { ',', ' ' })), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void CameraFollowsTheHeroAboveHimAndLooksAheadWhereHeRuns()
	{
		Play.Start("MainMenu");
		Play.Type("frames 2");
		string right = Play.Type("Horizontal=1 x30");
		// Running right puts the camera more than one unit ahead of the hero.
		Assert.True(X(right, "cam ") > X(right, "hero ") + 1f, right);
		string still = Play.Type("frames 90");
		// After standing for 90 frames, the camera centres on the hero's x, at y 3.0 and size 5.0.
		// The hero's x is formatted to one decimal, as in the status line.
		Assert.Contains("cam " + X(still, "hero ").ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + ",3.0 size 5.0", still);
		string left = Play.Type("Horizontal=-1 x20");
		// Running left puts the look-ahead on the other side.
		Assert.True(X(left, "cam ") < X(left, "hero ") - 1f, left);
		Play.Type("frames 90");
		Transform cam = Play.Game.cameraGame.transform;
		// Both coordinates are compared to two decimals, with the camera 3 units above the hero.
		Assert.Equal(Play.Hero.transform.position.x, cam.position.x, 2);
		Assert.Equal(Play.Hero.transform.position.y + 3f, cam.position.y, 2);
	}

	[Fact]
	public void CameraShakeJittersZoomsTiltsAndSettles()
	{
		Play.Start("MainMenu");
		Play.Type("frames 30");
		Camera cam = Play.Game.cameraGame;
		CameraShake shake = cam.GetComponent<CameraShake>();
		Vector3 before = cam.transform.position;
		Play.Type("Onehanded");					// a shot shakes the camera
		Play.Type("frames 2");
		Assert.NotEqual(before.z, cam.transform.position.z);	// only the shake moves the camera in depth
		Play.Type("frames 60");
		// Once settled, the camera moves less than 0.01 over 10 frames.
		Vector3 settled = cam.transform.position;
		Play.Type("frames 10");
		Assert.True(Vector3.Distance(settled, cam.transform.position) < 0.01f);

		shake.MeleeShake();
		string zoomed = Play.Type("frames 8");
		Assert.True(shake.areWeMeleeShakin);
		// Eight frames into a melee shake, the view is zoomed in below size 5 and the status
		// reports a tilt.
		Assert.True(cam.orthographicSize < 5f);
		Assert.Contains(" tilt ", zoomed);
		float zoom = cam.orthographicSize;
		shake.MeleeShake();					// ignored while one plays: no new zoom-in
		Play.Type("frames 12");
		// The zoom reached after the second call must be growing again, which shows the second
		// call did not restart the zoom-in.
		Assert.True(cam.orthographicSize > zoom, "zooming out from " + zoom + ": " + cam.orthographicSize);
		// Waits at most 200 frames, in 10-frame steps, for size 5.0 to come back.
		Assert.Contains("size 5.0", TypeUntil("frames 10", "size 5.0", 20));
		Play.Type("frames 30");
		Assert.False(shake.areWeMeleeShakin);
		// Thirty frames later the shake has ended and the size is back to exactly 5.
		Assert.Equal(5f, cam.orthographicSize);
	}

	/// <summary>
	/// Compares each rect field to four decimal places.
	/// </summary>
	static void AssertRect(float x, float y, float w, float h, Rect rect)
	{
		Assert.Equal(x, rect.x, 4);
		Assert.Equal(y, rect.y, 4);
		Assert.Equal(w, rect.width, 4);
		Assert.Equal(h, rect.height, 4);
	}

	[Fact]
	public void SurvivalViewParallaxSkyAndHeroCamKeepWithTheHero()
	{
		Play.Start("1003");
		Play.Type("frames 1");
		Transform hills = GameObject.Find("Hills").transform, sky = GameObject.Find("Sky").transform;
		Camera heroCam = Play.Find<Camera>("HeroCam");
		// The sky draws on the Background sorting layer and the hills just behind the default
		// order, at -1.
		Assert.Equal("Background", sky.GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal(-1, hills.GetComponent<SpriteRenderer>().sortingOrder);
		string moved = Play.Type("Horizontal=1 x30");
		float hero = Play.Hero.transform.position.x;
		// The hills sit at a quarter of the hero's x and at a fixed height of 4.
		Assert.Contains("bg " + (hero / 4f).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture), moved);
		Assert.Equal(hero / 4f, hills.position.x, 3);
		Assert.Equal(4f, hills.position.y);
		Play.Type("frames 90");
		// The sky follows the game camera's x, on the z = 0 plane.
		Assert.Equal(Play.Game.cameraGame.transform.position.x, sky.position.x, 3);
		Assert.Equal(0f, sky.position.z);
		// The hero cam stays on the hero's x, at z = -10.
		Assert.Equal(Play.Hero.transform.position.x, heroCam.transform.position.x, 2);
		Assert.Equal(-10f, heroCam.transform.position.z, 2);

		// UIViewport: the hero cam's viewport is the screen box between its two corner points.
		AssertRect(0.8f, 0.75f, 0.175f, 100f / 480f, heroCam.rect);
		// The orthographic size is 5 times the viewport's height fraction: 5 · 100/480 ≈ 1.0417.
		Assert.Equal(5f * 100f / 480f, heroCam.orthographicSize, 4);
		// Moving only the top-left corner stretches the box to x 0 and height 0.25, while the
		// right edge stays at 0.8 + 0.175 = 0.975, which becomes the width.
		heroCam.GetComponent<UIViewport>().topLeft.localPosition = new Vector3(-400f, 240f, 0f);
		Play.Type("frames 1");
		AssertRect(0f, 0.75f, 0.975f, 0.25f, heroCam.rect);

		hills.GetComponent<BackgroundParallaxAlt>().followCam = false;	// the near layer moves against the hero
		Play.Type("frames 1");
		// With followCam off, the hills move the opposite way, to minus a quarter of the hero's x.
		Assert.Equal(-Play.Hero.transform.position.x / 4f, hills.position.x, 3);
	}

	// ---------------------------------------------------------------- 19 utilities

	[Fact]
	public void EffectsDestroyThemselvesWhenTheirParticlesEndOrWhenAsked()
	{
		Play.Start("MainMenu");
		Play.Type("frames 2");
		Play.Type("Jump x20");						// a big jump leaves its dust
		// The dust object exists right after the jump.
		Assert.NotNull(GameObject.Find("JumpDust(Clone)"));
		Play.Type("frames 30");
		Assert.Null(GameObject.Find("JumpDust(Clone)"));		// its 0.5 s of particles ended

		Play.Start("1003");
		Play.Type("frames 200");
		Enemy zombie = Play.All<Enemy>()[0];
		// Keeps a reference to the particle system, since it detaches from the zombie on death.
		ParticleSystem death = zombie.deathParticle;
		zombie.Hurt(100000);
		Play.Type("frames 1");
		Assert.Null(death.transform.parent);				// detached and playing
		Assert.True(death.isPlaying);
		Play.Type("frames 20");
		// Unity's overloaded equality reports a destroyed object as null, so the system still
		// exists 20 frames after the kill and is gone 20 frames later.
		Assert.True(death != null);
		Play.Type("frames 20");
		Assert.True(death == null);					// DestroyMe(0.5f)

		GameObject later = new GameObject("Later");
		DestroyOnDemand onStart = later.AddComponent<DestroyOnDemand>();
		// Destroy on awake with a 0.3 s delay: the object is still there after 10 frames and gone
		// after 25.
		onStart.destroyOnAwake = true;
		onStart.destroyDelay = 0.3f;
		GameObject kept = new GameObject("Kept");
		// With default settings the component destroys nothing.
		kept.AddComponent<DestroyOnDemand>();
		Play.Type("frames 10");
		Assert.NotNull(GameObject.Find("Later"));
		Play.Type("frames 15");
		Assert.Null(GameObject.Find("Later"));
		Assert.NotNull(GameObject.Find("Kept"));
	}

	[Fact]
	public void ZombieCounterLogsTheEnemiesAndTheirSoulsAndVisibilityFollowsTheCamera()
	{
		Play.Start("1001");
		// The total of souls that every enemy in the level will drop.
		int souls = Play.All<Enemy>().Sum(e => e.GetSoulsToSpawn());
		// The counter's log line gives the number of enemies and that soul total.
		Assert.Contains("log " + Play.All<Enemy>().Length + "money" + souls, Play.Type("frames 1"));

		Camera cam = Play.Game.cameraGame;
		Renderer hero = Play.Hero.GetComponent<Renderer>();
		Renderer doctore = GameObject.Find("Doctore").GetComponent<Renderer>();
		Assert.True(hero.IsVisibleFrom(cam));
		Assert.False(doctore.IsVisibleFrom(cam));
		// Puts the camera 8 units left of Doctore, at y 3 and z -10, so Doctore enters the view at
		// its edge and the hero leaves it.
		cam.transform.position = new Vector3(doctore.transform.position.x - 8f, 3f, -10f);
		Assert.True(doctore.IsVisibleFrom(cam));					// at the edge of the view
		Assert.False(hero.IsVisibleFrom(cam));
	}
}
