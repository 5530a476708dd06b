/*
 * Scrolls this object along x by the current player character's horizontal distance from where it
 * stood at Start, divided by delay. For example, if the player moves 10 units and delay is 5, x
 * becomes 2 with followCam or -2 without; y and z stay fixed.
 */
using UnityEngine;

public class BackgroundParallaxAlt : MonoBehaviour
{
	public float delay;
	public bool followCam = false;
	private GameManager gameManager;
	private Transform player;
	private float startX;
	private Vector3 previousCamPos;
	
#region Start/Initialize/Feedback
	void Awake()
	{
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager>();
	}

	void Start()
	{
		startX = gameManager.currentPlayerChar.transform.position.x;
		player = gameManager.currentPlayerChar.transform;
	}

	void Update()
	{
		if (followCam)
			transform.position = new Vector3 ((player.position.x - startX) / delay, transform.position.y, transform.position.z);
		else
			transform.position = new Vector3 ((startX - player.position.x) / delay, transform.position.y, transform.position.z);
	}

#endregion
}
