//Stand-in for the ad banner observer plug-in, not the plug-in: it shows no banner.
public static class AdBannerObserver
{
	//banner size (the game only passes it on to SetBanner)
	public struct BannerSize
	{
	}

	public static BannerSize BS_320x50()
	{
		return new BannerSize();
	}

	//(unit id, test device, screen corner, size, refresh seconds): nothing is shown
	public static void SetBanner(string strUnitID, string strTestDevice, string strPosition, BannerSize size, float fRefreshTime)
	{
	}
}
