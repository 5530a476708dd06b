// The level builder: makes each level the game loads by name, as its scene would, from the game's
// own classes with the inspector values their fields need. Missing art is a blank placeholder.
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// The level names in load order; Build's switch has one case for each of these six, so a level
	/// added here also needs its own case there.
	/// </summary>
	public static readonly string[] Names = { "Boot", "Tutorial", "MainMenu", "1001", "1002", "1003" };

	public static void Build(string name)
	{
		// Each case runs one builder, which creates that level's objects in the current scene. A
		// name with no case falls through and creates nothing, with no error.
		switch (name)
		{
			case "Boot": Boot(); break;
			case "Tutorial": Tutorial(); break;
			case "MainMenu": MainMenu(); break;
			case "1001": Mission1001(); break;
			case "1002": Boss1002(); break;
			case "1003": Survival(); break;
		}
	}

	// Screen points (800 x 480) of the touch joystick buttons; the UI camera maps one pixel to one unit.
	public static readonly (TOUCHJOYSTICK button, string use, int x, int y)[] TouchButtons =
	{
		(TOUCHJOYSTICK.left, "left", 60, 60), (TOUCHJOYSTICK.right, "right", 160, 60),
		(TOUCHJOYSTICK.button3, "jump", 640, 60), (TOUCHJOYSTICK.button1, "melee", 740, 60),
		(TOUCHJOYSTICK.button4, "onehanded", 640, 160), (TOUCHJOYSTICK.button2, "twohanded", 740, 160),
	};

	// ---------------------------------------------------------------- shared helpers

	static int L(string layer) { return LayerMask.NameToLayer(layer); }

	/// <summary>
	/// Sets one bit per layer index from L. For example, if Player were layer 8 and Enemy layer 9,
	/// Mask("Player", "Enemy") gives 256 | 512 = 768. A repeated name adds nothing, since OR is
	/// idempotent. No names at all gives 0, which matches no layer.
	/// </summary>
	static int Mask(params string[] layers)
	{
		int mask = 0;
		foreach (string layer in layers) mask |= 1 << L(layer);
		return mask;
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position with worldPositionStays false, so the x and y
		// below are taken relative to the parent. Without a parent they are world coordinates; z
		// is always 0.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
	{
		// Creates a child and one component in a single call and returns the component, so the
		// caller can set its fields on the same line.
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
	{
		// The box is centred on the object's origin, because the offset is left alone. Callers
		// that need it elsewhere, such as the hero's feet-based body, set the offset afterwards.
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Solid(string name, float x, float y, float w, float h)
	{
		// x and y give the box's centre, not its corner. For example, Solid("HubGround", 12,
		// -0.5f, 50, 1) spans x -13 to 37, with its top at y 0.
		GameObject go = Obj(name, null, x, y);
		go.layer = L(Layers.collidable);
		Box(go, w, h);
		return go;
	}

	/// <summary>
	/// A textureless sprite that carries only a name. Every call makes a new object, even when the
	/// name repeats.
	/// </summary>
	static Sprite Blank(string name) { return new Sprite { name = name }; }

	static Sprite[] Blanks(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Numbering starts at 1: Blanks("TotemTier", 3) gives TotemTier1, TotemTier2 and
		// TotemTier3.
		for (int i = 0; i < count; i++) sprites[i] = Blank(name + (i + 1));
		return sprites;
	}

	static ParticleSystem Particle(string name, GameObject parent, bool playOnAwake = false)
	{
		ParticleSystem particle = Obj(name, parent).AddComponent<ParticleSystem>();
		// By default the effect waits for a Play call. Passing true suits effects that should run
		// as soon as their object is active.
		particle.playOnAwake = playOnAwake;
		return particle;
	}

	static GameObject ParticlePrefab(string name)
	{
		// A standalone effect that plays as soon as an instance appears, runs for 0.5 s and
		// carries AutoDestructParticleSystem. It is turned into a prefab before it is returned.
		GameObject go = Obj(name);
		ParticleSystem particle = go.AddComponent<ParticleSystem>();
		particle.playOnAwake = true;
		particle.duration = 0.5f;
		go.AddComponent<AutoDestructParticleSystem>();
		return Prefab(go);
	}

	/// <summary>
	/// The same prefab, returned as its ParticleSystem for fields typed that way rather than as
	/// GameObject.
	/// </summary>
	static ParticleSystem ParticleFx(string name) { return ParticlePrefab(name).GetComponent<ParticleSystem>(); }

	static SoulSpawner Spawner(GameObject parent, bool health = false)
	{
		// Each spawner gets its own freshly built soul prefab; health true picks the
		// HealthSoulCollision variant.
		SoulSpawner spawner = Add<SoulSpawner>("SoulSpawner", parent);
		spawner.souls = new[] { SoulPrefab(health) };
		return spawner;
	}

	static CurrencySoul SoulPrefab(bool health)
	{
		// The soul has two colliders. The root holds a 3 x 3 trigger, and a child holds a small
		// solid 0.3 box that carries the collision component. The soul and that component point at
		// each other, through collision.parent and soul.childCollision.
		GameObject go = Obj(health ? "HealthSoul" : "Soul");
		CurrencySoul soul = go.AddComponent<CurrencySoul>();
		soul.flySpeed = 10f;
		go.AddComponent<Rigidbody2D>();
		Box(go, 3f, 3f, true);                          // the hero in here draws the soul to him
		GameObject child = Obj("SoulCollision", go);
		Box(child, 0.3f, 0.3f);
		SoulCollision collision = health ? child.AddComponent<HealthSoulCollision>() : child.AddComponent<SoulCollision>();
		collision.parent = soul;
		collision.deathParticle = ParticlePrefab("SoulDeath");
		soul.childCollision = collision;
		return Prefab(go).GetComponent<CurrencySoul>();
	}

	/// <summary>
	/// Every prefab goes through Engine.MakePrefab. Callers keep the returned object rather than
	/// the one they built, which is why they call GetComponent on the result.
	/// </summary>
	static GameObject Prefab(GameObject go) { return Engine.MakePrefab(go); }

	// ---------------------------------------------------------------- levels

	static void Boot()
	{
		Obj("BootUP").AddComponent<BootUP>();
	}

	static void Tutorial()
	{
		Tutorial tutorial = Obj("Tutorial").AddComponent<Tutorial>();
		// The device is fixed to pc. Both graphics objects are still created as children of the
		// tutorial object.
		tutorial.device = DEVICE.pc;
		tutorial.pcGraphics = Obj("PcGraphics", tutorial.gameObject);
		tutorial.MobileGraphics = Obj("MobileGraphics", tutorial.gameObject);
		Obj("TutorialDone").AddComponent<TutorialDone>();
	}

	// The hub, laid out in a line: hero at 0, shop at 5, totem at 10, doors to 1001/1002/1003 at
	// 15/20/25, the world door at 30.
	static void MainMenu()
	{
		GameManager gm = Common("Hub");
		// This reads gameHud and shop from the HudManager, which Common's call to Hud has already
		// filled in. Common must therefore run first.
		HudManager hud = gm.GetComponent<HudManager>();
		GameObject gameHud = hud.gameHud;
		GameObject uiRoot = gameHud.transform.parent.gameObject;
		// The hub floor spans x -13 to 37 with its top at 0. The left wall covers x -6.5 to -5.5
		// and rises from y 0 to 6.
		Solid("HubGround", 12, -0.5f, 50, 1);
		Solid("WallLeft", -6, 3, 1, 6);

		// Menu panels: the pause button shows the pause menu, whose buttons resume or run the
		// developer commands.
		GameObject pauseMenu = Obj("PauseMenu", uiRoot);
		Add<UILabel>("PauseTitle", pauseMenu).text = "Pause Menu";
		// The pause button sits at pixel offset (360, 200) on the game HUD. The window lists are
		// set to empty arrays rather than left unset; the cheats button gets two empty lists, so
		// it shows and hides nothing.
		MenuCommands pause = Add<MenuCommands>("PauseButton", gameHud, 360, 200);
		pause.showWindow = new[] { pauseMenu };
		pause.hideWindow = new GameObject[0];
		MenuCommands resume = Add<MenuCommands>("ResumeButton", pauseMenu, 0, 40);
		resume.showWindow = new GameObject[0];
		resume.hideWindow = new[] { pauseMenu };
		MenuCommands cheats = Add<MenuCommands>("CheatsButton", pauseMenu, 0, -40);
		cheats.showWindow = new GameObject[0];
		cheats.hideWindow = new GameObject[0];
		// Resume is the first selection when the menu starts. The menu is turned off only after
		// all of its children and components are in place.
		pauseMenu.AddComponent<SelectedObjectOnStart>().selectedObject = resume.gameObject;
		pauseMenu.SetActive(false);

		// The shop window (inactive until opened): a scroll view with a grid that lists the rows.
		UIScrollView scroll = Add<UIScrollView>("ScrollView", hud.shop);
		GameObject list = Obj("ShopList", scroll.gameObject);
		ShopPopulateWeapons populate = list.AddComponent<ShopPopulateWeapons>();
		populate.grid = list.AddComponent<UIGrid>();
		// The grid lays the populated rows out 60 units apart.
		populate.grid.cellHeight = 60f;
		populate.playerTemplate = PlayerRowPrefab();
		populate.weaponTemplate = WeaponRowPrefab();

		// The shop trigger covers x 4 to 6 and y 0 to 2. Its four statues stand above it at x 3.5,
		// 4.5, 5.5 and 6.5, at height 3.
		ShopCollider shop = Obj("Shop", null, 5, 1).AddComponent<ShopCollider>();
		Box(shop.gameObject, 2, 2, true);
		shop.highLight = Obj("HighLight", shop.gameObject);
		shop.useGuiTarget = Obj("UseTarget", shop.gameObject, 0, 2).transform;
		gm.meleeShopStatue = Statue("MeleeStatue", PLAYERSTAT.melee, 3.5f);
		gm.oneHandedShopStatue = Statue("PistolStatue", PLAYERSTAT.pistol, 4.5f);
		gm.twoHandedShopStatue = Statue("RifleStatue", PLAYERSTAT.rifle, 5.5f);
		gm.healthShopStatue = Statue("HealthStatue", PLAYERSTAT.health, 6.5f);

		Totem totem = Obj("Totem", null, 10, 1).AddComponent<Totem>();
		Box(totem.gameObject, 2, 2, true);
		totem.stat = PLAYERSTAT.health;
		// Five upgrade levels, each price double the previous one: 10, 20, 40, 80 and 160.
		totem.pricePerLevel = new[] { 10, 20, 40, 80, 160 };
		Pedestal(totem.gameObject, out totem.branches, out totem.upgradeTierSpritebase, out totem.upgradeTierSprites);
		totem.highLight = Obj("HighLight", totem.gameObject);
		totem.useGuiTarget = Obj("UseTarget", totem.gameObject, 0, 2).transform;

		// Mission numbers are passed here as ints, while the mission levels' own doors carry their
		// destinations as strings.
		Door(1001, 15);
		Door(1002, 20);
		Door(1003, 25);

		WorldChangeDoor worldDoor = Obj("WorldChangeDoor", null, 30, 1).AddComponent<WorldChangeDoor>();
		worldDoor.world = WORLD.boston;
		GameObject block = Obj("DoorBlock", worldDoor.gameObject, 0, 1);
		block.layer = L(Layers.collidable);
		// The block is a solid 1 x 4 box on the collidable layer, centred 1 above the door at y 1.
		// It spans world y -1 to 3 and stops the hero at x 30; a second wall closes the hub at x
		// 34.
		worldDoor.doorCollider = Box(block, 1, 4);
		worldDoor.locks = new[] { Obj("Lock1", worldDoor.gameObject, 0, 1) };		// one lock per world key: 1001 holds the only one
		Solid("WallRight", 34, 3, 1, 6);
	}

	static ShopStatues Statue(string name, PLAYERSTAT stat, float x)
	{
		// Each statue stands at height 3, with a highlight child and a use target 2 above it.
		ShopStatues statue = Obj(name, null, x, 3).AddComponent<ShopStatues>();
		statue.stat = stat;
		Pedestal(statue.gameObject, out statue.branches, out statue.upgradeTierSpritebase, out statue.upgradeTierSprites);
		statue.highLight = Obj("HighLight", statue.gameObject);
		statue.useGuiTarget = Obj("UseTarget", statue.gameObject, 0, 2).transform;
		return statue;
	}

	// Three branch bulbs, the tier base sprite and three tier sprites.
	static void Pedestal(GameObject go, out GameObject[] branches, out SpriteRenderer tierBase, out Sprite[] tierSprites)
	{
		// The branches are empty child objects and the tier base is a child SpriteRenderer. The
		// tier sprites take the owner's name, so the totem gets TotemTier1 to TotemTier3.
		branches = new[] { Obj("Branch1", go), Obj("Branch2", go), Obj("Branch3", go) };
		tierBase = Add<SpriteRenderer>("TierBase", go);
		tierSprites = Blanks(go.name + "Tier", 3);
	}

	// The sprite a door's crystal breaks into and its portal pair: the inactive portal shows until
	// the way opens, then the active one.
	static void Portals(GameObject go, out Sprite crystalBroken, out ParticleSystem inActive, out ParticleSystem active)
	{
		crystalBroken = Blank("CrystalBroken");
		// Both portals play on awake. Switching off only the active portal's object leaves the
		// inactive one running until that object is turned back on.
		inActive = Particle("PortalInActive", go, true);
		active = Particle("PortalActive", go, true);
		active.gameObject.SetActive(false);
	}

	static LevelLoadDoor Door(int mission, float x)
	{
		LevelLoadDoor door = Obj("Door" + mission, null, x, 1).AddComponent<LevelLoadDoor>();
		Box(door.gameObject, 2, 2, true);
		door.destinationMissionNumber = mission;
		// The use prompt's target is 2 above the door and the crystal 1.5 above.
		door.useGuiTarget = Obj("UseTarget", door.gameObject, 0, 2).transform;
		door.crystal = SpriteChild("Crystal", door.gameObject, 0, 1.5f);
		Portals(door.gameObject, out door.crystalBroken, out door.portalInActive, out door.portalActive);
		return door;
	}

	static ShopSetUpPlayerStatTemplate PlayerRowPrefab()
	{
		GameObject row = Obj("PlayerRow");
		ShopSetUpPlayerStatTemplate t = row.AddComponent<ShopSetUpPlayerStatTemplate>();
		t.statText = Add<UILabel>("Stat", row);
		t.statDescr = Add<UILabel>("StatDesc", row);
		t.statNumberText = Add<UILabel>("StatNumber", row);
		t.lvlText = Add<UILabel>("StatLevel", row);
		t.purchaseButton = Add<ShopPurchase>("BuyHealth", row);
		// The buy button keeps a link back to its row, and the upgrade and cost labels are
		// children of the button rather than of the row.
		t.purchaseButton.templatePlayer = t;
		t.upgradeText = Add<UILabel>("StatUpgrade", t.purchaseButton.gameObject);
		t.costText = Add<UILabel>("StatCost", t.purchaseButton.gameObject);
		t.costInactiveColor = Color.red;
		t.costactiveColor = Color.white;
		return Prefab(row).GetComponent<ShopSetUpPlayerStatTemplate>();
	}

	static ShopSetUpWeaponTemplate WeaponRowPrefab()
	{
		GameObject row = Obj("WeaponRow");
		ShopSetUpWeaponTemplate t = row.AddComponent<ShopSetUpWeaponTemplate>();
		t.weaponName = Add<UILabel>("Weapon", row);
		t.weaponDesr = Add<UILabel>("WeaponDesc", row);
		t.icon = Add<UI2DSprite>("Icon", row);
		t.lvlText = Add<UILabel>("Level", row);
		t.equip = Add<UISprite>("Equip", row);
		// The equip sprite also carries ShopEquip, so that one object is both the icon and its
		// handler.
		t.equip.gameObject.AddComponent<ShopEquip>();
		t.purchaseButton = Add<ShopPurchase>("Buy", row);
		t.purchaseButton.templateWeapon = t;
		t.purchaseText = Add<UILabel>("Purchase", t.purchaseButton.gameObject);
		t.purchaseText.text = "Purchase";
		t.upgradeText = Add<UILabel>("Upgrade", t.purchaseButton.gameObject);
		t.costText = Add<UILabel>("Cost", t.purchaseButton.gameObject);
		t.costInactiveColor = Color.red;
		t.costactiveColor = Color.white;
		return Prefab(row).GetComponent<ShopSetUpWeaponTemplate>();
	}

	// ---------------------------------------------------------------- what every playable level needs

	static GameManager Common(string missionName, bool crystalGameplay = false)
	{
		// The UI layer index splits the two cameras: the game camera draws every layer but this
		// one, and the UI camera draws only this one.
		int ui = L("UI");

		// Cameras first, so Camera.main is there when the GameManager wakes.
		GameObject camGo = Obj("GameCamera");
		// At z -10 with orthographic size 5, the game camera shows a view 10 units tall, centred 3
		// above the ground.
		camGo.transform.position = new Vector3(0, 3, -10);
		camGo.tag = "MainCamera";
		Camera gameCam = camGo.AddComponent<Camera>();
		gameCam.orthographicSize = 5;
		gameCam.cullingMask = ~(1 << ui);
		camGo.AddComponent<CameraFollow>();
		CameraShake shake = camGo.AddComponent<CameraShake>();
		shake.zoom = 0.3f;
		shake.zoomSpeed = 5f;
		shake.zoomOutSpeed = 1f;
		shake.zoomedInTimer = 0.2f;
		shake.rotationTime = 0.1f;
		shake.rotationForthSpd = 10f;
		shake.rotationBackSpd = 10f;

		// The UI root sits at x 1000, away from the level's objects, and the UI camera is its
		// child at local z -10.
		GameObject uiRoot = Obj("UIRoot", null, 1000, 0);
		uiRoot.layer = ui;
		GameObject uiCamGo = Obj("UICamera", uiRoot);
		uiCamGo.transform.localPosition = new Vector3(0, 0, -10);
		Camera uiCam = uiCamGo.AddComponent<Camera>();
		// Half the screen height makes one unit equal one pixel: a 480-pixel screen gives size
		// 240.
		uiCam.orthographicSize = Screen.height / 2f;
		uiCam.cullingMask = 1 << ui;

		// The game controller.
		GameObject gc = Obj("GameController");
		gc.tag = Tags.gameController;
		gc.AddComponent<HashIDs>();
		GameManager gm = gc.AddComponent<GameManager>();
		HudManager hud = gc.AddComponent<HudManager>();
		InputManager input = gc.AddComponent<InputManager>();
		gc.AddComponent<FreezeTime>();
		gm.missionName = missionName;
		gm.isCrystalGamePlayEnabled = crystalGameplay;
		gm.world = WORLD.boston;
		gm.cameraGame = gameCam;
		gm.cameraUI = uiCam;
		// The player root sits at 0.05, just above the ground top at y 0.
		gm.playerRoot = Obj("PlayerRoot", null, 0, 0.05f);
		input.cameraUI = uiCam;
		// The joystick mask is the same single UI bit that the touch boxes below are placed on.
		input.joystickMask = 1 << ui;

		// Touch joystick: 3D boxes on the UI layer where the UI camera sees the screen points.
		GameObject joystick = Obj("Joystick", uiRoot);
		foreach (var b in TouchButtons)
		{
			// Screen points are shifted by half the screen so they are relative to the UI camera's
			// centre. On an 800 x 480 screen, the left button at (60, 60) lands at local (-340,
			// -180). Each box is 80 pixels square, and it is a 3D collider, not a 2D one.
			GameObject button = Obj("Touch" + b.button, joystick, b.x - Screen.width / 2f, b.y - Screen.height / 2f);
			button.layer = ui;
			button.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
			button.AddComponent<JoystickButton>().joyButton = b.button;
		}

		Hud(hud, uiRoot);
		uiRoot.AddComponent<FPSDisplay>();
		uiRoot.AddComponent<PoisonManager>();

		// The world-space UI: the use prompt that follows its target.
		GameObject worldUI = Obj("WorldUIRoot", uiRoot);
		// WorldUIRoot is a child of the UI root, so the use prompt is drawn by the UI camera; its
		// follow component maps positions between the game camera and the UI camera.
		gm.WorldUIRoot = worldUI.transform;
		GameObject useGo = Obj("UseGUI", worldUI);
		useGo.layer = ui;
		UIFollowTargetWVSZ follow = useGo.AddComponent<UIFollowTargetWVSZ>();
		follow.gameCamera = gameCam;
		follow.uiCamera = uiCam;
		UseGUI use = useGo.AddComponent<UseGUI>();
		use.container = Obj("Container", useGo);
		use.missionText = Add<UILabel>("UseText", use.container);
		use.cost = Obj("Cost", use.container);
		use.costText = Add<UILabel>("UseCost", use.cost);
		use.textColorActive = Color.white;
		use.textColorInActive = Color.red;
		gm.useGUI = use;

		WorldState worldState = Obj("WorldState").AddComponent<WorldState>();
		worldState.worldCompletionLevel = 0;
		// One world with three missions, starting at completion level 0.
		worldState.activeWorlds = new[] { new MissionsPerWorld { world = WORLD.boston, numberOfMissions = 3 } };

		// A new hero prefab and a new weapon set are built each time Common runs, so each level
		// gets its own copies.
		gm.PlayerCharacterDB = new[] { HeroPrefab() };
		Weapons(gm);
		// This ground spans x -8 to 8 with its top at y 0, the same height as the mission floors'
		// tops.
		Solid("Ground", 0, -0.5f, 16, 1);
		return gm;
	}

	// The NGUI HUD that HudManager drives.
	static void Hud(HudManager hud, GameObject uiRoot)
	{
		GameObject gameHud = Obj("GameHud", uiRoot);
		hud.gameHud = gameHud;
		// HUD positions are pixel offsets from the UI root's centre, since the UI camera maps one
		// unit to one pixel; health sits at (-300, 200), towards the top left.
		hud.health = Add<UISprite>("HealthBar", gameHud, -300, 200);
		hud.health.width = 200;
		hud.healthNumber = Add<UILabel>("Health", gameHud, -300, 180);
		hud.reloadBar = Add<UISprite>("ReloadBar", gameHud, -300, 160);
		hud.reloadBar.width = 100;
		hud.dualWeaponHudContainer = Obj("DualHud", gameHud);
		hud.oneHandedWeaponIcon = Add<UI2DSprite>("OneHandedIcon", hud.dualWeaponHudContainer);
		hud.oneHandedLevelText = Add<UILabel>("OneHandedLevel", hud.dualWeaponHudContainer);
		hud.oneHandedMagazineText = Add<UILabel>("OneHandedAmmo", hud.dualWeaponHudContainer);
		hud.twoHandedWeaponHudContainer = Obj("TwoHandedHud", gameHud);
		hud.twoHandedWeaponIcon = Add<UI2DSprite>("TwoHandedIcon", hud.twoHandedWeaponHudContainer);
		hud.twoHandedLevelText = Add<UILabel>("TwoHandedLevel", hud.twoHandedWeaponHudContainer);
		hud.twoHandedMagazineText = Add<UILabel>("TwoHandedAmmo", hud.twoHandedWeaponHudContainer);
		hud.meleeWeaponIcon = Add<UI2DSprite>("MeleeIcon", gameHud);
		hud.meleeLevelText = Add<UILabel>("MeleeLevel", gameHud);
		hud.moneyText = Add<UILabel>("Money", gameHud, 300, 200);
		hud.poisonBar = Add<UISprite>("PoisonBar", Obj("Poison", gameHud));
		hud.poisonBar.width = 100;
		hud.crystalsBroken = Add<UILabel>("Crystals", Obj("CrystalsBox", gameHud));

		hud.enemyBar = Add<UIWidget>("EnemyBar", gameHud, 0, 200);
		// The enemy bar starts fully transparent.
		hud.enemyBar.alpha = 0f;
		hud.enemyBarHealth = Add<UISprite>("EnemyHealth", hud.enemyBar.gameObject);
		hud.enemyBarArmor = Add<UISprite>("EnemyArmor", hud.enemyBar.gameObject);
		hud.enemyBarShield = Add<UISprite>("EnemyShield", hud.enemyBar.gameObject);
		// A chained assignment gives all three enemy bars the same 100-pixel width.
		hud.enemyBarHealth.width = hud.enemyBarArmor.width = hud.enemyBarShield.width = 100;
		hud.enemyBarLvlText = Add<UILabel>("EnemyLevel", hud.enemyBar.gameObject);
		hud.enemyBarEnemyName = Add<UILabel>("EnemyName", hud.enemyBar.gameObject);

		// The mission fade: clear (alpha 0) while playing; PlayReverse fades to black.
		UIWidget fade = Add<UIWidget>("MissionFade", uiRoot);
		fade.alpha = 0f;
		hud.missionFade = fade.gameObject.AddComponent<TweenAlpha>();
		// The tween runs from 1 to 0 over 0.5 s.
		hud.missionFade.from = 1f;
		hud.missionFade.to = 0f;
		hud.missionFade.duration = 0.5f;
		hud.missionNameText = Add<UILabel>("MissionName", gameHud, 0, 100);

		hud.hdEffects = Obj("HDEffects", uiRoot);
		// These panels are created switched off; the shop window below is switched off only after
		// its children are added.
		hud.hdEffects.SetActive(false);
		hud.gameoverHud = Obj("GameOverMenu", uiRoot);
		Add<UILabel>("GameOverTitle", hud.gameoverHud).text = "Game Over";
		hud.gameoverHud.SetActive(false);
		hud.noMoreWorldsYet = Obj("NoMoreWorldsYet", uiRoot);
		Add<UILabel>("NoMoreWorldsTitle", hud.noMoreWorldsYet).text = "No more worlds yet";
		hud.noMoreWorldsYet.SetActive(false);

		// The shop window; the hub fills in its list. Its back button closes it again.
		hud.shop = Obj("ShopWindow", uiRoot);
		hud.moneyTextMenu = Add<UILabel>("MenuMoney", hud.shop, 300, 200);
		MenuCommands back = Add<MenuCommands>("ShopBackStatues", hud.shop);
		// Going back from the shop shows the game HUD again and hides both the shop and the HD
		// effects.
		back.showWindow = new[] { gameHud };
		back.hideWindow = new[] { hud.shop, hud.hdEffects };
		hud.shopBackStatues = back.gameObject;
		hud.shopBackMenu = Obj("ShopBackMenu", hud.shop);
		hud.shop.SetActive(false);
	}

	// The hero prefab Washington: body, animator, check points, weapon roots, back sprites, particles.
	static GameObject HeroPrefab()
	{
		GameObject hero = Obj("Washington");
		hero.tag = Tags.player;
		hero.layer = L(Layers.player);
		Rigidbody2D body = hero.AddComponent<Rigidbody2D>();
		// Gravity is 2.5 times normal. The jump values small 8 and big 11 below are set against
		// this gravity.
		body.gravityScale = 2.5f;
		BoxCollider2D box = Box(hero, 0.8f, 1.8f);
		// An offset of half the 1.8 height puts the box's bottom edge at the origin.
		box.offset = new Vector2(0, 0.9f);                  // the origin is at the feet
		box.sharedMaterial = new PhysicsMaterial2D { friction = 0.4f };
		hero.AddComponent<Animator>().runtimeAnimatorController = HeroController();
		hero.AddComponent<SpriteRenderer>().sprite = Blank("Washington");
		hero.AddComponent<DamageEffect.DamageEffectScript>();

		Washington p = hero.AddComponent<Washington>();
		p.hSpeed = 8f;
		p.hSpeedG = 8f;
		p.smallJump = 8f;
		p.bigJump = 11f;
		p.slowSpeed = 3f;
		p.damagedColor = Color.red;
		p.playerBaseStatsPerlevel = new PlayerStats[5];
		for (int i = 0; i < 5; i++)
			p.playerBaseStatsPerlevel[i] = new PlayerStats { health = 100 + 50 * i, cost = i == 0 ? 0 : 10 * i };
		// Three freeze settings, the third deeper and longer than the first two.
		p.meleeAnimsSlomos = new[]
		{
			new FreezeTimeVars { freezeScale = 0.3f, freezeDuration = 0.1f, delay = 0.05f },
			new FreezeTimeVars { freezeScale = 0.3f, freezeDuration = 0.1f, delay = 0.05f },
			new FreezeTimeVars { freezeScale = 0.2f, freezeDuration = 0.2f, delay = 0.1f },
		};
		p.groundCheckL = Obj("GroundCheckL", hero, -0.3f, -0.15f).transform;
		p.groundCheckR = Obj("GroundCheckR", hero, 0.3f, 0.05f).transform;
		p.cQCCheckStart = Obj("CQCCheckStart", hero, 0, 1).transform;
		// The close-combat check runs from the hero's chest at height 1 to 1.2 in front of him.
		p.cQCCheck = Obj("CQCCheck", hero, 1.2f, 1).transform;
		p.meleePoint1 = Obj("MeleePoint1", hero, 0, 0.1f).transform;
		// The melee points are opposite corners of the melee area, from just above the feet to 2.2
		// ahead at height 2.
		p.meleePoint2 = Obj("MeleePoint2", hero, 2.2f, 2).transform;
		p.landingParticleSpawnPoint = Obj("LandingPoint", hero).transform;
		// The weapon roots are only tagged, not stored in any field.
		Obj("MeleeRoot", hero, 0.5f, 1).tag = Tags.meleeRoot;
		Obj("OneHandedRoot", hero, 0.4f, 1.1f).tag = Tags.oneHandedRoot;
		Obj("TwoHandedRoot", hero, 0.3f, 1.1f).tag = Tags.twoHandedRoot;
		p.backMelee = Add<SpriteRenderer>("BackMelee", hero, -0.2f, 1.2f);
		p.backOneHanded = Add<SpriteRenderer>("BackOneHanded", hero, -0.2f, 1f);
		p.backTwoHanded = Add<SpriteRenderer>("BackTwoHanded", hero, -0.2f, 1.4f);
		p.poisonParticle = Particle("PoisonParticle", hero, true);
		// The poison effect loops and plays as soon as the hero is built.
		p.poisonParticle.loop = true;
		// Heal and soul effects restart by switching their object off and on, so they start off.
		p.healParticle = Particle("HealParticle", hero, true);
		p.healParticle.gameObject.SetActive(false);
		p.soulParticle = Particle("SoulParticle", hero, true);
		p.soulParticle.gameObject.SetActive(false);
		// The jump effect is kept as its GameObject prefab, while the landing effect is kept as
		// its ParticleSystem.
		p.jumpParticle = ParticlePrefab("JumpDust");
		p.landindParticle = ParticleFx("LandDust");

		// Recoil: the still and moving kickback of each gun the hero can hold.
		p.kickbackLength_still = 6;
		p.kickbackLength_move = 6;
		// Chained assignments give each weapon pair, such as the pistol and colt or the rifle and
		// AK47, the same kickback force.
		p.kickbackForce_stillPistol = p.kickbackForce_stillColt = 0.3f;
		p.kickbackForce_movePistol = p.kickbackForce_moveColt = 1f;
		p.kickbackForce_stillRifle = p.kickbackForce_stillAk47 = 0.5f;
		p.kickbackForce_moveRifle = p.kickbackForce_moveAk47 = 1f;
		return Prefab(hero);
	}

	// States and parameters as HashIDs names them; events call the hero's event methods.
	static AnimatorController HeroController()
	{
		// The hero's controller has four layers: Base, Melee, Jump and Shooting. Each layer after
		// Base starts in an Empty state, and its actions return there on exit or Land.
		AnimatorController c = new AnimatorController("Washington")
			.Layer("Base Layer")
			.State("Idle", 1f).State("Locomotion", 1f).State("Death", 1f)
			.Transition("Idle", "Locomotion", "Speed>0.1")
			.Transition("Locomotion", "Idle", "Speed<0.1")
			.Transition("*", "Death", "Death")
			.Layer("Melee")
			.State("Empty", 1f);
		for (int i = 1; i <= 3; i++)
		{
			string attack = "MeleeAttack" + i;
			// MeleeRandom 0 to 2 selects attacks 1 to 3. The trail is switched on from 0.05 to
			// 0.35 s within each 0.4 s attack.
			c.State(attack, 0.4f, "Melee")
				.Transition("Empty", attack, "Melee", "MeleeRandom==" + (i - 1))
				.Transition(attack, "Empty", "exit")
				.Event(attack, 0.05f, "MeleeTrailControl", "enable")
				.Event(attack, 0.35f, "MeleeTrailControl", "disable");
		}
		// The Jump trigger enters the Jump state, and Land returns the layer to Empty.
		c.Layer("Jump")
			.State("Empty", 1f).State("Jump", 1f)
			.Transition("Empty", "Jump", "Jump")
			.Transition("Jump", "Empty", "Land");
		c.Layer("Shooting").State("Empty", 1f);
		foreach (string gun in new[] { "OneHanded", "TwoHanded" })
		{
			// A shot plays the gun state; with an enemy on the CQC line it plays the close-combat
			// move, whose events switch the gun's collider.
			c.State(gun, 0.2f).State(gun + "CQC", 0.4f)
				.Transition("Empty", gun + "CQC", gun, "CQC")
				.Transition("Empty", gun, gun, "!CQC")
				.Transition(gun, "Empty", "exit")
				.Transition(gun + "CQC", "Empty", "exit")
				.Event(gun + "CQC", 0.05f, gun + "ColliderControl", "enable")
				.Event(gun + "CQC", 0.3f, gun + "ColliderControl", "disable");
		}
		return c;
	}

	// ---------------------------------------------------------------- weapons

	static void Weapons(GameManager gm)
	{
		// The saber is level 0 with price 30, damage 20 and rate 0.4. Its magazine and reload are
		// both 0.
		Melee saber = WeaponPrefab<Melee>("Saber", WEAPONTYPE.melee, 0, 30, 20, 0.4f, 0, 0);
		saber.collisionLayers = Mask("Enemy", "EnemyStunned");		// enemies, breakables and the boss
		saber.bloodParticle = ParticleFx("Blood");
		saber.armorParticleL = ParticlePrefab("ArmorHitL");
		saber.armorParticleR = ParticlePrefab("ArmorHitR");

		// The pistol and rifle start at level 0 and are the defaults below. The colt and AK47
		// start at -1 and each fire their own bullet type.
		Ranged pistol = Gun<Ranged>("Pistol", WEAPONTYPE.oneHanded, 0, 20, 10, 0.25f, 8, 1f, Bullet<Projectile>("Bullet"));
		Ranged colt = Gun<Ranged>("Colt", WEAPONTYPE.oneHanded, -1, 60, 12, 0.3f, 6, 1f, Bullet<ProjectileSlowing>("SlowingBullet"));
		RangedSmoke rifle = Gun<RangedSmoke>("Rifle", WEAPONTYPE.twoHanded, 0, 40, 25, 0.5f, 5, 1.5f, Bullet<ProjectilePassThrough>("PiercingBullet"));
		// Both two-handed guns use weapon animation ID 1 and the rifle ranged type.
		rifle.WeaponAnimID = 1;
		rifle.rangedType = RANGEDTYPE.rifle;
		rifle.smokeParticleL = ParticleFx("SmokeL");
		rifle.smokeParticleR = ParticleFx("SmokeR");
		// The rifle shows smoke on all three mk tiers, indexes 0 to 2.
		rifle.mksToShowSmokeParticle = new[] { 0, 1, 2 };
		Ranged ak47 = Gun<Ranged>("Ak47", WEAPONTYPE.twoHanded, -1, 80, 8, 0.1f, 20, 1.5f, Bullet<ProjectileStun>("StunBullet"));
		ak47.firingMode = FIRINGMODE.auto;
		ak47.WeaponAnimID = 1;
		ak47.rangedType = RANGEDTYPE.rifle;

		gm.MeleeWeaponDB = new Weapon[] { saber };
		gm.OneHandedWeaponDB = new Weapon[] { pistol, colt };
		// Each slot's database lists every weapon of that type; its default is the first entry.
		gm.TwoHandedWeaponDB = new Weapon[] { rifle, ak47 };
		gm.defaultMelee = saber;
		gm.defaultOneHanded = pistol;
		gm.defaultTwoHanded = rifle;
	}

	// A weapon prefab with 5 levels and 3 mk tiers (from levels 0, 2 and 4), each tier a skin child.
	// Level -1 means not owned until bought in the shop.
	static T WeaponPrefab<T>(string name, WEAPONTYPE type, int level, int price, int damage, float rate, int magazine, float reload) where T : Weapon
	{
		GameObject go = Obj(name);
		go.tag = Tags.weapon;
		T w = go.AddComponent<T>();
		w.weaponType = type;
		w.weaponName = name;
		w.weaponDesc = type + " weapon " + name;
		w.weaponLevel = level;
		w.firingMode = FIRINGMODE.single;
		w.weaponStatsPerLevel = new WeaponData[5];
		for (int i = 0; i < 5; i++)
			w.weaponStatsPerLevel[i] = new WeaponData { firingRate = rate, baseDamagePerLevel = damage + damage * i / 2, levelPrice = price * (i + 1) };
		w.mkStatsPerLevel = new WeaponMkData[3];
		for (int mk = 0; mk < 3; mk++)
		{
			// The skins are children named Mk1 to Mk3. Each one links back to the weapon, and each
			// sprite uses its skin's name.
			WeaponSkin skin = Add<WeaponSkin>(name + "Mk" + (mk + 1), go);
			skin.parent = w;
			w.mkStatsPerLevel[mk] = new WeaponMkData
			{
				mkLevelReq = mk * 2, mkWeaponSprite = Blank(skin.name), mkWeaponSkin = skin,
				soundGroup = name, magazineSize = magazine, reloadTime = reload,
			};
			// Melee skins get a trail object that is tagged and switched off. Gun skins instead
			// get a reach box, a bullet spawn point and one muzzle flash per side.
			if (type == WEAPONTYPE.melee)
			{
				skin.swordTrail = Obj("SwordTrail", skin.gameObject);
				skin.swordTrail.tag = Tags.meleeTrail;
				skin.swordTrail.SetActive(false);
			}
			else
			{
				BoxCollider2D reach = Box(skin.gameObject, 1.2f, 0.4f, true);	// switched on by the close-combat events;
				reach.offset = new Vector2(0.4f, 0f);		// from the hand it reaches past the CQC line's end (1.2)
				reach.enabled = false;
				skin.spawnPoint = Obj("SpawnPoint", skin.gameObject, 0.6f, 0.1f).transform;
				skin.muzzleFlashL = new[] { Particle("MuzzleFlashL", skin.gameObject) };
				skin.muzzleFlashR = new[] { Particle("MuzzleFlashR", skin.gameObject) };
			}
		}
		// The caller gets the prefab's component, not the component on the object built here.
		return Prefab(go).GetComponent<T>();
	}

	static T Gun<T>(string name, WEAPONTYPE type, int level, int price, int damage, float rate, int magazine, float reload, GameObject projectile) where T : Ranged
	{
		T gun = WeaponPrefab<T>(name, type, level, price, damage, rate, magazine, reload);
		gun.projectile = projectile;
		// All guns share bullet speed 20 and a close-combat delay of 0.5 s. Their shake grows by
		// 0.02 per level: 0.05, 0.07, 0.09, 0.11 and 0.13.
		gun.bulletSpeed = 20f;
		gun.cQCAttackDelay = 0.5f;
		gun.cameraShakeSettings = new CameraShakeSettings[5];
		for (int i = 0; i < 5; i++)
			gun.cameraShakeSettings[i] = new CameraShakeSettings { cameraShakeIntensity = 0.05f + 0.02f * i, cameraShakeDecay = 0.5f };
		return gun;
	}

	// A hero bullet: a trigger box on a body without gravity, hitting on OnTriggerEnter2D.
	static GameObject Bullet<T>(string name) where T : Projectile
	{
		GameObject go = Obj(name);
		T p = go.AddComponent<T>();
		p.bulletTarget = Projectile.BULLETTARGET.enemy;
		p.BulletColDetection = BULLETCOLDETECTIONTYPE.OnTriggerEnter;
		// Hero bullets stop on walls, enemies, stunned enemies and objects on the Default layer,
		// and are removed after 30 units.
		p.collisionLayers = Mask(Layers.collidable, Layers.enemy, Layers.enemyStunned, "Default");
		p.destroyDistance = 30f;
		p.wallHitParticle = ParticleFx("WallHit");
		p.bloodParticle = ParticleFx("Blood");
		p.armorParticleL = ParticlePrefab("ArmorHitL");
		p.armorParticleR = ParticlePrefab("ArmorHitR");
		go.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box(go, 0.3f, 0.1f, true);
		return Prefab(go);
	}
}
