using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This is a client interface for communicating with the SDK to display an ad. The design will
    /// be subjected to change so should not be used in client code.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Called to create a banner view.
        /// </summary>
        void CreateBannerView(
            string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad into banner view.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner view on the screen. If it's called before the onLoaded is triggered, nothing
        /// happens.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroy the banner. Call this when the BannerView object is no longer needed.
        /// </summary>
        void DestroyBannerView();
    }
}
