/*
 * Each test calls Play.Start on a named level first, since Hero, Place and Play.Find all reach
 * into that level. It then drives the game with scripted input through Play.Type, or steps single
 * frames with Engine.Frame, and checks the text Play.Type returns, positions, counters and time
 * and camera state. The ammo text gives the one-handed count first and the two-handed count
 * second. Both magazines start full at 8 and 5, so a pistol shot gives 7/5 and a rifle shot after
 * it gives 7/4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Input, hero movement, melee, guns, close combat, enemies and the boss.</summary>
public class CombatTests
{
	/// <summary>
	/// Keeps the object's height, sets depth to 0 and moves it only along x. It returns the
	/// component so the test can read its fields.
	/// </summary>
	static T Place<T>(string name, float x) where T : Component
	{
		T c = Play.Find<T>(name);
		c.transform.position = new Vector3(x, c.transform.position.y, 0);
		return c;
	}

	/// <summary>
	/// Setting this moves the hero at once, without going through input or physics.
	/// </summary>
	static Vector3 Hero { get { return Play.Hero.transform.position; } set { Play.Hero.transform.position = value; } }

	// The highest the hero gets within the next n frames.
	static float Peak(int n)
	{
		// The result starts at the current height, so it is never lower than where the hero stands
		// when called.
		float top = Hero.y;
		for (int i = 0; i < n; i++) { Engine.Frame(); top = System.Math.Max(top, Hero.y); }
		return top;
	}

	// ---------------------------------------------------------------- input

	[Fact]
	public void KeysAndTouchesOnTheJoystickDriveTheHero()
	{
		Play.Start("MainMenu");
		Play.Type("Horizontal=1 x30");
		// The hero runs at 8 units a second, the speed asserted at 605. At 60 frames a second, 30
		// frames cover about 4 units, and the range leaves room for start-up.
		Assert.InRange(Hero.x, 3.5f, 4.2f);
		// Holding this point walks him back near 0, so it lies on the left arrow.
		Play.Type("touch 60,60 x30");
		Assert.InRange(Hero.x, -0.2f, 0.5f);
		Assert.Equal(DIRECTION.left, Play.Hero.characterDirection);
		Play.Type("touch 640,60 x10");
		Assert.True(Hero.y > 0.5f);
		// Lets the jump end before the next check.
		Play.Type("frames 60");

		// A touch beside every button sets nothing.
		Vector3 before = Hero;
		// The ammo stays full at 8/5, so no shot was fired.
		Assert.Contains("ammo 8/5", Play.Type("touch 400,300 x10"));
		Assert.Equal(before, Hero);

		Assert.Contains("sound OHPistol", Play.Type("touch 640,160"));
		string two = Play.Type("touch 740,160");
		Assert.Contains("mode twohanded", two);
		Assert.Contains("ammo 7/4", two);
		Assert.Contains("MeleeSaber", Play.Type("touch 740,60 x3"));
		Assert.Equal(MODE.dual, Play.Game.mode);
	}

	[Fact]
	public void DisabledControlsSetNoButtonAndBothArrowsGiveNoDirection()
	{
		Play.Start("MainMenu");
		InputManager.buttonsPressed[Buttons.jump] = true;
		Play.Game.inputManager.DisableOrEnableControls(true);
		Assert.False(InputManager.buttonsPressed[Buttons.jump]);
		Play.Type("Horizontal=1 x20");
		Play.Type("touch 160,60 x20");
		Assert.Contains("ammo 8/5", Play.Type("Onehanded"));
		// Neither the held key nor the touch moved him, and the shot at 542 spent nothing.
		Assert.Equal(0f, Hero.x, 2);
		Play.Game.inputManager.DisableOrEnableControls(false);
		Play.Type("Horizontal=1 x20");
		// 20 frames at 8 units a second is about 2.7 units.
		Assert.True(Hero.x > 2f);

		// Both arrows held: movement, but neither way, so the hero stands.
		float x = 0;
		for (int i = 0; i < 10; i++)
		{
			// Sampled after the first frame, so a step taken in that frame does not count.
			if (i == 1) x = Hero.x;
			// The touches are set again every frame, with both arrows held as stationary touches.
			Input.SetTouches(new Touch { position = new Vector2(60, 60), phase = TouchPhase.Stationary }, new Touch { position = new Vector2(160, 60), phase = TouchPhase.Stationary });
			Engine.Frame();
		}
		Assert.True(InputManager.buttonsPressed[Buttons.movement]);
		Assert.False(InputManager.buttonsPressed[Buttons.left] || InputManager.buttonsPressed[Buttons.right]);
		Assert.Equal(x, Hero.x, 1);
	}

	// ---------------------------------------------------------------- hero movement

	[Fact]
	public void HeroRunsTurnsStopsAtTheWallAndJumpsSmallOrBig()
	{
		Play.Start("MainMenu");
		// 120 frames at 8 units a second would cover 16 units, so the hero stops short at -5.1.
		Assert.Contains("hero -5.1,0.0", Play.Type("Horizontal=-1 x120"));
		// A negative x scale is how the hero faces left.
		Assert.Equal(-1f, Play.Hero.transform.localScale.x);
		Play.Type("Horizontal=1 x10");
		Assert.Equal(1f, Play.Hero.transform.localScale.x);

		Play.Type("Jump");
		// A single frame of Jump gives the small jump. The 60 frames let him land before the held
		// jump.
		float small = Peak(60);
		Play.Type("Jump x10");
		float big = Peak(30);
		float falling = Hero.y;
		// Peak then starts from the height reached after these frames, so the assertion needs him
		// to keep falling.
		Play.Type("Jump x3");		// in the air: no second jump
		float after = Peak(40);
		Assert.InRange(small, 1.1f, 1.5f);
		Assert.InRange(big, 2.2f, 2.7f);
		Assert.True(after < falling, "rose from " + falling + " to " + after);
		Assert.Equal(0f, Hero.y, 1);
	}

	[Fact]
	public void HeroJumpsThroughTheOneWayPlatformLandsOnItAndIsSlowedByEnemies()
	{
		Play.Start("1001");
		Hero = new Vector3(40.5f, 0, 0);
		Play.Type("Jump x10");
		Play.Type("Horizontal=1 x10");
		// The hero went up through the platform from below and now stands on it at height 2.1.
		Assert.Contains("hero 41.8,2.1", Play.Type("frames 60"));
		// The platform is solid, not a trigger, while he stands on it.
		Assert.False(Play.Find<BoxCollider2D>("Platform").isTrigger);
		Play.Type("Horizontal=1 x30");
		// Walking on off its end brings him down to the ground.
		Assert.Contains("hero 45.8,0.0", Play.Type("frames 60"));

		// An enemy's trigger slows the hero and keeps him from jumping until the slow wears off.
		Place<Zombie>("PolearmZombie", Hero.x + 1f);
		Play.Type("frames 5");
		Assert.Equal(Play.Hero.slowSpeed, Play.Hero.hSpeedG);
		// Sending the enemy away leaves only the slow that is still running, so the jump that
		// follows stays on the ground.
		Place<Zombie>("PolearmZombie", 18f);
		Play.Type("Jump");
		Assert.True(Peak(30) < 0.1f);
		Play.Type("frames 260");
		// After 260 frames the slow has worn off and full speed is back.
		Assert.Equal(8f, Play.Hero.hSpeedG);
	}

	// ---------------------------------------------------------------- melee

	[Fact]
	public void MeleeSwingHitsTheZombieInFrontShakesAndSlowsTime()
	{
		Play.Start("1001");
		Play.Type("Horizontal=1 x40");
		Play.Type("frames 20");
		string s = Play.Type("Melee");
		foreach (string part in new[] { "text 20", "ArmorDamage", "MeleeSaber", "EnemyName=Zombie" }) Assert.Contains(part, s);
		// Armour goes from 30 to 10, which is the swing's 20 taken from the 30 seen at 637.
		Assert.Equal(10, Play.Find<Zombie>("Zombie").currentArmor);
		Assert.Equal(1f, Play.Game.hudManager.enemyBar.alpha);
		bool slowed = false;
		// Time is checked every frame, since the slow-motion is brief.
		for (int i = 0; i < 10; i++) { Engine.Frame(); slowed |= Time.timeScale < 1f; }
		Assert.True(slowed);
		// The camera starts at a size of 5, so a smaller size means it zoomed in.
		Assert.True(Camera.main.orthographicSize < 5f);
		Play.Type("frames 60");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SwingDamageFallsOffPerEnemyBleedsUnprotectedOnesAndSparesThoseBehind()
	{
		Play.Start("1001");
		Zombie armoured = Place<Zombie>("Zombie", 3f);		// only its trigger reaches into the swing
		Play.Type("Melee");
		bool slowed = false;
		for (int i = 0; i < 10; i++) { Engine.Frame(); slowed |= Time.timeScale < 1f; }
		Assert.False(slowed);
		// With only its trigger in reach, the zombie keeps its full 30 armour and no slow-motion
		// follows.
		Assert.Equal(30, armoured.currentArmor);
		Play.Type("frames 20");

		Zombie behind = Place<Zombie>("PolearmZombie", -0.3f);
		// This finds the same zombie that armoured holds and moves it in to 1.2.
		Place<Zombie>("Zombie", 1.2f);
		ZombieBomb plain = Place<ZombieBomb>("ZombieBomb", 1.8f);
		Play.Type("Melee");
		Assert.Equal(10, armoured.currentArmor);
		// Health 60 less 18 gives 42, and the bleed then takes 1 more, giving 41.
		Assert.Equal(42 - 1, plain.currentHealth);		// 20 less 10 %, then a bleed tick of 1
		// The polearm zombie behind the hero keeps its full shield.
		Assert.Equal(30, behind.currentShield);

		// The trail is switched on and off by the swing's events; a second press in the cooldown does nothing.
		bool trail = false;
		for (int i = 0; i < 10; i++) { Engine.Frame(); trail |= Play.Game.meleeTrail.activeSelf; }
		Assert.True(trail);
		Assert.DoesNotContain("MeleeSaber", Play.Type("Melee"));
		Assert.Equal(10, armoured.currentArmor);
		Play.Type("frames 70");
		Assert.False(Play.Game.meleeTrail.activeSelf);
		Assert.Equal(42 - 2, plain.currentHealth);
		// The armour took the whole hit, so health is untouched.
		Assert.Equal(60, armoured.currentHealth);
	}

	// ---------------------------------------------------------------- guns

	[Fact]
	public void OneAndTwoHandedGunsFireAndSwitchTheModeAndItsCameraLayer()
	{
		Play.Start("MainMenu");
		string one = Play.Type("Onehanded");
		Assert.Contains("ammo 7/5", one);
		Assert.Contains("OHPistol", one);
		// 3 << 9 isolates layers 9 and 10. Only layer 9 is drawn in one-handed mode, and only
		// layer 10 after the switch at 675.
		Assert.Equal(1 << 9, Camera.main.cullingMask & (3 << 9));
		string two = Play.Type("Twohanded");
		Assert.Contains("mode twohanded", two);
		Assert.Contains("ammo 7/4", two);
		Assert.Contains("WeaponSwitchTwoHanded, THRifle", two);
		Assert.NotNull(GameObject.Find("SmokeR(Clone)"));
		Assert.Equal(1 << 10, Camera.main.cullingMask & (3 << 9));
		Play.Type("Horizontal=-1 x20");
		string back = Play.Type("Onehanded");
		Assert.Contains("mode dual", back);
		Assert.Contains("WeaponSwitchDual, OHPistol", back);
		// The shot fired to the left reaches a wall within 30 frames.
		Assert.Contains("WallHit", Play.Type("frames 30"));
	}

	[Fact]
	public void MagazineEmptiesReloadsAfterItsTimeWhileTheBarRefillsAndRecoilPushesBack()
	{
		Play.Start("MainMenu");
		UISprite bar = Play.Game.hudManager.reloadBar;
		Play.Type("Onehanded");
		// The recoil pushes the hero back past 0.
		Assert.True(Hero.x < 0f);
		// Each pass checks the count left by the previous shot and then fires again. The seventh
		// shot empties the magazine.
		for (int i = 1; i < 8; i++)
		{
			Assert.Contains("ammo " + (8 - i) + "/5", Play.Type("frames 16"));
			Play.Type("Onehanded");
		}
		Assert.Contains("ammo 0/5", Play.Type("frames 30"));
		// Partway through the reload the bar is neither empty nor full.
		Assert.InRange(bar.width, 1, 99);
		// A shot tried during the reload makes no sound.
		Assert.DoesNotContain("OHPistol", Play.Type("Onehanded"));
		Assert.Contains("ammo 0/5", Play.Type("frames 30"));
		// The full magazine comes back sometime after the 60 frames counted from 695 and by the 20
		// frames added here.
		Assert.Contains("ammo 8/5", Play.Type("frames 20"));
		Assert.Equal(100, bar.width);
	}

	[Fact]
	public void ProjectilesHitPassThroughSlowAndStun()
	{
		Play.Start("1001");
		Zombie first = Place<Zombie>("Zombie", 6f);
		ZombieBomb second = Place<ZombieBomb>("ZombieBomb", 8f);
		Play.Type("Twohanded");
		Play.Type("frames 30");
		// The rifle's bullet took 25 from the zombie's armour, 30 down to 5.
		Assert.Equal(5, first.currentArmor);
		Assert.Equal(60 - 23, second.currentHealth);		// the rifle's bullet goes on with 10 % less
		Play.Type("Onehanded");
		Play.Type("frames 30");
		Assert.Equal(-5, first.currentArmor);
		// The pistol's 10 takes the armour down to -5. The pistol bullet stops at the first enemy,
		// so the bomb stays at 37.
		Assert.Equal(37, second.currentHealth);

		PlayerPrefs.SetInt("ColtLVL", 0);
		PlayerPrefs.SetInt("Ak47LVL", 0);
		Play.Game.SetWeaponAsCurrent(WEAPONTYPE.oneHanded, Play.Game.FindWeaponByName("Colt", WEAPONTYPE.oneHanded));
		Play.Game.SetWeaponAsCurrent(WEAPONTYPE.twoHanded, Play.Game.FindWeaponByName("Ak47", WEAPONTYPE.twoHanded));
		// Chances of 100 make the slow and the stun certain, so the assertions below do not depend
		// on chance.
		Play.Game.currentOneHanded.projectile.GetComponent<ProjectileSlowing>().slowChancePercent = 100;
		Play.Game.currentTwoHanded.projectile.GetComponent<ProjectileStun>().stunChanceMod = 100;
		Play.Type("Onehanded");
		Play.Type("frames 20");
		Assert.Equal(48, first.currentHealth);
		Assert.True(Play.Field<bool>(first, "slowRunBool"));
		Play.Type("Twohanded");
		Play.Type("frames 20");
		Assert.True(first.stunned);
		Assert.Equal(LayerMask.NameToLayer("EnemyStunned"), first.gameObject.layer);
	}

	// ---------------------------------------------------------------- close combat

	[Fact]
	public void AnEnemyOnTheCloseCombatLineTurnsAShotIntoAHitThatMayStun()
	{
		Play.Start("1001");
		Play.Type("Horizontal=-1 x2");
		Assert.Contains("ammo 7/5", Play.Type("Onehanded"));		// no enemy near: a plain shot
		Animator anim = Play.Hero.GetComponent<Animator>();
		// Steps right two frames at a time, at most 40 times, until the close-combat flag turns
		// on.
		for (int i = 0; i < 40 && !anim.GetBool("CQC"); i++) Play.Type("Horizontal=1 x2");
		Assert.True(anim.GetBool("CQC"));
		Zombie z = Play.Find<Zombie>("Zombie");
		z.stunChance = 100;
		string s = Play.Type("Onehanded") + Play.Type("frames 10");
		// Still 7/5 from the shot at 741, so the close hit spends no ammo.
		Assert.Contains("ammo 7/5", s);
		Assert.DoesNotContain("OHPistol", s);
		Assert.Contains("text 2", s);		// a fifth of the pistol's 10
		// Armour goes from 30 to 28, the 2 of the hit.
		Assert.Equal(28, z.currentArmor);
		Assert.True(z.stunned);
		Assert.False(Play.Game.oneHandedCollider.enabled);		// one hit per move
		Play.Type("frames 30");
		Assert.Equal(28, z.currentArmor);
	}

	// ---------------------------------------------------------------- enemies

	[Fact]
	public void TheZombieSeesChasesAndBitesTheHero()
	{
		Play.Start("1001");
		Play.Type("frames 60");
		Play.Type("Horizontal=1 x40");
		string s = Play.Type("frames 30");
		// The bite costs 10, taking the hero from 100 to 90.
		Assert.Contains("hp 90 ", s);
		Assert.Contains("Health=90", s);
		// The zombie has moved left from where it started to chase him.
		Assert.True(Play.Find<Zombie>("Zombie").transform.position.x < 6f);
	}

	[Fact]
	public void ShieldThenArmorThenHealthTakeTheHitsUntilDeathDropsSouls()
	{
		Play.Start("1001");
		Zombie p = Play.Find<Zombie>("PolearmZombie");
		Play.Type("frames 1");
		p.Hurt(20);
		Assert.Contains("ShieldDamage", Play.Type("frames 1"));
		p.Hurt(20);
		Assert.Contains("ShieldDeath", Play.Type("frames 1"));
		Assert.False(p.shieldTex.gameObject.activeSelf);
		// Two hits of 20 break the shield, and the health of 60 is untouched.
		Assert.Equal(60, p.currentHealth);
		p.Hurt(20);
		Assert.True(p.GetComponent<SpriteRenderer>().color.a < 1f);		// blinks
		Assert.Contains("text 20", Play.Type("frames 2"));
		Assert.Equal(40, p.currentHealth);
		// 40 of 60 is 66.7 percent, which the bar shows as a whole 66.
		Assert.Equal(0.66f, p.healthBarComponent.health.transform.localScale.x, 3);		// whole percents

		Zombie z = Play.Find<Zombie>("Zombie");
		z.Hurt(20);
		Assert.Contains("ArmorDamage", Play.Type("frames 1"));
		z.Hurt(20);
		Assert.Contains("ArmorDeath", Play.Type("frames 10"));
		Assert.False(z.armorBodyTex.gameObject.activeSelf);
		// Health stays at 60 although the two hits total 40 against 30 armour.
		Assert.Equal(60, z.currentHealth);
		z.StartBleeding(5, 2f);		// no longer armoured: it bleeds
		Play.Type("frames 70");
		Assert.Equal(50, z.currentHealth);
		Play.Type("frames 100");		// the bleed ends with no extra tick, and the next one bites at once
		Assert.Equal(45, z.currentHealth);
		z.StartBleeding(5, 0.5f);
		Play.Type("frames 1");
		Assert.Equal(40, z.currentHealth);

		p.Hurt(100);
		p.Hurt(100);		// a second hit in the same frame kills no second time
		string death = Play.Type("frames 1");
		Assert.Contains("EnemyDeath", death);
		Assert.DoesNotContain("EnemyDeath x2", death);
		// A dead enemy's object is gone at once. The souls show up within the next 120 frames.
		Assert.Null(GameObject.Find("PolearmZombie"));
		Play.Type("frames 120");
		Assert.NotEmpty(Play.All<CurrencySoul>());
	}

	[Fact]
	public void StunAndSlowWearOffAndArmourStopsBleeding()
	{
		Play.Start("1001");
		Zombie z = Play.Find<Zombie>("Zombie");
		Play.Type("frames 1");
		z.stunChance = 100;
		// A hit of 0 damage is still enough to stun when the chance is 100.
		z.CQCHURT(0);
		Assert.True(z.stunned && z.stunParticle.activeSelf);
		Assert.Equal(LayerMask.NameToLayer("EnemyStunned"), z.gameObject.layer);
		z.SlowDown(1f, 100);
		z.hasShield = true;		// a broken shield: the whole armour still stops the bleeding
		int armor = z.currentArmor;
		z.StartBleeding(5, 2f);
		Play.Type("frames 80");
		Assert.False(Play.Field<bool>(z, "slowRunBool"));
		// The bleeding never took a tick, and the armour was not spent instead.
		Assert.Equal(60, z.currentHealth);
		Assert.Equal(armor, z.currentArmor);
		Play.Type("frames 200");
		Assert.False(z.stunned);
		// When the stun ends, the enemy goes back to its normal layer.
		Assert.Equal(LayerMask.NameToLayer("Enemy"), z.gameObject.layer);
	}

	[Fact]
	public void BombExplodesOnItsVictimsPolearmJabsAndDoctoreShootsFromHisAttackPoints()
	{
		Play.Start("1001");
		Hero = new Vector3(16f, 0, 0);
		// The pole hit is 2, a fifth of 10, so 100 drops to 98.
		Assert.Contains("hp 98 ", Play.Type("frames 3"));		// the pole: a fifth of 10

		Hero = new Vector3(24f, 0, 0);
		Zombie neighbour = Place<Zombie>("Zombie", 27f);
		int hp = Play.Hero.GetCurrentHealth();
		string s = Play.Type("frames 100");
		Assert.Contains("BombZombieExplosion", s);
		Assert.True(Play.Hero.GetCurrentHealth() <= hp - 30);
		// The blast also strips the neighbour's 30 armour.
		Assert.Equal(0, neighbour.currentArmor);
		Assert.Null(GameObject.Find("ZombieBomb"));

		Hero = new Vector3(29f, 0, 0);
		Doctore d = Play.Find<Doctore>("Doctore");
		Vector3 from = GameObject.Find("Attack2").transform.position;
		ProjectileDoctore bullet = null;
		// Waits up to two seconds for the first Doctore bullet to appear.
		for (int i = 0; i < 120 && bullet == null; i++) { Engine.Frame(); bullet = Play.All<ProjectileDoctore>().FirstOrDefault(); }
		// The bullet starts exactly at the attack point.
		Assert.Equal(from, bullet.transform.position);
		Assert.Contains("DoctoreBulletHit", Play.Type("frames 60"));
		// Waits until a teleport point is chosen, shown by the index leaving its negative value.
		for (int i = 0; i < 600 && Play.Field<int>(d, "currentTP") < 0; i++) Engine.Frame();
		Assert.Equal(d.teleportPoints[Play.Field<int>(d, "currentTP")].position + Vector3.up, d.transform.position);
		Assert.False(d.GetComponent<Collider2D>().enabled);		// hidden until he comes out
	}

	// ---------------------------------------------------------------- bosses

	[Fact]
	public void TheBossWakesFightsDiesAndHisDoorLeadsOn()
	{
		Play.Start("1002");
		Assert.Contains("BossWakeUp", Play.Type("frames 180"));
		string all = "";
		// Fires the rifle every 30 frames, at most 40 times, until the boss dies.
		for (int i = 0; i < 40 && !all.Contains("BossDeath"); i++) all += Play.Type("Twohanded") + Play.Type("frames 30");
		Assert.Contains("EnemyName=T-Rex", all);
		Assert.Contains("BossBulletExp", all);
		Assert.Contains("BossDeath", all);
		Play.Type("frames 120");
		Assert.True(Play.Find<BossDoor>("BossDoor").portalActive.gameObject.activeSelf);
		// This gives the frames needed at 8 units a second and 60 frames a second to walk from the
		// hero's x to 17. From x = 5 that is 12 × 7.5 = 90 frames.
		Assert.Contains("UseText=Teleport", Play.Type("Horizontal=1 x" + (int)((17f - Hero.x) * 60f / 8f)));
		Play.Type("Jump");
		string s = Play.Type("frames 60");
		// The text that comes back begins with the next level's name.
		Assert.StartsWith("1003", s);
		Assert.Contains("MissionCompleted:1002", s);
		Assert.Equal(1, PlayerPrefs.GetInt("1003"));
	}

	[Fact]
	public void BossIgnoresHitsWhileWakingShieldTakesThemFirstJawsBiteOnceASwingAndBulletsSeek()
	{
		Play.Start("1002");
		BossTrex boss = Play.Find<BossTrex>("BossTrex");
		Play.Type("frames 2");
		boss.Hurt(25);
		// The boss takes no damage while it wakes.
		Assert.Equal(200, boss.currentHealth);
		Assert.Equal(40, boss.currentShield);

		// A seeking bullet closes in on the hero and costs him the boss's ranged damage, 5.
		ProjectileSeeker seeker = null;
		for (int i = 0; i < 300 && seeker == null; i++) { Engine.Frame(); seeker = Play.All<ProjectileSeeker>().FirstOrDefault(); }
		float gap = Vector3.Distance(seeker.transform.position, Hero);
		Play.Type("frames 60");
		// The seeker has closed in by more than a unit in one second.
		Assert.True(Vector3.Distance(seeker.transform.position, Hero) < gap - 1f);
		for (int i = 0; i < 300 && seeker != null; i++) Engine.Frame();
		Assert.InRange(Play.Hero.GetCurrentHealth(), 80, 95);
		// Every hit on the hero cost 5, so his health stays a multiple of 5.
		Assert.Equal(0, Play.Hero.GetCurrentHealth() % 5);

		boss.Hurt(25);
		Assert.Equal(200, boss.currentHealth);
		// The 25 goes to the shield, 40 down to 15.
		Assert.Equal(15, boss.currentShield);
		boss.Hurt(25);		// breaks the shield, and only the overflow goes to health
		// 25 against the 15 left on the shield puts 10 on health, 200 down to 190.
		Assert.Equal(190, boss.currentHealth);
		Assert.False(boss.shieldTex.gameObject.activeSelf);

		// Beside the jaws each swing costs 10 from its reach and 10 from the bite.
		Hero = new Vector3(10f, 0, 0);
		// Waits for the seekers to clear, so only the jaws cost health below.
		for (int i = 0; i < 600 && Play.All<ProjectileSeeker>().Length > 0; i++) Engine.Frame();
		Collider2D jaws = Play.Find<BoxCollider2D>("BossMelee");
		int hp = Play.Hero.GetCurrentHealth(), bites = 0;
		bool open = false;
		for (int i = 0; i < 420; i++)
		{
			Engine.Frame();
			// Counts each frame the jaws switch on. Each opening costs 20.
			if (jaws.enabled && !open) bites++;
			open = jaws.enabled;
		}
		Assert.Equal(hp - 20 * bites, Play.Hero.GetCurrentHealth());
		Assert.True(bites >= 2);
		Assert.False(jaws.enabled);
	}
}
