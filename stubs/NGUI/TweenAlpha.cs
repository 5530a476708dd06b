// Stand-in for NGUI's TweenAlpha (the NGUI plug-in is not in this repository): fades the alpha of the widget on its object over time.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;

	float factor;		// 0 = at from, 1 = at to
	bool playing;		// heading back to from

	// Goes back from where the tween is; one that already stands at from starts over from to.
	public void PlayReverse()
	{
		if (factor <= 0f)
			factor = 1f;
		playing = true;
		Sample();
	}

	void Update()
	{
		if (!playing)
			return;
		factor -= duration > 0f ? Time.deltaTime / duration : 1f;
		if (factor <= 0f)
		{
			factor = 0f;
			playing = false;
		}
		Sample();
	}

	void Sample()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = from + (to - from) * factor;
	}
}
