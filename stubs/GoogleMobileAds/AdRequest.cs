// Stand-in for the Google Mobile Ads SDK: an ad request carries nothing here, since no ad is fetched.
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
