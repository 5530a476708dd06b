/*
 * Waits delay seconds from Awake, then loads the Tutorial scene if the tutorialdone PlayerPrefs
 * key has never been set, otherwise MainMenu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Launch level when everything is loaded
/// </summary>
public class BootUP : MonoBehaviour
{
	public float delay = 2;
#region Start/Initialize/Feedback
	void Awake ()
	{
		StartCoroutine(ChooseLevelToLoad(delay));
	}
#endregion

	private IEnumerator ChooseLevelToLoad(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		// Only the key's presence is checked, not its stored value.
		if(!PlayerPrefs.HasKey("tutorialdone"))
		{
			Application.LoadLevel("Tutorial");
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
