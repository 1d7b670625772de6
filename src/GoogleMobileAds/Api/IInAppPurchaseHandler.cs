namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implemented by the game. IsValidPurchase should return true only when AndroidPublicKey is
    /// non-null, since Android purchases are not approved without the key. OnInAppPurchaseFinished
    /// receives the result afterwards.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when an InAppPurchase returns from the AdListener.OnAppEvent method.
        /// </summary>
        /// <param name="result">The result object for the In-App Purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called when an InAppPurchase for android is invoked. Return ture if the sku specifed by
        /// the ad is valid. This method returns ture only if AndroidPublicKey is nonnull.
        /// </summary>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// In app billing requires a public key which is defined in the developer console. If this
        /// is defined, payments frome IsValidPurchase will be appproved during the offerwall
        /// process. Otherwise, they are not approved. Refer to the In-App Billing Guide for more
        /// information: https://developer.android.com/google/play/billing/billing_admin.html
        ///
        /// NOTE: This property is used only for Android platform.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
