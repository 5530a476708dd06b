/*
 * An end-of-mission portal that registers itself as the game manager's levelEndDoor. Crystals
 * beyond crystalsToBreak are hidden, and each DimCrystal call breaks the next crystal. The portal
 * opens once the manager's necroStonesBroken reaches crystalsToBreak. Interacting at the open
 * portal gives this level's world key once and marks the destination unlocked. It then saves,
 * fades out and loads the destination scene.
 */
using UnityEngine;
using System.Collections;

public class NextLevelTrigger : MonoBehaviour {
    public WORLD world;
    private string worldKeysString;
    private string keyString;
    public string destinationMissionNumber;
    public int crystalsToBreak;
    public SpriteRenderer[] crystals;
    public Sprite crystalBroken;
    public ParticleSystem portalInActive;
    public ParticleSystem portalActive;
    public Transform useGuiTarget;
    private int count;
    private bool portalOpen;
    private GameManager gameManager;
    private bool isPlayerInTrigger;

    void Awake()
    {
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
        gameManager.levelEndDoor = this;
        // These key names match WorldKey and WorldChangeDoor, so a key given here is counted and
        // spent by those doors.
        worldKeysString = "World" + world.ToString() + "Keys";
        keyString = Application.loadedLevelName + "Keys";

        for (int i = 0; i < crystals.Length; i++)
        {
            // Hides surplus crystals: with crystalsToBreak 3 and five crystals, the crystals at
            // indices 3 and 4 are disabled.
            if((i + 1) > crystalsToBreak)
            {
                crystals[i].enabled = false;
            }
        }

        if (!PlayerPrefs.HasKey(keyString))
        {
            PlayerPrefs.SetInt(keyString, 0);
        }

    }

    void Update()
    {
        if (InputManager.buttonsPressed[Buttons.interact] && isPlayerInTrigger && portalOpen)
        {

            // The per-level flag stops a replayed level from adding a second key to the world
            // total.
            if (PlayerPrefs.GetInt(keyString) == 0)
            {
                GiveKey();
            }
            // Writing 1 under the destination name is the value LevelLoadDoor reads to unlock that
            // mission.
            PlayerPrefs.SetInt(destinationMissionNumber, 1);

            GameObject.FindWithTag("GameController").GetComponent<GameManager>().SaveGame();
            gameManager.hudManager.missionFade.PlayReverse();
            StartCoroutine(LoadLevel(gameManager.hudManager.missionFade.duration + 0.2f));
            gameManager.currentPlayerChar.GetComponent<Player>().StopAllMovement();
            gameManager.inputManager.DisableOrEnableControls(true);
        }
    }

    IEnumerator LoadLevel(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        GA.API.Design.NewEvent("MissionCompleted:" + Application.loadedLevelName, 1f);
        Application.LoadLevel(destinationMissionNumber);
    }

    void OnTriggerStay2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            if (!isPlayerInTrigger)
            {
                string _teleport;
                if (destinationMissionNumber == "MainMenu")
                {
                    _teleport = "Teleport";
                }
                else
                {
                    // As in LevelLoadDoor, only the last character of the destination name is
                    // shown.
                    _teleport = "Teleport to mission " + destinationMissionNumber.Substring(destinationMissionNumber.Length - 1);
                }
                gameManager.useGUI.SetTarget(useGuiTarget, null, _teleport, TEXTCOLOR.active);
            }

            isPlayerInTrigger = true;
            gameManager.isPlayerInTrigger = isPlayerInTrigger;
        }
    }

    void OnTriggerExit2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            isPlayerInTrigger = false;
            gameManager.isPlayerInTrigger = isPlayerInTrigger;
            gameManager.useGUI.HideGUI();
        }
    }

    public void DimCrystal()
    {
        // Crystals break in array order. The portal opens when the manager's count is high enough,
        // not when this local count is.
        crystals[count].sprite = crystalBroken;
        count++;
        if (gameManager.necroStonesBroken >= crystalsToBreak)
        {
            MasterAudio.FireCustomEvent("LevelWon");
            portalOpen = true;
            portalInActive.gameObject.SetActive(false);
            portalActive.gameObject.SetActive(true);
        }
    }

    private void GiveKey()
    {
        PlayerPrefs.SetInt(keyString, 1);
        // Adds one to the world's key total, which WorldChangeDoor spends to open its locks.
        PlayerPrefs.SetInt(worldKeysString, PlayerPrefs.GetInt(worldKeysString) + 1);
    }

}
