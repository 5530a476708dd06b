// Stand-in for NGUI's TweenAlpha (the NGUI plug-in is not in this repository): fades the alpha of the widget on its object over time.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;

	float factor;		// 0 = at from, 1 = at to
	int direction;		// 1 forward, -1 reverse, 0 not playing

	public void PlayForward()
	{
		Play(1);
	}

	public void PlayReverse()
	{
		Play(-1);
	}

	// Goes on from where the tween is; one that already stands at the end it heads for starts over from the other end.
	void Play(int _direction)
	{
		if (_direction > 0 && factor >= 1f)
			factor = 0f;
		else if (_direction < 0 && factor <= 0f)
			factor = 1f;
		direction = _direction;
		Sample();
	}

	void Update()
	{
		if (direction == 0)
			return;
		factor += duration > 0f ? direction * Time.deltaTime / duration : direction;
		if (factor >= 1f || factor <= 0f)
		{
			factor = factor >= 1f ? 1f : 0f;
			direction = 0;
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
