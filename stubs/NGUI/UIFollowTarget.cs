// Stand-in for NGUI's UIFollowTarget (the NGUI plug-in is not in this repository): keeps its UI object over a target of the game world on screen.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;

	void Start()
	{
		if (gameCamera == null)
			gameCamera = Camera.main;
		if (uiCamera == null)
		{
			Camera[] cameras = FindObjectsOfType(typeof(Camera)) as Camera[];
			for (int i = 0; cameras != null && i < cameras.Length; i++)
			{
				if ((cameras[i].cullingMask & (1 << gameObject.layer)) != 0)
				{
					uiCamera = cameras[i];
					break;
				}
			}
			if (uiCamera == null)
				uiCamera = Camera.main;
		}
	}

	void LateUpdate()
	{
		if (target == null || gameCamera == null || uiCamera == null)
			return;
		Vector3 screen = gameCamera.WorldToScreenPoint(target.position);
		Vector3 position = uiCamera.ScreenToWorldPoint(screen);
		position.z = 0f;
		transform.position = position;
	}
}
