using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for listening to app events from the Google Mobile Ads SDK.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// This method is invoked after an in-app purchase completes.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// This method is only called on Android, and checks whether the offerwall platform is
        /// authorized to carry out this purchase.
        /// </summary>
        /// <returns><c>true</c>, if purchase is valid, <c>false</c> otherwise.</returns>
        bool FireIsValidPurchase(string sku);
    }
}
