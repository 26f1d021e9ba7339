/*
 * Shows an ad through the scene's ShowAdsNew.
 */
using IxlaVel.Gaming.Engine.Ads;

namespace ZalraVio.Gaming.Engine.Ads
{
	public static class _AdsManager
	{
		public static void ShowAds(AdsPlaceArea placeArea, AdsType type)
		{
			ShowAdsNew._instance.ShowAd();
		}
	}
}
