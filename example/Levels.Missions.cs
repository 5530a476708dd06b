// The example's mission levels, as their scenes would hold them: "1001" (a mission with every kind
// of zombie, breakables, necro stones and the level end, keys, teleport doors, a safe house and a
// one-way platform), "1002" (the BossTrex room and its BossDoor) and "1003" (survival), and the
// enemy prefabs they use. Missing art is a blank placeholder.
using UnityEngine;

public static partial class Levels
{
	// Ground top of the mission levels. The hero's origin is at his feet; an enemy's (a 2-unit-high
	// box) is at its centre, 1 above the ground.
	const float MissionGround = 0f;
	const float StandY = MissionGround + 1f;

	// ============================== levels ==============================

	// "1001": walk left for the breakables, the key, the safe house and teleport door A (which
	// leads next to the level end); walk right for the zombies, the one-way platform, the necro
	// stones, the level end and teleport door B (back to the left end).
	static void Mission1001()
	{
		Common("Mission 1", crystalGameplay: true);
		MissionFloor(-24f, 64f);

		// left: breakables, key, safe house, teleport door A
		PotsAt(-3f);
		SoulStoneAt<SoulStone>("SoulStone", -5f);
		SoulStoneAt<SoulStoneRegen>("SoulStoneRegen", -7f).uniqueName = "Mission1Stone";
		BarrelAt(-9f);
		WorldKeyAt(-11f);
		SafeHouseAt(-15f);
		TeleportDoorAt("TeleportDoorA", -19f, 56f);

		// right: one zombie of each kind, some armoured or shielded
		Zombie z = ZombieEnemy("Zombie", true, false);
		z.transform.position = new Vector3(10f, StandY, 0f);
		Zombie p = PolearmEnemy("PolearmZombie", false, true);
		p.transform.position = new Vector3(18f, StandY, 0f);
		ZombieBomb b = BombEnemy("ZombieBomb");
		b.transform.position = new Vector3(26f, StandY, 0f);
		GameObject d = DoctoreEnemy("Doctore");
		d.transform.position = new Vector3(34f, MissionGround, 0f);

		OneWayPlatformAt(42f, MissionGround + 2.1f);
		NecroStoneAt("NecroStone1", 46f);
		NecroStoneAt("NecroStone2", 49f);
		LevelEndAt(53f, "1002", 2);
		TeleportDoorAt("TeleportDoorB", 58f, -17f);

		Obj("ZombieCounter").AddComponent<ZombieCounter>();
	}

	// "1002": the boss stands in the way 12 units right of the hero, the door behind him.
	static void Boss1002()
	{
		Common("Boss");
		MissionFloor(-8f, 24f);

		BossDoor door = BossDoorAt(17f, "1003");
		BossTrexAt(12f, door);
	}

	// "1003": the survival base stands between the hero and the spawn points on the right.
	static void Survival()
	{
		GameManager gm = Common("Survival");
		MissionFloor(-10f, 24f);
		SurvivalView(gm);

		GameObject announce = Obj("WaveAnnouncement");
		HUDText announceText = announce.AddComponent<HUDText>();
		GameObject waveLabel = Obj("WaveNumber");
		UILabel waveText = waveLabel.AddComponent<UILabel>();
		waveLabel.SetActive(false);		// SurvivalManager shows it

		GameObject go = Obj("SurvivalManager");
		go.tag = "SurvivalManager";
		SurvivalManager sm = go.AddComponent<SurvivalManager>();
		sm.spawnPoints = new Transform[] {
			Obj("SpawnPoint1", null, 15f, StandY).transform,
			Obj("SpawnPoint2", null, 18f, StandY).transform,
		};
		WaveEnemyData zombies = new WaveEnemyData();
		zombies.enemy = Prefab(ZombieEnemy("Zombie", false, false).gameObject).GetComponent<Enemy>();
		zombies.minWaveToAppearOn = 1;
		zombies.increaseLvlEveryXWave = 1;
		WaveEnemyData polearms = new WaveEnemyData();
		polearms.enemy = Prefab(PolearmEnemy("PolearmZombie", false, false).gameObject).GetComponent<Enemy>();
		polearms.minWaveToAppearOn = 2;
		polearms.increaseLvlEveryXWave = 2;
		sm.enemyPool = new WaveEnemyData[] { zombies, polearms };
		sm.maxEnemyLevel = 3;
		sm.maxWaves = 2;
		sm.enemiesPerWave = 2;
		sm.increaseEnemyAmmountEveryXWave = 0;
		sm.increaseEnemiesBy = 0;
		sm.delayBetweenSpawns = 0.5f;
		sm.delayBetweenWaves = 2f;
		sm.waveAnnouncementText = announceText;
		sm.newWaveColor = Color.white;
		sm.waveEndedColor = Color.white;
		sm.victoryColor = Color.white;
		sm.waveNumberText = waveText;

		GameObject baseGo = Obj("SurvivalBase", null, 6f, MissionGround + 1.5f);
		baseGo.tag = "SurvivalBase";
		baseGo.layer = L("SurvivalBase");
		Box(baseGo, 1f, 3f, true);
		SetSprite(baseGo, "SurvivalBase");
		SurvivalBase sb = baseGo.AddComponent<SurvivalBase>();
		sb.health = 300;
		sb.visualPerDamagePercent = new EnemyEnviromentDamageStats[0];
	}

	// The survival view: a sky kept behind the game camera, hills that follow the hero at a
	// quarter of his pace, and a hero cam shown in a box at the top right of the screen.
	static void SurvivalView(GameManager gm)
	{
		GameObject sky = Obj("Sky");
		SetSprite(sky, "Sky");
		SetSortingLayer skyLayer = sky.AddComponent<SetSortingLayer>();
		skyLayer.sortingLayerName = "Background";
		skyLayer.sortingOrder = -2;
		Transform skyAnchor = Obj("SkyAnchor", gm.cameraGame.gameObject).transform;
		skyAnchor.localPosition = new Vector3(0f, 0f, 10f);
		sky.AddComponent<SetPositionToTarget>().target = skyAnchor;

		GameObject hills = Obj("Hills", null, 0f, 4f);
		SetSprite(hills, "Hills");
		SetSortingLayer hillsLayer = hills.AddComponent<SetSortingLayer>();
		hillsLayer.sortingLayerName = "Background";
		hillsLayer.sortingOrder = -1;
		BackgroundParallaxAlt parallax = hills.AddComponent<BackgroundParallaxAlt>();
		parallax.delay = 4f;
		parallax.followCam = true;

		GameObject heroCamGo = Obj("HeroCam");
		heroCamGo.transform.position = new Vector3(0f, 1f, -10f);
		Camera heroCam = heroCamGo.AddComponent<Camera>();
		heroCam.cullingMask = Mask(Layers.player);
		CameraFollowAlt follow = heroCamGo.AddComponent<CameraFollowAlt>();
		follow.distance = 10f;
		follow.height = 1f;
		UIViewport viewport = heroCamGo.AddComponent<UIViewport>();
		GameObject uiRoot = gm.cameraUI.transform.parent.gameObject;
		viewport.sourceCamera = gm.cameraUI;
		viewport.topLeft = Obj("HeroCamTopLeft", uiRoot, 240f, 220f).transform;
		viewport.bottomRight = Obj("HeroCamBottomRight", uiRoot, 380f, 120f).transform;
		viewport.fullSize = 5f;		// the game camera's size, so the hero is drawn at the same scale
	}

	// ============================== level pieces ==============================

	// Ground from x0 to x1 with its top at MissionGround, closed by a wall at each end.
	static void MissionFloor(float x0, float x1)
	{
		Solid("Floor", (x0 + x1) / 2f, MissionGround - 0.5f, x1 - x0, 1f);
		Solid("WallLeft", x0 - 0.5f, MissionGround + 5f, 1f, 10f);
		Solid("WallRight", x1 + 0.5f, MissionGround + 5f, 1f, 10f);
	}

	static SpriteRenderer SetSprite(GameObject go, string name)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Blank(name);
		return r;
	}

	static SpriteRenderer SpriteChild(string name, GameObject parent, float x = 0f, float y = 0f, float scaleX = 1f, float scaleY = 1f)
	{
		GameObject go = Obj(name, parent, x, y);
		go.transform.localScale = new Vector3(scaleX, scaleY, 1f);
		return SetSprite(go, name);
	}

	static Transform PointChild(string name, GameObject parent, float x, float y)
	{
		return Obj(name, parent, x, y).transform;
	}

	// Breakables sit on the Enemy layer (the enemies' TriggerDetector skips them by their tag) and
	// are triggers, so the hero and the zombies walk through them.
	static GameObject Breakable(string name, float x, float y, float w, float h)
	{
		GameObject go = Obj(name, null, x, y);
		go.tag = "EnemyEnvironment";
		go.layer = L("Enemy");
		Box(go, w, h, true);
		SetSprite(go, name);
		return go;
	}

	static EnemyEnviromentDamageStats[] DamageLooks(string name)
	{
		EnemyEnviromentDamageStats broken = new EnemyEnviromentDamageStats();
		broken.visualSprite = Blank(name + "Broken");
		broken.healthPercent = 0;
		EnemyEnviromentDamageStats cracked = new EnemyEnviromentDamageStats();
		cracked.visualSprite = Blank(name + "Cracked");
		cracked.healthPercent = 50;
		EnemyEnviromentDamageStats whole = new EnemyEnviromentDamageStats();
		whole.visualSprite = Blank(name);
		whole.healthPercent = 100;
		return new EnemyEnviromentDamageStats[] { whole, broken, cracked };
	}

	static Pots PotsAt(float x)
	{
		GameObject go = Breakable("Pots", x, MissionGround + 0.5f, 1f, 1f);
		Pots pots = go.AddComponent<Pots>();
		pots.health = 2;
		pots.souls = 5;
		pots.visualPerDamagePercent = DamageLooks("Pots");
		pots.deathParticle = Particle("PotsDeath", go);
		pots.damageParticle = Particle("PotsDamage", go);
		pots.soulSpawner = Spawner(go);
		return pots;
	}

	// A soul stone gives souls on every hit; the regenerating one saves its health under its name.
	static T SoulStoneAt<T>(string name, float x) where T : SoulStone
	{
		GameObject go = Breakable(name, x, MissionGround + 1f, 1f, 2f);
		T stone = go.AddComponent<T>();
		stone.health = 3;
		stone.souls = 2;
		stone.visualPerDamagePercent = DamageLooks(name);
		stone.deathParticle = Particle(name + "Death", go);
		stone.soulSpawner = Spawner(go);
		return stone;
	}

	// A plain EnemyEnvironment: breaks on its first hit (it never runs Init).
	static EnemyEnvironment BarrelAt(float x)
	{
		GameObject go = Breakable("Barrel", x, MissionGround + 0.75f, 1f, 1.5f);
		EnemyEnvironment barrel = go.AddComponent<EnemyEnvironment>();
		barrel.health = 50;
		barrel.visualPerDamagePercent = DamageLooks("Barrel");
		barrel.deathParticle = Particle("BarrelDeath", go);
		return barrel;
	}

	static NecroStone NecroStoneAt(string name, float x)
	{
		GameObject go = Breakable(name, x, MissionGround + 1f, 1f, 2f);
		NecroStone stone = go.AddComponent<NecroStone>();
		stone.health = 1;
		stone.visualPerDamagePercent = DamageLooks("NecroStone");
		stone.deathParticle = Particle(name + "Death", go);
		return stone;
	}

	static WorldKey WorldKeyAt(float x)
	{
		GameObject go = Obj("WorldKey", null, x, MissionGround + 1f);
		Box(go, 1f, 1f, true);
		SetSprite(go, "WorldKey");
		WorldKey key = go.AddComponent<WorldKey>();
		key.world = WORLD.boston;
		return key;
	}

	static SafeHouse SafeHouseAt(float x)
	{
		GameObject go = Obj("SafeHouse", null, x, MissionGround + 1.5f);
		Box(go, 4f, 3f, true);
		SetSprite(go, "SafeHouse");
		return go.AddComponent<SafeHouse>();
	}

	// Melee inside the door moves the hero to the point, which lies outside the other door.
	static TeleportDoor TeleportDoorAt(string name, float x, float toX)
	{
		GameObject go = Obj(name, null, x, MissionGround + 1.25f);
		Box(go, 1.5f, 2.5f, true);
		SetSprite(go, name);
		TeleportDoor door = go.AddComponent<TeleportDoor>();
		door.teleportPoint = Obj(name + "Point", null, toX, MissionGround + 0.1f).transform;
		return door;
	}

	// A thin Collidable platform the hero can walk under and, below it, the trigger zone that
	// lets him jump up through it.
	static OneWayPlatform OneWayPlatformAt(float x, float top)
	{
		GameObject platform = Solid("Platform", x, top - 0.05f, 4f, 0.1f);
		float zoneH = top - 0.1f - MissionGround;		// up to the platform's underside
		GameObject zone = Obj("OneWayZone", null, x, MissionGround + zoneH / 2f);
		Box(zone, 4f, zoneH, true);
		OneWayPlatform oneWay = zone.AddComponent<OneWayPlatform>();
		oneWay.platform = platform.GetComponent<BoxCollider2D>();
		return oneWay;
	}

	static NextLevelTrigger LevelEndAt(float x, string destination, int crystalsToBreak)
	{
		GameObject go = Obj("NextLevelTrigger", null, x, MissionGround + 1.5f);
		Box(go, 2f, 3f, true);
		SetSprite(go, "NextLevelTrigger");
		NextLevelTrigger end = go.AddComponent<NextLevelTrigger>();
		end.world = WORLD.boston;
		end.destinationMissionNumber = destination;
		end.crystalsToBreak = crystalsToBreak;
		end.crystals = new SpriteRenderer[] {
			SpriteChild("Crystal1", go, -0.5f, 1.8f),
			SpriteChild("Crystal2", go, 0f, 1.8f),
			SpriteChild("Crystal3", go, 0.5f, 1.8f),
		};
		Portals(go, out end.crystalBroken, out end.portalInActive, out end.portalActive);
		end.useGuiTarget = PointChild("UseGuiTarget", go, 0f, 2.5f);
		return end;
	}

	// ============================== enemies ==============================

	static Zombie ZombieEnemy(string name, bool armor, bool shield)
	{
		return EnemyBody<Zombie>(name, null, armor, shield, out _);
	}

	// A zombie with a pole arm: its trigger hurts the hero while he stands in front of it.
	static Zombie PolearmEnemy(string name, bool armor, bool shield)
	{
		Zombie z = EnemyBody<Zombie>(name, null, armor, shield, out _);
		GameObject pole = Obj("Polearm", z.gameObject, 1.6f, 0.2f);
		Box(pole, 2f, 0.3f, true);
		SetSprite(pole, "Polearm");
		PoleArm poleArm = pole.AddComponent<PoleArm>();
		poleArm.enemy = z;
		poleArm.meleeDamagePercent = 20;
		poleArm.delay = 1f;
		return z;
	}

	static ZombieBomb BombEnemy(string name)
	{
		ZombieBomb b = EnemyBody<ZombieBomb>(name, null, false, false, out _);
		b.bombLayerMask = Mask("Player", "Enemy");
		CameraShakeSettings shake = new CameraShakeSettings();
		shake.cameraShakeIntensity = 0.3f;
		shake.cameraShakeDecay = 1f;
		b.cameraShakeSettings = shake;
		b.bombRadius = 2.5f;
		b.bombAttackDelay = 1.5f;
		b.bombDamage = 30;
		b.bombDamageIncreasePerLevel = 5;
		return b;
	}

	// Doctore under his group object (DestroyOnDemand), with teleport points on either side of him
	// and at his start. Returns the group; its position is the ground point under Doctore.
	static GameObject DoctoreEnemy(string name)
	{
		GameObject group = Obj(name + "Group");
		group.AddComponent<DestroyOnDemand>();
		BoxCollider2D trigger;
		Doctore d = EnemyBody<Doctore>(name, group, false, true, out trigger);
		d.transform.localPosition = new Vector3(0f, 1f, 0f);
		// He never walks, and his collider is off while he teleports: a kinematic body keeps him
		// from falling through the ground meanwhile.
		d.GetComponent<Rigidbody2D>().isKinematic = true;
		d.teleportPoints = new Transform[] {
			PointChild("TeleportPoint1", group, -5f, 0f),
			PointChild("TeleportPoint2", group, 5f, 0f),
			PointChild("TeleportPoint3", group, 0f, 0f),
		};
		d.tpHeightOffset = 1f;
		d.trigger = trigger;
		d.head = d.heads[0];
		d.attackParticle = Particle("AttackParticle", d.gameObject);
		d.teleportEnterParticle = ParticleFx("TeleportParticle");
		d.teleportExitParticle = d.teleportEnterParticle;
		d.rangedAttackEnabled = true;
		d.rangedAttackDelay = 3f;
		d.rangedRoot = Obj("RangedRoot", d.gameObject, 0.5f, 0.3f);
		d.weapon = DoctoreWeaponPrefab();
		d.secsBeforeTeleport = 4f;
		d.maxHitsBeforeTeleport = 2;
		return group;
	}

	static GameObject DoctoreWeaponPrefab()
	{
		GameObject go = Obj("DoctoreWeapon");
		DoctoreWeapon w = go.AddComponent<DoctoreWeapon>();
		w.weaponType = WEAPONTYPE.oneHanded;
		w.weaponName = "DoctoreWeapon";
		w.weaponLevel = 0;
		WeaponData stats = new WeaponData();
		stats.firingRate = 1f;
		stats.baseDamagePerLevel = 8;
		w.weaponStatsPerLevel = new WeaponData[] { stats };
		CameraShakeSettings shake = new CameraShakeSettings();
		w.cameraShakeSettings = new CameraShakeSettings[] { shake };
		w.enableCameraShake = false;

		GameObject skinGo = Obj("Skin", go);
		SetSprite(skinGo, "DoctoreWeapon");
		WeaponSkin skin = skinGo.AddComponent<WeaponSkin>();
		skin.parent = w;
		skin.spawnPoint = skinGo.transform;
		skin.muzzleFlashL = new ParticleSystem[0];
		skin.muzzleFlashR = new ParticleSystem[0];
		WeaponMkData mk = new WeaponMkData();
		mk.mkWeaponSkin = skin;
		mk.mkWeaponSprite = Blank("DoctoreWeapon");
		mk.soundGroup = "DoctoreWeapon";
		mk.magazineSize = 100;
		w.mkStatsPerLevel = new WeaponMkData[] { mk };

		w.Attack1 = new Transform[] { AttackPoint("Attack1", go, 0.5f, -0.3f, 0f) };
		w.Attack2 = new Transform[] { AttackPoint("Attack2", go, 0.5f, 0f, 0f) };
		w.Attack3 = new Transform[] {
			AttackPoint("Attack3a", go, 0.5f, 0f, -10f),
			AttackPoint("Attack3b", go, 0.5f, 0f, 0f),
			AttackPoint("Attack3c", go, 0.5f, 0f, 10f),
		};
		w.projectile = DoctoreProjectilePrefab();
		w.bulletSpeed = 300f;
		return Prefab(go);
	}

	static Transform AttackPoint(string name, GameObject parent, float x, float y, float angle)
	{
		Transform t = PointChild(name, parent, x, y);
		t.localRotation = Quaternion.Euler(0f, 0f, angle);
		return t;
	}

	// Bullets that target the hero and hit by their own trigger collider.
	static GameObject EnemyProjectile<T>(string name) where T : Projectile
	{
		GameObject go = Obj(name);
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		Box(go, 0.3f, 0.3f, true);
		SetSprite(go, name);
		T p = go.AddComponent<T>();
		p.bulletTarget = Projectile.BULLETTARGET.player;
		p.BulletColDetection = BULLETCOLDETECTIONTYPE.OnTriggerEnter;
		p.collisionLayers = Mask("Player", "Collidable");
		p.destroyDistance = 20f;
		p.bloodParticle = ParticleFx(name + "Blood");
		p.wallHitParticle = ParticleFx(name + "WallHit");
		return go;
	}

	static GameObject DoctoreProjectilePrefab()
	{
		GameObject go = EnemyProjectile<ProjectileDoctore>("ProjectileDoctore");
		go.GetComponent<ProjectileDoctore>().destroyParticle = ParticleFx("DoctoreBulletHit");
		return Prefab(go);
	}

	static ProjectileSeeker SeekerPrefab()
	{
		GameObject go = EnemyProjectile<ProjectileSeeker>("ProjectileSeeker");
		ProjectileSeeker p = go.GetComponent<ProjectileSeeker>();
		p.destroyParticle = ParticleFx("SeekerExplosion");
		p.flySpeed = 3f;
		p.rotationSpeed = 3f;
		p.destroyDistance = 15f;
		return Prefab(go).GetComponent<ProjectileSeeker>();
	}

	static HUDText DamageTextPrefab()
	{
		GameObject go = Obj("DamageText");
		go.AddComponent<UIFollowTarget>();
		go.AddComponent<HUDText>();
		return Prefab(go).GetComponent<HUDText>();
	}

	// The enemies' controller: Idle, Locomotion (walking sets Speed 0.2 or 0.5), three melee
	// attacks (Melee trigger, MeleeRandom 0-2) whose events switch the melee collider, Hit,
	// Stunned, Ranged and Death.
	static AnimatorController EnemyController()
	{
		AnimatorController c = new AnimatorController("Zombie")
			.Layer("Base Layer")
			.State("Idle", 1f)
			.State("Locomotion", 1f)
			.State("MeleeAttack1", 0.6f, "Melee")
			.State("MeleeAttack2", 0.6f, "Melee")
			.State("MeleeAttack3", 0.8f, "Melee")
			.State("Hit", 0.3f)
			.State("Stunned", 1f)
			.State("Ranged", 0.5f)
			.State("Death", 1f)
			.Transition("*", "Death", "Death");
		string[] free = { "Idle", "Locomotion", "Hit" };
		foreach (string from in free)
			c.Transition(from, "Stunned", "Stunned");
		c.Transition("Stunned", "Idle", "!Stunned");
		foreach (string from in new[] { "Idle", "Locomotion" })
		{
			c.Transition(from, "Hit", "Hit");
			for (int i = 0; i < 3; i++)
				c.Transition(from, "MeleeAttack" + (i + 1), "Melee", "MeleeRandom==" + i);
			c.Transition(from, "Ranged", "Ranged");
		}
		c.Transition("Hit", "Idle", "exit");
		c.Transition("Idle", "Locomotion", "Speed>0.1");
		c.Transition("Locomotion", "Idle", "Speed<0.1");
		for (int i = 1; i <= 3; i++)
		{
			string attack = "MeleeAttack" + i;
			c.Event(attack, 0.2f, "MeleeColliderControl", "enable");
			c.Event(attack, 0.45f, "MeleeColliderControl", "disable");
			c.Transition(attack, "Locomotion", "exit");
		}
		c.Transition("Ranged", "Idle", "exit");
		return c;
	}

	// The shield's own animator: it flashes on its Hit trigger.
	static AnimatorController ShieldController()
	{
		return new AnimatorController("Shield")
			.Layer("Base Layer")
			.State("Idle", 1f)
			.State("Hit", 0.2f)
			.Transition("Idle", "Hit", "Hit")
			.Transition("Hit", "Idle", "exit");
	}

	// The body every enemy kind shares: tag, layer, rigidbody, box, animator, sprite, the ray
	// points, hands, heads, armor and shield, health bar, damage text, particles and spawners.
	static T EnemyBody<T>(string name, GameObject parent, bool armor, bool shield, out BoxCollider2D trigger) where T : Enemy
	{
		GameObject go = Obj(name, parent, 0f, 0f);
		go.tag = "Enemy";
		go.layer = L("Enemy");
		SetSprite(go, name);
		go.AddComponent<Rigidbody2D>();
		Box(go, 1f, 2f);
		Animator anim = go.AddComponent<Animator>();
		anim.runtimeAnimatorController = EnemyController();
		go.AddComponent<DamageEffect.DamageEffectScript>();

		T e = go.AddComponent<T>();
		e.enemyName = name;
		e.level = 1;
		e.hasArmor = armor;
		e.hasShield = shield;
		EnemyData stats = new EnemyData();
		stats.health = 60;
		stats.armor = 30;
		stats.shield = 30;
		stats.meleeDamage = 10;
		stats.rangedDamage = 8;
		stats.soulsDropped = 12;
		e.statsPerLevel = stats;
		EnemyData increase = new EnemyData();
		increase.health = 10;
		increase.armor = 5;
		increase.shield = 5;
		increase.meleeDamage = 2;
		increase.rangedDamage = 2;
		increase.soulsDropped = 2;
		e.statIncreasePerLevel = increase;
		e.startingDirection = DIRECTION.left;
		e.defaultDirection = DIRECTION.right;
		e.hSpeedG = 2f;
		e.aggroHSpeedG = 4f;
		e.slowHSpeedG = 1f;
		e.meleeAttackDelay = 1f;
		e.TriggerLayers = Mask("Enemy", "EnemyStunned", "Collidable", "Player");

		// the rays start just outside the body, in front of it (local x flips with the facing)
		e.feetRayStart = PointChild("FeetRayStart", go, 0.6f, -0.8f);
		e.feetRayEnd = PointChild("FeetRayEnd", go, 0.9f, -1.2f);
		e.FeetRayTriggerEnd = PointChild("FeetRayTriggerEnd", go, 1.5f, -0.8f);
		e.lineOfSightRayStart = PointChild("LineOfSightRayStart", go, 0.6f, 0.3f);
		e.lineOfSightRayEnd = PointChild("LineOfSightRayEnd", go, 7f, 0.3f);
		e.damageTextRoot = PointChild("DamageTextRoot", go, 0f, 1.8f);

		// the hero's OnTriggerStay2D reads this child's parent
		GameObject triggerGo = Obj("EnemyTrigger", go);
		triggerGo.tag = "EnemyTrigger";
		trigger = Box(triggerGo, 2f, 2f, true);

		GameObject melee = Obj("EnemyMelee", go, 1.2f, 0f);
		BoxCollider2D meleeBox = Box(melee, 1.4f, 1.6f, true);
		meleeBox.enabled = false;
		melee.AddComponent<EnemyMelee>().parent = e;
		e.meleeCollider = meleeBox;

		e.heads = new GameObject[] { SpriteChild("Head", go, 0f, 0.8f).gameObject };
		e.meleeHands = new SpriteRenderer[] { SpriteChild("MeleeHandL", go, -0.3f, 0f), SpriteChild("MeleeHandR", go, 0.3f, 0f) };
		e.rangedHands = new SpriteRenderer[] { SpriteChild("RangedHandL", go, -0.3f, 0.2f), SpriteChild("RangedHandR", go, 0.3f, 0.2f) };
		e.armorBodyTex = SpriteChild("ArmorBody", go, 0f, 0f);
		e.armorHeadTex = SpriteChild("ArmorHead", go, 0f, 0.8f);
		e.shieldTex = SpriteChild("Shield", go, 0.6f, 0f);
		e.shieldAnim = e.shieldTex.gameObject.AddComponent<Animator>();
		e.shieldAnim.runtimeAnimatorController = ShieldController();

		GameObject barGo = Obj("HealthBar", go, 0f, 1.4f);
		HealthBar bar = barGo.AddComponent<HealthBar>();
		bar.target = go;
		bar.armor = SpriteChild("ArmorBar", barGo, 0f, 0.1f, 1f, 0.1f);
		bar.health = SpriteChild("HealthBarFill", barGo, 0f, 0f, 1f, 0.1f);
		bar.shield = SpriteChild("ShieldBar", barGo, 0f, 0.2f, 1f, 0.1f);
		e.healthBarComponent = bar;
		e.damageText = DamageTextPrefab();

		e.deathParticle = Particle("DeathParticle", go);
		e.deathParticle.gameObject.AddComponent<DestroyOnDemand>();
		e.bloodL = Particle("BloodL", go);
		e.bloodR = Particle("BloodR", go);
		e.shieldDeathParticle = Particle("ShieldDeathParticle", go);
		e.armorDeathParticle = Particle("ArmorDeathParticle", go);
		e.stunParticle = Obj("StunParticle", go, 0f, 1.2f);
		e.stunParticle.AddComponent<ParticleSystem>();
		e.stunParticle.SetActive(false);
		e.soulSpawner = Spawner(go);
		e.healthSpawner = Spawner(go, true);
		return e;
	}

	// ============================== boss ==============================

	// The boss's controller: asleep until WakeUp, then Idle; Ranged fires Shoot three times by
	// events and goes back on EndShooting; Melee; Stunned (Stun), which a hit ends through
	// StunnedHit; Hit; Death. Melee switches the jaws' collider on for its bite.
	static AnimatorController BossController()
	{
		return new AnimatorController("BossTrex")
			.Layer("Base Layer")
			.State("Sleeping", 1f)
			.State("WakeUp", 2f)
			.State("Idle", 1f)
			.State("Ranged", 2.2f)
			.State("Melee", 1f)
			.State("Stunned", 3f)
			.State("StunnedHit", 0.5f)
			.State("Hit", 0.2f)
			.State("Death", 3f)
			.Transition("*", "Death", "Death")
			.Transition("Sleeping", "WakeUp", "WakeUp")
			.Transition("WakeUp", "Idle", "exit")
			.Transition("Idle", "Stunned", "Stun")
			.Transition("Ranged", "Stunned", "Stun")
			.Transition("Melee", "Stunned", "Stun")
			.Transition("Hit", "Stunned", "Stun")
			.Transition("Idle", "Hit", "Hit")
			.Transition("Hit", "Idle", "exit")
			.Transition("Idle", "Ranged", "Ranged")
			.Transition("Idle", "Melee", "Melee")
			.Transition("Ranged", "Melee", "Melee")
			.Transition("Ranged", "Idle", "EndShooting")
			.Transition("Melee", "Idle", "exit")
			.Transition("Stunned", "StunnedHit", "StunnedHit")
			.Transition("StunnedHit", "Idle", "exit")
			.Transition("Stunned", "Idle", "exit")
			.Event("Ranged", 0.5f, "Shoot", null)
			.Event("Ranged", 1.1f, "Shoot", null)
			.Event("Ranged", 1.7f, "Shoot", null)
			.Property("Melee", 0.4f, "BossMelee", typeof(Collider2D), true)		// the swing's bite
			.Property("Melee", 0.7f, "BossMelee", typeof(Collider2D), false);
	}

	// BossTrex faces left: his body blocks the way to the door until he dies; the hero is in his
	// melee reach 4 units in front of him.
	static BossTrex BossTrexAt(float x, BossDoor door)
	{
		GameObject go = Obj("BossTrex", null, x, MissionGround + 2.5f);
		go.tag = "Boss";
		go.layer = L("Enemy");
		SetSprite(go, "BossTrex");
		Box(go, 3f, 5f);
		Animator anim = go.AddComponent<Animator>();
		anim.runtimeAnimatorController = BossController();
		go.AddComponent<DamageEffect.DamageEffectScript>();

		BossTrex boss = go.AddComponent<BossTrex>();
		boss.enemyName = "T-Rex";
		BossData stats = new BossData();
		stats.meleeDamage = 10;
		stats.rangedDamage = 5;
		stats.shield = 40;
		stats.health = 200;
		stats.armor = 0;
		stats.soulsDropped = 50;
		boss.statsPerLevel = stats;
		BossData increase = new BossData();
		increase.meleeDamage = 3;
		increase.rangedDamage = 2;
		increase.shield = 5;
		increase.health = 30;
		increase.soulsDropped = 10;
		boss.statIncreasePerLevel = increase;
		boss.attackDelay = 2f;
		boss.numberOfRangedShots = 3;
		boss.meleeAttackEffectsDelay = 0.4f;
		boss.shieldRechargeTime = 5f;

		float ground = -2.5f;		// local y of the ground under the boss
		boss.meleeRange = PointChild("MeleeRange", go, -4f, ground + 1f);
		boss.meleePoint1 = PointChild("MeleePoint1", go, -4.5f, ground);
		boss.meleePoint2 = PointChild("MeleePoint2", go, -1.4f, ground + 3f);
		boss.meleeLayerMask = Mask("Player");
		boss.bullet = SeekerPrefab();
		boss.bulletSpawnPoint = PointChild("BulletSpawnPoint", go, -2f, 1.5f);

		boss.shieldTex = SpriteChild("Shield", go, -1.6f, 0f);
		boss.shieldAnim = boss.shieldTex.gameObject.AddComponent<Animator>();
		boss.shieldAnim.runtimeAnimatorController = ShieldController();
		boss.shieldTex.gameObject.SetActive(false);		// shown once he is awake
		boss.shieldInvincible = SpriteChild("ShieldInvincible", go, -1.6f, 0f);

		boss.shieldDeathParticle = Particle("ShieldDeathParticle", go);
		boss.meleeAttackParticle = Particle("MeleeAttackParticle", go);
		boss.rangedChannelingParticle = Particle("RangedChannelingParticle", go);
		boss.rangedShootParticle = Particle("RangedShootParticle", go);
		boss.bossDeathParticle = Particle("BossDeathParticle", go);
		boss.soulSpawner = Spawner(go);
		boss.bossDoor = door;

		// the jaws: the Melee state switches them on for its bite, which hurts the hero once
		GameObject jaws = Obj("BossMelee", go, -2f, ground + 1f);
		Box(jaws, 1f, 2f, true).enabled = false;
		jaws.AddComponent<BossMelee>().parent = boss;
		return boss;
	}

	static BossDoor BossDoorAt(float x, string destination)
	{
		GameObject go = Obj("BossDoor", null, x, MissionGround + 1.5f);
		Box(go, 2f, 3f, true);
		SetSprite(go, "BossDoor");
		BossDoor door = go.AddComponent<BossDoor>();
		door.destinationMissionNumber = destination;
		door.crystal = SpriteChild("Crystal", go, 0f, 1.8f);
		Portals(go, out door.crystalBroken, out door.portalInActive, out door.portalActive);
		door.useGuiTarget = PointChild("UseGuiTarget", go, 0f, 2.5f);
		door.isLastBoss = false;
		return door;
	}
}
