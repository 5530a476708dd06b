/*
 * Keeps one manager per scene, reachable through the static field get. It sets up save data in
 * PlayerPrefs, spawns the chosen player prefab, and equips one melee, one one-handed and one
 * two-handed weapon under root objects found by tag. Init runs in Awake and must build the player
 * before the weapons, because the weapon setters read the player's Player component and the roots
 * that SetPlayer finds. Weapon levels persist under each weapon name plus "LVL", the equipped
 * names persist under "currentMelee", "currentOneHanded" and "currentTwoHanded", and money mirrors
 * the "Souls" key. It also switches camera layers by mode, pauses through Time.timeScale, saves
 * before loading scenes, and picks random NecroStones to activate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Init to the GameManager whose Awake ran last; other scripts reach the manager through
    /// it.
    /// </summary>
    public static GameManager get = null;

    public string missionName;

    /// <summary>
    /// The spawned player instance; SetPlayer destroys the previous one before replacing it.
    /// </summary>
    [HideInInspector] public GameObject currentPlayerChar = null;

    /// <summary>
    /// Live clones of database prefabs, not the prefabs themselves; each setter destroys the
    /// previous clone before storing the new one.
    /// </summary>
    [HideInInspector] public Melee currentMelee = null;
    [HideInInspector] public Ranged currentOneHanded = null;
    [HideInInspector] public Ranged currentTwoHanded = null;
    public bool isCrystalGamePlayEnabled = false;

    public GameObject playerRoot = null;

    [HideInInspector] public GameObject meleeRoot = null;
    [HideInInspector] public GameObject oneHandedRoot = null;
    [HideInInspector] public GameObject twoHandedRoot = null;

    /// <summary>
    /// Indexed by the integer value of PLAYERCHARS in SetPlayer, so the array order must follow
    /// that enum.
    /// </summary>
    public GameObject[] PlayerCharacterDB;
    /// <summary>
    /// Searched by FindWeaponByName and given saved levels by createWeaponSaves; a duplicate
    /// weaponName in one array makes the first entry win lookups.
    /// </summary>
    public Weapon[] MeleeWeaponDB;
    public Weapon[] OneHandedWeaponDB;
    public Weapon[] TwoHandedWeaponDB;

    /// <summary>
    /// Equipped when no saved name exists for the slot or the saved name matches nothing in its
    /// database.
    /// </summary>
    public Weapon defaultMelee = null; 
    public Weapon defaultOneHanded = null; 
    public Weapon defaultTwoHanded = null; 

    /// <summary>
    /// Optional; when assigned, the pedestal is refreshed after a weapon of that slot loads or
    /// after the player level rises.
    /// </summary>
    public ShopStatues meleeShopStatue = null;
    public ShopStatues oneHandedShopStatue = null;
    public ShopStatues twoHandedShopStatue = null;
    public ShopStatues healthShopStatue = null;

    /// <summary>
    /// Taken from the skin of the weapon's current MK and refreshed whenever a weapon is equipped
    /// or loaded.
    /// </summary>
    [HideInInspector] public Collider2D meleeCollider = null;
    [HideInInspector] public GameObject meleeTrail = null;

    [HideInInspector] public Collider2D oneHandedCollider = null;
    [HideInInspector] public Collider2D twoHandedCollider = null;

    [HideInInspector] public MODE mode;

    /// <summary>
    /// Cached copy of the "Souls" PlayerPrefs value; AddMoney and RemoveMoney rewrite the key first
    /// and then re-read it here.
    /// </summary>
    public int money;

    public Camera cameraGame = null;
    public Camera cameraUI = null;

    public UseGUI useGUI = null;
    public Transform WorldUIRoot = null;

    private bool paused = false;

    public WORLD world = WORLD.boston;

    [HideInInspector] public InputManager inputManager = null;
    private float gameOverDelayTimer = 0.0f;

    [HideInInspector] public bool isPlayerInTrigger = false;
	
	/// <summary>
	/// Only ever incremented, by NecroStoneBroken; a scene reload creates a new manager that starts
	/// again at 0.
	/// </summary>
	[HideInInspector]
	public int necroStonesBroken = 0;
	
	/// <summary>
	/// Must be assigned before Start when crystal gameplay is on, since PopulateNecroStones reads
	/// crystalsToBreak from it and NecroStoneBroken dims it.
	/// </summary>
	[HideInInspector]
	public NextLevelTrigger levelEndDoor;

    [HideInInspector] public bool isPlayerInSafehouse = false;

    [HideInInspector] public HudManager hudManager = null;

    void Awake()
    {
        // Running Init in Awake means get and the equipped weapons exist before any Start method
        // in the scene runs.
        Init();
    }

    void Start()
    {
		// Stones are only randomised when crystal gameplay is enabled; otherwise they stay as
		// placed in the scene.
		if(isCrystalGamePlayEnabled)
		{
        	PopulateNecroStones();
		}

        // Clears any jump press carried over, so the first frame does not act on it.
        InputManager.buttonsPressed[Buttons.jump] = false;
    }

    void Update()
    {

    }

    //Called from within Awake function
    public void Init()
    {
        // Assigned before anything else, so code reached from the rest of Init can already use
        // get.
        get = this;
        // Each key is written only when absent, so existing progress is never overwritten.
        if (!PlayerPrefs.HasKey("1001"))
        {
            //FIRST TIME PLAYING GAME UNLOCK Level 1
            PlayerPrefs.SetInt("1001", 1);

        }
        if (!PlayerPrefs.HasKey("PlayerLevel"))
        {
            PlayerPrefs.SetInt("PlayerLevel", 0);
        }

        hudManager = GetComponent<HudManager>();

        if (!PlayerPrefs.HasKey("Souls"))
        {
            PlayerPrefs.SetInt("Souls", 0);
        }

        // Time.timeScale is global and survives scene loads, so a game left paused at 0 would stay
        // frozen after a restart without this reset.
        Time.timeScale = 1;
        //Set the default selected player and create weapon saves if not done aready
        SetPlayer(PLAYERCHARS.washington);
        // Changes the shared physics material, an asset, so every collider using that material
        // gets friction 1.
        currentPlayerChar.GetComponent<Player>().collider2D.sharedMaterial.friction = 1;

        // Must come before the weapons are equipped: the setters read "<name>LVL", which this
        // ensures exists for every database weapon.
        createWeaponSaves();

        //Initiate the Hand-Held and defualt weapons which need to be equipped
        InitCurrentWeapon();

        // Re-reads levels and refreshes colliders, back sprites, magazines and shop pedestals for
        // the three weapons just equipped.
        LoadCurrentWeapons();

        ChangeMode(MODE.dual);

        paused = false;
        money = PlayerPrefs.GetInt("Souls");

        inputManager = GetComponent<InputManager>();

        //Start the Scene with the Mission name
        hudManager.missionNameText.text = missionName;
    }

    /// <summary>
    /// For each slot, equips the saved weapon if its name is found in that slot's database,
    /// otherwise the default. SetWeaponAsCurrent writes the chosen name back, so an unknown saved
    /// name is replaced by the default's name.
    /// </summary>
    public void InitCurrentWeapon()
    {
        // Melee ==========
        Weapon weapon;
        if (PlayerPrefs.HasKey("currentMelee"))
        {
            weapon = FindWeaponByName(PlayerPrefs.GetString("currentMelee"), WEAPONTYPE.melee);
            if (weapon != null)
            {
                SetWeaponAsCurrent(WEAPONTYPE.melee, weapon);
            }
            else
            {
                SetWeaponAsCurrent(WEAPONTYPE.melee, defaultMelee);
                SetMelee(defaultMelee);
            }
        }
        else
        {
            SetWeaponAsCurrent(WEAPONTYPE.melee, defaultMelee);
            SetMelee(defaultMelee);
        }


        // One HandeDone ==========
        if (PlayerPrefs.HasKey("currentOneHanded"))
        {
            weapon = FindWeaponByName(PlayerPrefs.GetString("currentOneHanded"), WEAPONTYPE.oneHanded);
            if (weapon != null)
            {
                SetWeaponAsCurrent(WEAPONTYPE.oneHanded, weapon);
            }
            else
            {
                SetWeaponAsCurrent(WEAPONTYPE.oneHanded, defaultOneHanded);
                SetOneHanded(defaultOneHanded);
            }
        }
        else
        {
            SetWeaponAsCurrent(WEAPONTYPE.oneHanded, defaultOneHanded);
            SetOneHanded(defaultOneHanded);
        }


        // Two Handed ==========
        if (PlayerPrefs.HasKey("currentTwoHanded"))
        {
            weapon = FindWeaponByName(PlayerPrefs.GetString("currentTwoHanded"), WEAPONTYPE.twoHanded);
            if (weapon != null)
            {
                SetWeaponAsCurrent(WEAPONTYPE.twoHanded, weapon);
            }
            else
            {
                SetWeaponAsCurrent(WEAPONTYPE.twoHanded, defaultTwoHanded);
                SetTwoHanded(defaultTwoHanded);
            }
        }
        else
        {

            SetWeaponAsCurrent(WEAPONTYPE.twoHanded, defaultTwoHanded);
            SetTwoHanded(defaultTwoHanded);

        }


    }

    /// <summary>
    /// Reloads the equipped weapons' levels, then the player's level, from PlayerPrefs.
    /// </summary>
    public void LoadSave()
    {
        LoadCurrentWeapons();
        LoadPlayerStats();
    }

    public void LoadPlayerStats()
    {
        currentPlayerChar.GetComponent<Player>().playerLevel = PlayerPrefs.GetInt("PlayerLevel");
    }

    public void LoadCurrentWeapons()
    {
        LoadWeapon(currentOneHanded);
        LoadWeapon(currentMelee);
        LoadWeapon(currentTwoHanded);
    }

    /// <summary>
    /// Applies the saved level only if a key exists, otherwise it keeps the weapon's current level.
    /// Then it derives the collider, trail and back sprite from mkStatsPerLevel at the index
    /// GetWeaponMK returns for that level.
    /// </summary>
    public void LoadWeapon(Weapon _weapon)
    {
        //Transfer The stats 
        string save = _weapon.weaponName + "LVL";

        if (PlayerPrefs.HasKey(save))
            _weapon.weaponLevel = PlayerPrefs.GetInt(save);

        _weapon.LoadCurrentSkin();

        switch(_weapon.weaponType)
        {
            case WEAPONTYPE.melee:
                meleeCollider = _weapon.mkStatsPerLevel[_weapon.GetWeaponMK(_weapon.weaponLevel)].mkWeaponSkin.GetComponent<Collider2D>();

                meleeTrail = _weapon.mkStatsPerLevel[_weapon.GetWeaponMK(_weapon.weaponLevel)].mkWeaponSkin.swordTrail;

                currentPlayerChar.GetComponent<Player>().backMelee.sprite = currentMelee.mkStatsPerLevel[currentMelee.GetWeaponMK(currentMelee.weaponLevel)].mkWeaponSprite;
                if(meleeShopStatue != null)
                {
                    meleeShopStatue.UpdatePedestal();
                }
                break;
            case WEAPONTYPE.oneHanded:
                oneHandedCollider = _weapon.mkStatsPerLevel[_weapon.GetWeaponMK(_weapon.weaponLevel)].mkWeaponSkin.GetComponent<Collider2D>();

                currentPlayerChar.GetComponent<Player>().backOneHanded.sprite = currentOneHanded.mkStatsPerLevel[currentOneHanded.GetWeaponMK(currentOneHanded.weaponLevel)].mkWeaponSprite;

                // Ranged weapons have their magazine refilled each time they are loaded.
                _weapon.GetComponent<Ranged>().ReloadMagazine();
                if (oneHandedShopStatue != null)
                {
                    oneHandedShopStatue.UpdatePedestal();
                }
                break;
            case WEAPONTYPE.twoHanded:
                twoHandedCollider = _weapon.mkStatsPerLevel[_weapon.GetWeaponMK(_weapon.weaponLevel)].mkWeaponSkin.GetComponent<Collider2D>();

                currentPlayerChar.GetComponent<Player>().backTwoHanded.sprite = currentTwoHanded.mkStatsPerLevel[currentTwoHanded.GetWeaponMK(currentTwoHanded.weaponLevel)].mkWeaponSprite;

                _weapon.GetComponent<Ranged>().ReloadMagazine();
                if (twoHandedShopStatue != null)
                {
                    twoHandedShopStatue.UpdatePedestal();
                }
                break;
        }
    }

    public void SaveGame()
    {
        // Writes only the three equipped weapons' levels; Save then flushes all pending
        // PlayerPrefs changes, including names and Souls set earlier.
        SaveCurrentWeapons();

        PlayerPrefs.Save();
    }

    public void AddToPlayerStats()
    {
        // The stored level rises by one, for example 3 becomes 4, before UpdateSelf is called on
        // the player.
        PlayerPrefs.SetInt("PlayerLevel", PlayerPrefs.GetInt("PlayerLevel") + 1);
        currentPlayerChar.GetComponent<Player>().UpdateSelf();

        if (healthShopStatue != null)
        {
            healthShopStatue.UpdatePedestal();
        }
    }

    public void createWeaponSaves()
    {
        // Joins the databases in the order melee, one-handed, two-handed so one loop covers them
        // all. For example, lengths 2, 3 and 1 give six slots, with one-handed weapons at 2 to 4
        // and the two-handed weapon at 5.
        Weapon[] weaponsTempDB = new Weapon[MeleeWeaponDB.Length + OneHandedWeaponDB.Length + TwoHandedWeaponDB.Length];
        MeleeWeaponDB.CopyTo(weaponsTempDB, 0);
        OneHandedWeaponDB.CopyTo(weaponsTempDB, MeleeWeaponDB.Length);
        TwoHandedWeaponDB.CopyTo(weaponsTempDB, MeleeWeaponDB.Length + OneHandedWeaponDB.Length);

        for (int i = 0; i < weaponsTempDB.Length; i++)
        {
            // Only missing keys are written, so a saved level is never reset; the prefab's
            // weaponLevel becomes the starting saved level.
            if (!PlayerPrefs.HasKey(weaponsTempDB[i].weaponName + "LVL"))
            {
                SaveWeapon(weaponsTempDB[i]);
            }
        }
    }

    public void SaveWeapon(Weapon _weapon)
    {
        // Key format shared by LoadWeapon, createWeaponSaves and the equip setters, such as
        // "AxeLVL" for a weapon named "Axe".
        string save = _weapon.weaponName + "LVL";

        PlayerPrefs.SetInt(save, _weapon.weaponLevel);

    }

    public void SaveCurrentWeapons()
    {
        SaveWeapon(currentOneHanded);
        SaveWeapon(currentMelee);
        SaveWeapon(currentTwoHanded);
    }

    /// <summary>
    /// Stores the name at once (it reaches disk only on PlayerPrefs.Save), then instantiates the
    /// weapon into its slot.
    /// </summary>
    public void SetWeaponAsCurrent(WEAPONTYPE _weaponType, Weapon _weapon)
    {
        switch (_weaponType)
        {
            case WEAPONTYPE.melee:
                PlayerPrefs.SetString("currentMelee", _weapon.weaponName);
                SetMelee(_weapon);
                break;

            case WEAPONTYPE.oneHanded:
                PlayerPrefs.SetString("currentOneHanded", _weapon.weaponName);
                SetOneHanded(_weapon);
                break;

            case WEAPONTYPE.twoHanded:
                PlayerPrefs.SetString("currentTwoHanded", _weapon.weaponName);
                SetTwoHanded(_weapon);
                break;

        }
    }

    /// <summary>
    /// Searches only the database for the given type, front to back, with exact case-sensitive
    /// string equality; returns the first match, or null when nothing matches.
    /// </summary>
    public Weapon FindWeaponByName(string _name, WEAPONTYPE _type)
    {
        if (_type == WEAPONTYPE.melee)
        {
            for (int i = 0; i < MeleeWeaponDB.Length; i++)
            {
                if (MeleeWeaponDB[i].weaponName.Equals(_name))
                {
                    return MeleeWeaponDB[i];
                }
            }
        }

        if (_type == WEAPONTYPE.oneHanded)
        {
            for (int i = 0; i < OneHandedWeaponDB.Length; i++)
            {
                if (OneHandedWeaponDB[i].weaponName.Equals(_name))
                {
                    return OneHandedWeaponDB[i];
                }
            }
        }

        if (_type == WEAPONTYPE.twoHanded)
        {
            for (int i = 0; i < TwoHandedWeaponDB.Length; i++)
            {
                if (TwoHandedWeaponDB[i].weaponName.Equals(_name))
                {
                    return TwoHandedWeaponDB[i];
                }
            }
        }

        return null;
    }

    public void SetPlayer(PLAYERCHARS _Player)
    {
        if (currentPlayerChar != null)
        {
            Destroy(currentPlayerChar);
        }

        // The cast uses "as", so a prefab that is not a GameObject yields null here.
        currentPlayerChar = Instantiate(PlayerCharacterDB[(int)_Player]) as GameObject;
        currentPlayerChar.GetComponent<Player>().UpdateSelf();

        // Strips the "(Clone)" suffix Unity adds to instantiated names.
        currentPlayerChar.gameObject.name = FixName(currentPlayerChar.gameObject.name);
        currentPlayerChar.transform.position = playerRoot.transform.position;

        // The roots are looked up again after every spawn, and the weapon setters parent to them,
        // so SetPlayer must run before any weapon setter.
        meleeRoot = GameObject.FindWithTag("MeleeRoot");
        oneHandedRoot = GameObject.FindWithTag("OneHandedRoot");
        twoHandedRoot = GameObject.FindWithTag("TwoHandedRoot");
    }

    /// <summary>
    /// Clones the prefab, destroys the previous melee object, and places the clone at the melee
    /// root's origin with no rotation. It then reads its level, skin, collider, trail and back
    /// sprite, and tells the player to re-cache the slot.
    /// </summary>
    public void SetMelee(Weapon _meleeWeapon)
    {
        //if we have already a equiped weapon
        GameObject tempObj = null;
        if (currentMelee != null)
        {
            tempObj = currentMelee.gameObject;
        }

        currentMelee = Instantiate(_meleeWeapon) as Melee;
        Destroy(tempObj);

        currentMelee.gameObject.name = FixName(currentMelee.gameObject.name);

        currentMelee.transform.parent = meleeRoot.transform;
        currentMelee.transform.localPosition = new Vector3(0, 0, 0);
        currentMelee.transform.localRotation = Quaternion.identity;

        // The name was cleaned first because the clone starts as "Axe(Clone)", and only "Axe"
        // matches the key "AxeLVL" made by createWeaponSaves; a missing key gives 0.
        currentMelee.weaponLevel = PlayerPrefs.GetInt(currentMelee.name + "LVL");
        currentMelee.LoadCurrentSkin();

        meleeCollider = currentMelee.mkStatsPerLevel[currentMelee.GetWeaponMK(currentMelee.weaponLevel)].mkWeaponSkin.GetComponent<Collider2D>();
        meleeTrail = currentMelee.mkStatsPerLevel[currentMelee.GetWeaponMK(currentMelee.weaponLevel)].mkWeaponSkin.swordTrail;

        currentPlayerChar.GetComponent<Player>().backMelee.sprite = currentMelee.mkStatsPerLevel[currentMelee.GetWeaponMK(currentMelee.weaponLevel)].mkWeaponSprite;

        // Called after all fields are set, so the player caches the new weapon rather than the
        // destroyed one.
        currentPlayerChar.GetComponent<Player>().ReCasheWeapons(WEAPONTYPE.melee);
    }

    public void SetOneHanded(Weapon _oneHandedWeapon)
    {
        //if we have already a equiped weapon
        GameObject tempObj = null;
        if (currentOneHanded != null)
        {
            tempObj = currentOneHanded.gameObject;
        }

        if (currentOneHanded != null)
        {
            Destroy(currentOneHanded);
        }

        if (tempObj != null)
        {
            Destroy(tempObj);
        }

        currentOneHanded = Instantiate(_oneHandedWeapon) as Ranged;

        // Copies the new weapon's firing mode to the player, so Player uses the mode of whatever
        // is equipped.
        currentPlayerChar.GetComponent<Player>().oneHandedFiringMode = currentOneHanded.GetComponent<Weapon>().firingMode;

        currentOneHanded.gameObject.name = FixName(currentOneHanded.gameObject.name);
        // Mirrors the weapon on X when the character faces left, so a weapon equipped mid-game
        // matches the character's facing.
        if (currentPlayerChar.GetComponent<Player>().characterDirection == DIRECTION.left)
        {
            currentOneHanded.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        

        currentOneHanded.transform.parent = oneHandedRoot.transform;
        currentOneHanded.transform.localPosition = new Vector3(0, 0, 0);
        currentOneHanded.transform.localRotation = Quaternion.identity;
        // The level from the cleaned-name key goes through Setup rather than by direct assignment.
        currentOneHanded.Setup(PlayerPrefs.GetInt(currentOneHanded.name + "LVL"));
        currentOneHanded.LoadCurrentSkin();

        oneHandedCollider = currentOneHanded.mkStatsPerLevel[currentOneHanded.GetWeaponMK(currentOneHanded.weaponLevel)].mkWeaponSkin.GetComponent<Collider2D>();

        currentPlayerChar.GetComponent<Player>().backOneHanded.sprite = currentOneHanded.mkStatsPerLevel[currentOneHanded.GetWeaponMK(currentOneHanded.weaponLevel)].mkWeaponSprite;

        currentPlayerChar.GetComponent<Player>().ReCasheWeapons(WEAPONTYPE.oneHanded);


    }

    public void SetTwoHanded(Weapon _twoHandedWeapon)
    {
        //if we have already a equiped weapon
        GameObject tempObj = null;
        if (currentTwoHanded != null)
        {
            tempObj = currentTwoHanded.gameObject;
        }

        if (currentTwoHanded != null)
        {
            Destroy(currentTwoHanded);
        }

        if (tempObj != null)
        {
            Destroy(tempObj);
        }

        currentTwoHanded = Instantiate(_twoHandedWeapon) as Ranged;

        // Same firing-mode copy as in the one-handed setter, into the player's two-handed field.
        currentPlayerChar.GetComponent<Player>().twoHandedFiringMode = currentTwoHanded.GetComponent<Weapon>().firingMode;

        currentTwoHanded.gameObject.name = FixName(currentTwoHanded.gameObject.name);
        // Same mirroring as in the one-handed setter, for weapons equipped while facing left.
        if (currentPlayerChar.GetComponent<Player>().characterDirection == DIRECTION.left)
        {
            currentTwoHanded.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }

        currentTwoHanded.transform.parent = twoHandedRoot.transform;
        currentTwoHanded.transform.localPosition = new Vector3(0, 0, 0);
        currentTwoHanded.transform.localRotation = Quaternion.identity;
        currentTwoHanded.Setup(PlayerPrefs.GetInt(currentTwoHanded.name + "LVL"));
        currentTwoHanded.LoadCurrentSkin();

        twoHandedCollider = currentTwoHanded.mkStatsPerLevel[currentTwoHanded.GetWeaponMK(currentTwoHanded.weaponLevel)].mkWeaponSkin.GetComponent<Collider2D>();

        currentPlayerChar.GetComponent<Player>().backTwoHanded.sprite = currentTwoHanded.mkStatsPerLevel[currentTwoHanded.GetWeaponMK(currentTwoHanded.weaponLevel)].mkWeaponSprite;

        currentPlayerChar.GetComponent<Player>().ReCasheWeapons(WEAPONTYPE.twoHanded);
    }

    protected string FixName(string _nameTMP)
    {
        // Removes every "(Clone)" occurrence, so a clone of a clone is cleaned too.
        _nameTMP = _nameTMP.Replace("(Clone)", string.Empty);

        return _nameTMP;
    }

    /// <summary>
    /// Shows one of two camera layers and hides the other: dual shows layer 9 (bit value 512) and
    /// hides layer 10 (1024), and twohanded does the reverse. Other bits of the mask stay
    /// unchanged. A mode other than these two leaves both the mask and mode as they were.
    /// </summary>
    public void ChangeMode(MODE _mode)
    {
        if (_mode == MODE.dual)
        {
            // Acts on Camera.main, the camera tagged MainCamera, not on the cameraGame field.
            Camera.main.cullingMask &= ~(1 << 10);
            Camera.main.cullingMask |= (1 << 9);
            
            mode = MODE.dual;
        }

        if (_mode == MODE.twohanded)
        {
            Camera.main.cullingMask &= ~(1 << 9);
            Camera.main.cullingMask |= (1 << 10);
            mode = MODE.twohanded;
        }
    }

    /// <summary>
    /// A timeScale of 0 stops scaled time, physics and scaled waits; input is switched off together
    /// with it and restored on unpause.
    /// </summary>
    public void PauseGame(bool _pause)
    {
        if (_pause)
        {
            paused = true;
            Time.timeScale = 0;
            inputManager.DisableOrEnableControls(true);
        }

        if (!_pause)
        {
            paused = false;
            Time.timeScale = 1;
            inputManager.DisableOrEnableControls(false);
        }
    }

    public void AddMoney(int _ammount)
    {
        // The stored total changes first and money is re-read from it, so both always hold the
        // same value, for example 50 plus 20 gives 70.
        PlayerPrefs.SetInt("Souls", PlayerPrefs.GetInt("Souls") + _ammount);
        money = PlayerPrefs.GetInt("Souls");
    }

    public void RemoveMoney(int _ammount)
    {
        // Mirror of AddMoney: 50 stored minus 20 leaves 30 in both the key and money.
        PlayerPrefs.SetInt("Souls", PlayerPrefs.GetInt("Souls") - _ammount);
        money = PlayerPrefs.GetInt("Souls");
    }

    /// <summary>
    /// Must be started with StartCoroutine. The wait uses scaled time, so the delay passes before
    /// the pause, then the game-over menu is shown.
    /// </summary>
    public IEnumerator GameOverScreen(float _delay = 0)
    {
        yield return new WaitForSeconds(_delay);

        PauseGame(true);
        hudManager.ShowGameOverMenu();
    }

    public void RestartLevel()
    {
        // Saving first keeps the equipped weapons' levels across the reload of the current scene.
        SaveGame();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void GoToMainMenu()
    {
        // Saves for the same reason before loading the scene named "MainMenu".
        SaveGame();
        Application.LoadLevel("MainMenu");
    }
	
	public void NecroStoneBroken ()
	{
		necroStonesBroken++;
		// Each broken stone dims the level-end door once.
		levelEndDoor.DimCrystal();
		
	}
	
	/// <summary>
	/// Hides every NecroStone in the scene, then activates crystalsToBreak of them, or all of them
	/// if there are fewer, chosen at random. Each stone index gets a distinct random key, and
	/// because the SortedList orders by key, its Values give the indices in random order.
	/// </summary>
	private void PopulateNecroStones ()
	{
		NecroStone[] necroStones = FindObjectsOfType(typeof(NecroStone)) as NecroStone[];
		SortedList<int, int> randomNumberKeys = new SortedList<int, int>();
		bool searching;
		for(int i =0; i < necroStones.Length; i++)
		{
			searching = true;
			while(searching)
			{
				// The integer overload excludes the upper bound, so keys fall in 0 to 99.
				int testNum = UnityEngine.Random.Range(0, 100);
				if(!randomNumberKeys.ContainsKey(testNum))
				{
					// The key is random and the value is the stone's index, so duplicate keys are
					// retried until one is unused.
					randomNumberKeys.Add(testNum, i);
					searching = false;
				}
			}

			necroStones[i].gameObject.SetActive(false);
		}
		// This only logs a message. The loop below then activates every stone there is.
		if(levelEndDoor.crystalsToBreak > necroStones.Length)
		{
			print("Not enough NecroStones");
		}
		for(int j = 0; j < levelEndDoor.crystalsToBreak && j < necroStones.Length; j++)
		{
			// Example: keys 42→0, 7→1 and 88→2 sort to 7, 42, 88, so Values is [1, 0, 2]; with
			// crystalsToBreak 2, stones 1 and 0 are activated.
			necroStones[randomNumberKeys.Values[j]].gameObject.SetActive(true);
		}
		
	}
}
