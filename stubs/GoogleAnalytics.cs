// Plain stand-in for the Google Analytics plug-in: logs each screen it is told of.
using UnityEngine;

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string name)
	{
		Debug.Log("screen: " + name);
	}
}
