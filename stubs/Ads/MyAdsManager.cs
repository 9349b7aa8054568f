// Stand-in for the ad service's MyAdsManager, not the service: no ad network is reached, it only
// records that the banner was asked for.
public static class MyAdsManager
{
	public static int bannerRequests;

	public static void ShowBanner ()
	{
		bannerRequests++;
	}
}
