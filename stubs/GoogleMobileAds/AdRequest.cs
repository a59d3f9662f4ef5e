// Stand-in for GoogleMobileAds.Api.AdRequest of the Google Mobile Ads plug-in: a request made
// with its Builder; it carries nothing.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
