// Stand-in for the MasterAudio plug-in (not in this repository): custom sound events play nothing and are recorded.
using System.Collections.Generic;

public static class MasterAudio
{
	public static List<string> Fired = new List<string>();	// names of the custom events fired; the host prints and clears it

	public static void FireCustomEvent(string customEventName)
	{
		Fired.Add(customEventName);
	}
}
