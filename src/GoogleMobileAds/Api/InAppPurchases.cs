/*
 * Declares the public ad and purchase API types: enums for banner position, gender and purchase
 * outcome, plus interfaces through which a custom processor handles a purchase and records its
 * resolution, or a default processor checks a SKU, supplies an Android public key and finishes
 * completed purchases.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    };
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    };
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    };
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }
    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
    public interface IDefaultInAppPurchaseProcessor
    {
        string AndroidPublicKey { get; }

        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }
}
