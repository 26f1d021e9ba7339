/*
 * Shows an ad through the scene's ShowAdsNew, when there is one.
 */
using IxlaVel.Gaming.Engine.Ads;

namespace ZalraVio.Gaming.Engine.Ads
{
	public static class _AdsManager
	{
		public static void ShowAds(AdsPlaceArea placeArea, AdsType type)
		{
			if (ShowAdsNew._instance != null)
			{
				ShowAdsNew._instance.ShowAd();
			}
		}
	}
}
