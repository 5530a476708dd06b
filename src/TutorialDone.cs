/*
 * Marks the tutorial as done in PlayerPrefs the first time this object wakes.
 */
using UnityEngine;

public class TutorialDone : MonoBehaviour {

	void Awake () {
        if(!PlayerPrefs.HasKey("tutorialdone"))
        {
            PlayerPrefs.SetInt("tutorialdone", 1);
        }
	}
}
