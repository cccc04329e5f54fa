// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that answers unpaid. Initialisation fails with
// PurchasingUnavailable on the next frame, so no store controller is handed over and no product is ever bought.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined,
        DuplicateTransaction, Unknown
    }

    public enum PurchaseProcessingResult { Pending = 1 }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    // never made headless (no purchase goes through): the members the purchase code reads
    public class ProductDefinition
    {
        public string id { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public string receipt { get; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) { return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            EngineLoop.NextFrame(() => listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable));
        }
    }
}
