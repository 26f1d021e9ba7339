/*
 * Stand-in for a third-party analytics and interstitial-ad SDK. Events print as "[analytics]" lines, ads as "[ad]"
 * lines; a session starts at once and an ad is always available and closes at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class FuseAPI
{
	public static event Action SessionStartReceived;
	public static event Action<int, int> AdAvailabilityResponse;
	public static event Action AdWillClose;

	public static void StartSession(string gameID)
	{
		Console.WriteLine("[analytics] session start " + gameID);
		if (SessionStartReceived != null) SessionStartReceived();
	}

	// Prints "NAME key=value,..." with the keys in order, so a run prints the same line every time.
	public static void RegisterEvent(string name, Hashtable values)
	{
		List<string> pairs = new List<string>();
		foreach (DictionaryEntry e in values)
		{
			pairs.Add(e.Key + "=" + e.Value);
		}
		pairs.Sort(StringComparer.Ordinal);
		Console.WriteLine("[analytics] " + name + " " + string.Join(",", pairs));
	}

	public static void CheckAdAvailable()
	{
		Console.WriteLine("[ad] available");
		if (AdAvailabilityResponse != null) AdAvailabilityResponse(1, 0);
	}

	public static void ShowAd()
	{
		Console.WriteLine("[ad] interstitial");
		if (AdWillClose != null) AdWillClose();
	}
}
