namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the banner positions where the BannerView will be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The BannerView object will be displayed at the top of the screen starting at the
        /// horizontal center of the device's screen.
        /// </summary>
        Top,

        /// <summary>
        /// The BannerView object will be displayed at the bottom of the screen starting at the
        /// horizontal center of the device's screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The BannerView object will be displayed starting at the left boundary of the device's
        /// screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The BannerView object will be displayed starting at the right boundary of the textView.
        /// </summary>
        TopRight,

        /// <summary>
        /// The BannerView object will be displayed starting at the left boundary of the device's
        /// screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The BannerView object will be displayed starting at the right boundary of the textView.
        /// </summary>
        BottomRight,
    }
}
