namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user gender.
    ///
    /// To use this feature, update your AdMob settings to allow personalized ads.
    /// Android: http://developer.android.com/google/play/ads-attribution.html
    /// iOS: https://developers.google.com/mobile-ads-sdk/docs/admob/ios/ios7#personalized_ads
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value 0.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
