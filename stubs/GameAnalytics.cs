// Stand-in for the GameAnalytics SDK (not in this repository): design events are sent nowhere and recorded as "name=value".
using System.Collections.Generic;
using System.Globalization;

public class GA
{
	public static List<string> Events = new List<string>();	// "name=value" of each design event; the host prints and clears it

	public static class API
	{
		public static GA_Design Design = new GA_Design();
	}
}

public class GA_Design
{
	public void NewEvent(string eventName, float value)
	{
		GA.Events.Add(eventName + "=" + value.ToString(CultureInfo.InvariantCulture));
	}
}
