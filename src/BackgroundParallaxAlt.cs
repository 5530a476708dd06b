using UnityEngine;

public class BackgroundParallaxAlt : MonoBehaviour
{
	public float delay;
	public bool followCam = false;
	private GameManager gameManager;
	private Transform camera;
	private float camPos;
	private Vector3 previousCamPos;
	
#region Start/Initialize/Feedback
	void Awake()
	{
		gameManager = GameObject.FindWithTag ("GameController").GetComponent<GameManager>();
	}

	void Start()
	{
		camPos = gameManager.currentPlayerChar.transform.position.x;
		// The reference point is the player character's transform, not a camera.
		camera = gameManager.currentPlayerChar.transform;
	}

	void Update()
	{
		if (followCam)
			transform.position = new Vector3 ((camera.position.x - camPos) / delay, transform.position.y, transform.position.z);
		else
			transform.position = new Vector3 ((camPos - camera.position.x) / delay, transform.position.y, transform.position.z);
	}

#endregion
}
