// Stand-in for NGUI's UIScrollView (the NGUI plug-in is not in this repository): ResetPosition scrolls back to the start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool startKnown;
	Vector3 startPosition;

	void Awake()
	{
		RememberStart();
	}

	// Puts the view back where it was at Awake (or at the first call, if that came first).
	public void ResetPosition()
	{
		RememberStart();
		transform.localPosition = startPosition;
	}

	void RememberStart()
	{
		if (startKnown)
			return;
		startPosition = transform.localPosition;
		startKnown = true;
	}
}
