/*
 * Slows or freezes game time. StartTimeFreeze records a real-time start and launches a coroutine
 * that sets Time.timeScale after an optional delay. Update restores scale 1 once the duration has
 * passed in real time. The static get field points to the last instance that started.
 */
using UnityEngine;
using System.Collections;

public class FreezeTime : MonoBehaviour {

    private bool freezing = false;
    private float savedTime;
    private float freezeDuration;
    public static FreezeTime get;

    void Start()
    {
        get = this;
    }


	// Update is called once per frame
	void Update ()
    {
        // The duration counts from the StartTimeFreeze call, so any delay is taken out of the
        // frozen time.
        if(freezing && Time.realtimeSinceStartup > (savedTime + freezeDuration))
        {
            StopFreeze();
        }
	}


    /// <summary>
    /// Freezes the time for duration at certain freezescale
    /// </summary>
    /// <param name="_freezeScale"></param>
    /// <param name="_freezeDuration"></param>
    /// <param name="_delay"></param>
    public void StartTimeFreeze(float _freezeScale, float _freezeDuration, float _delay = 0f)
    {
        savedTime = Time.realtimeSinceStartup;
        freezeDuration = _freezeDuration;
        StartCoroutine(Freeze(_delay, _freezeScale));
    }

    IEnumerator Freeze(float _delay, float _freezeScale)
    {
        yield return new WaitForSeconds(_delay);
        Time.timeScale = _freezeScale;
        freezing = true;
    }

    private void StopFreeze()
    {
        Time.timeScale = 1f;
        savedTime = 0f;
        freezing = false;
    }
}
