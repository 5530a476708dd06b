/*
 * Boss-exit portal: while the player stands in its trigger, an interact press marks the
 * destination mission done in PlayerPrefs, saves, plays the mission fade backwards, freezes the
 * player and disables controls. LoadLevel then waits out the fade and either loads the destination
 * scene or, for the last boss, shows the upgrade box. EnablePortal switches the crystal and
 * particles to the active look.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Boss door appears after a boss is killed, this teleports people back to a level area
/// </summary>
public class BossDoor : MonoBehaviour 
{
	public string destinationMissionNumber;
	public SpriteRenderer crystal;
	public Sprite crystalBroken;
	public ParticleSystem portalInActive;
	public ParticleSystem portalActive;
	public Transform useGuiTarget;
	
	private GameManager gameManager;
	private bool isPlayerInTrigger;
	public bool isLastBoss;

#region Start/Initialize/Feedback
	void Awake()
	{
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(InputManager.buttonsPressed[Buttons.interact] && isPlayerInTrigger)
		{
			// destinationMissionNumber serves both as this PlayerPrefs key and as the scene name
			// loaded later.
			PlayerPrefs.SetInt(destinationMissionNumber, 1);

			GameObject.FindWithTag ("GameController").GetComponent<GameManager>().SaveGame();
			
			gameManager.hudManager.missionFade.PlayReverse();

			// The extra 0.2 seconds lets the fade finish before the scene changes.
			StartCoroutine(LoadLevel(gameManager.hudManager.missionFade.duration+0.2f));
			
			gameManager.currentPlayerChar.GetComponent<Player>().StopAllMovement();
			// Disabling controls also clears interact, so the press is not handled again on the
			// next frame.
			gameManager.inputManager.DisableOrEnableControls(true);
		}
	}
#endregion
	
	private IEnumerator LoadLevel(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		GA.API.Design.NewEvent("MissionCompleted:" + Application.loadedLevelName, 1f);
		
		if(isLastBoss)
		{
			gameManager.hudManager.ShowUpgradeBox();
		}
		else
		{
			Application.LoadLevel(destinationMissionNumber);
		}
	}

	void OnTriggerStay2D(Collider2D _other)
	{
		if (_other.tag == Tags.player) //If Player enters range
		{
			// The prompt is set only on the first stay callback, not on every physics step while
			// the player is inside.
			if (!isPlayerInTrigger)
			{
				string text = "Teleport";
				gameManager.useGUI.SetTarget(useGuiTarget, null, text, TEXTCOLOR.active);
			}
			isPlayerInTrigger = true; // to show we are inside trigger
			gameManager.isPlayerInTrigger = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D _other)
	{
		if (_other.tag == Tags.player) //If Player leaves range
		{
			isPlayerInTrigger = false;
			gameManager.isPlayerInTrigger = false;
			gameManager.useGUI.HideGUI();
		}
	}


	public void EnablePortal()
	{
		crystal.sprite = crystalBroken;
		MasterAudio.FireCustomEvent(SoundEvents.levelWon);
		portalInActive.gameObject.SetActive(false);
		portalActive.gameObject.SetActive(true);
	}
}
