// Stand-in for the HUDText plug-in (not in this repository): floating texts kept on screen for their stay duration.
using UnityEngine;
using System.Collections.Generic;

public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public string text;
		public Color color;
		public float timeLeft;
	}

	public static List<string> Shown = new List<string>();	// every text added; the host prints and clears it

	public List<Entry> list = new List<Entry>();

	public void Add(object text, Color c, float stayDuration)
	{
		Entry entry = new Entry();
		entry.text = text != null ? text.ToString() : "";
		entry.color = c;
		entry.timeLeft = stayDuration;
		list.Add(entry);
		Shown.Add(entry.text);
	}

	void Update()
	{
		for (int i = list.Count - 1; i >= 0; i--)
		{
			list[i].timeLeft -= Time.deltaTime;
			if (list[i].timeLeft <= 0f)
				list.RemoveAt(i);
		}
	}
}
