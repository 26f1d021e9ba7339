/*
 * Stand-in for a third-party Android plugin's banner ads. Each call that changes the banner prints an "[ad]" line.
 */
using System;

public enum AdMobAndroidAd
{
	smartBanner
}

public enum AdMobAdPlacement
{
	BottomCenter
}

public static class AdMobAndroid
{
	static bool hidden;

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		hidden = false;
		Console.WriteLine("[ad] banner " + type + " at " + placement);
	}

	public static void hideBanner(bool shouldHide)
	{
		if (hidden != shouldHide)
		{
			hidden = shouldHide;
			Console.WriteLine("[ad] banner " + (shouldHide ? "hidden" : "shown"));
		}
	}

	public static void destroyBanner()
	{
		Console.WriteLine("[ad] banner destroyed");
	}
}
