// Stand-in for the Google Mobile Ads SDK: a banner client that fetches no ad and only records
// whether the banner is shown.
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public class DummyClient : IGoogleMobileAdsBannerClient
    {
        public static bool Shown { get; private set; }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>A loaded banner shows, as the SDK's does.</summary>
        public void LoadAd(AdRequest request)
        {
            Shown = true;
        }

        public void ShowBannerView()
        {
            Shown = true;
        }

        public void HideBannerView()
        {
            Shown = false;
        }

        public void DestroyBannerView()
        {
            Shown = false;
        }
    }
}
