/*
 * Where an ad is asked for and which kind, as _AdsManager.ShowAds takes them.
 */
namespace IxlaVel.Gaming.Engine.Ads
{
	public enum AdsPlaceArea
	{
		MainMenu
	}

	public enum AdsType
	{
		FullScreen
	}
}
