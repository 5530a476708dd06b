// Stand-in for the HUDText plug-in (not in this repository): the texts it is asked to float, for the host to print.
using UnityEngine;
using System.Collections.Generic;

public class HUDText : MonoBehaviour
{
	public static List<string> Shown = new List<string>();	// every text added; the host prints and clears it

	public void Add(object text, Color c, float stayDuration)
	{
		Shown.Add(text != null ? text.ToString() : "");
	}
}
