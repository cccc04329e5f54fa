// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that answers unpaid. Initialisation fails with
// PurchasingUnavailable on the next frame; only a test's own call to the stand-in-only switches below changes that.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined,
        DuplicateTransaction, Unknown
    }

    public enum PurchaseProcessingResult { Complete, Pending }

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
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; private set; }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }

        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // stand-in only, for tests: the store initialises (a controller is handed over); purchases still fail
        public static bool TestStoreInitializes { get; set; }

        // stand-in only, for tests: with TestStoreInitializes, a purchase goes to ProcessPurchase with a test receipt
        public static bool TestPurchasesSucceed { get; set; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            EngineLoop.NextFrame(() =>
            {
                if (TestStoreInitializes) listener.OnInitialized(new Store(listener, builder), new Extensions());
                else listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
            });
        }

        class Extensions : IExtensionProvider
        {
        }

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            readonly List<Product> products = new List<Product>();

            internal Store(IStoreListener listener, ConfigurationBuilder builder)
            {
                this.listener = listener;
                foreach (ProductDefinition d in builder.products) products.Add(new Product(d));
            }

            public void InitiatePurchase(string productId)
            {
                Product p = products.Find(x => x.definition.id == productId);
                if (p == null) EngineLoop.NextFrame(() => listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable));
                else InitiatePurchase(p);
            }

            public void InitiatePurchase(Product product)
            {
                EngineLoop.NextFrame(() =>
                {
                    if (!TestPurchasesSucceed)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                        return;
                    }
                    product.transactionID = Guid.NewGuid().ToString("N");
                    product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }

            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}
