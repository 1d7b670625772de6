namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Call FinishPurchase after handling ProductId to mark the purchase processed.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Indicates the purchase has been processed.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the associated product Id.
        /// </summary>
        string ProductId { get; }
    }
}
