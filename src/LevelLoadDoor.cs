/*
 * A door to a mission that opens once PlayerPrefs holds a value above zero under the mission
 * number. While the player stands in its trigger, it shows a use prompt through the game manager.
 * Pressing interact saves the game, disables controls and stops the player. It then plays the
 * mission fade in reverse and loads the scene named by the mission number.
 */
using UnityEngine;
using System.Collections;

public class LevelLoadDoor : MonoBehaviour {
    public int destinationMissionNumber;
    public Transform useGuiTarget;
    private bool isPlayerInTrigger;
    private GameManager gameManager;
    public SpriteRenderer crystal;
    public Sprite crystalBroken;
    public ParticleSystem portalInActive;
    public ParticleSystem portalActive;

    void Awake()
    {
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
        // A missing key is seeded with 0, which marks the mission as not yet unlocked.
        if (!PlayerPrefs.HasKey(destinationMissionNumber.ToString()))
        {
            PlayerPrefs.SetInt(destinationMissionNumber.ToString(), 0);
        }

        // A stored 1 shows the door as open, with the broken crystal sprite and the active portal
        // particles.
        if(PlayerPrefs.GetInt(destinationMissionNumber.ToString()) == 1)
        {
            crystal.sprite = crystalBroken;
            portalInActive.gameObject.SetActive(false);
            portalActive.gameObject.SetActive(true);
        }

    }

    void Update()
    {
        if (InputManager.buttonsPressed[Buttons.interact] && isPlayerInTrigger)
        {
            if (PlayerPrefs.GetInt(destinationMissionNumber.ToString()) > 0)
            {
                isPlayerInTrigger = false;
                gameManager.useGUI.HideGUI();

                gameManager.SaveGame();
                gameManager.inputManager.DisableOrEnableControls(true);
                gameManager.currentPlayerChar.GetComponent<Player>().StopAllMovement();

                gameManager.hudManager.missionFade.PlayReverse();
                // Waits for the fade duration plus 0.2 seconds, so the load starts after the
                // reverse fade has finished.
                StartCoroutine(LoadLevel(gameManager.hudManager.missionFade.duration + 0.2f));
            }
        }
    }

    IEnumerator LoadLevel(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        gameManager.isPlayerInTrigger = false;
        Application.LoadLevel(destinationMissionNumber.ToString());
    }

    void OnTriggerStay2D(Collider2D _other)
    {
        if (_other.tag == "Player")
        {
            // The prompt is set only on the first stay callback, while the flag is still false,
            // and not on every physics step.
            if(!isPlayerInTrigger)
            {
                // Only the last digit of the mission number is shown: for 12, "12".Substring(1)
                // gives "Mission 2".
                string _teleport = "Mission " + destinationMissionNumber.ToString().Substring(destinationMissionNumber.ToString().Length - 1);
                gameManager.useGUI.SetTarget(useGuiTarget,null, _teleport, TEXTCOLOR.active);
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

}
