// Stand-in for GoogleMobileAds.Api.AdSize of the Google Mobile Ads plug-in.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);

		public int Width;
		public int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}
}
