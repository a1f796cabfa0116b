//Stand-in for the ad banner observer plug-in, not the plug-in: it shows no banner.
public static class AdBannerObserver
{
	//banner size in pixels
	public struct BannerSize
	{
		public int m_iWidth;
		public int m_iHeight;

		public BannerSize(int iWidth, int iHeight)
		{
			m_iWidth = iWidth;
			m_iHeight = iHeight;
		}
	}

	public static BannerSize BS_320x50()
	{
		return new BannerSize(320, 50);
	}

	//(unit id, test device, screen corner, size, refresh seconds): nothing is shown
	public static void SetBanner(string strUnitID, string strTestDevice, string strPosition, BannerSize size, float fRefreshTime)
	{
	}
}
