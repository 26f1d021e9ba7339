/*
 * The scene's ad shower, reached through _instance. ShowAd shows a full-screen ad unless the
 * player bought ad removal.
 */
using UnityEngine;

public class ShowAdsNew : MonoBehaviour
{
	public static ShowAdsNew _instance;

	void Awake()
	{
		_instance = this;
	}

	public void ShowAd()
	{
		if (PlayerPrefs.GetInt("removeads") != 1)
		{
			FuseBoxxInit.ShowAds();
		}
	}

	public void ShowMoreGames()
	{
		FuseAPI.ShowAd();
	}
}
