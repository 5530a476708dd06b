using UnityEngine;

/// <summary>
/// Button handlers for NGUI, wired up in the inspector.
/// </summary>
public class MenuCommands : MonoBehaviour
{
	public GameObject[] showWindow;			//the windows to show when 'ShowUIPanel' is called
	public GameObject[] hideWindow;			//the windows to hid when 'HideUIPanel' is called

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	//'assign'able - on button pres show anythig that has been added on list and when done/not used hide it again by calling 'HideUIPanel'
	public void ShowUIPanel()
	{
		// Every entry must be assigned, or SetActive throws partway through the list.
		for (int i = 0; i < showWindow.Length; i++) {
			showWindow[i].SetActive(true);
		}
	}
	
	//'assign'able - on button pres hide anythig that has been added on list and when done/not used show it again by calling 'ShowUIPanel'
	public void HideUIPanel()
	{
		for (int i = 0; i < hideWindow.Length; i++) {
			hideWindow[i].SetActive(false);
		}
	}

	//'assign' - pause the in game action
	public void PauseGame()
	{
		GameObject.FindWithTag ("GameController").GetComponent<GameManager> ().PauseGame (true);
	}
	
	//'assign' - unpause the in game action
	public void UnPauseGame()
	{
		GameObject.FindWithTag ("GameController").GetComponent<GameManager> ().PauseGame (false);
	}
	
	//'assign' - level up the world (called from world selection menu)
	public void UpgradeWorld()
	{
		WorldState.get.UpgradeWorld();
	}
	
	//'assign' - sets all saves into its original state (beginning)
	public void DeleteSaves()
	{
		// Every PlayerPrefs key is erased, including soul stone saves and weapon levels. The scene
		// is then reloaded so all objects read fresh values.
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(Application.loadedLevelName);
	}	

	//Useful in testing
	//developer only
	//'assign' - upgrades one handed weapon to increase its level
	public void AddLevelToOneHanded()
	{
		// A level-up is saved at once so it survives a reload.
		GameManager gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager> ();
		gameManager.currentOneHanded.LevelUP ();
		gameManager.SaveWeapon (gameManager.currentOneHanded);
	}
	
	//developer only
	//'assign' - upgrades two handed weapon to increase its level
	public void AddLevelToTwoHandes()
	{
		GameManager gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager> ();
		gameManager.currentTwoHanded.LevelUP();
		gameManager.SaveWeapon (gameManager.currentTwoHanded);
	}
	
	//developer only
	//'assign' - upgrades melee weapon to increase its level
	public void AddLevelToMelee()
	{
		GameManager gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager> ();
		gameManager.currentMelee.LevelUP();
		gameManager.SaveWeapon (gameManager.currentMelee);
	}	
	
	//developer only
	//'assign' - gives player a bunch of money
	public void GiveMoney()
	{
		GameManager gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager> ();
		gameManager.AddMoney (10000);
	}
}
