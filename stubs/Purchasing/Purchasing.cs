// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing): a store that declines every purchase unless a test approves.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        internal readonly Dictionary<string, Product> all = new Dictionary<string, Product>();

        public Product WithID(string id)
        {
            return all.TryGetValue(id, out Product p) ? p : null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreStandIn(listener);
            foreach (ProductDefinition d in builder.products)
            {
                StoreStandIn.Prices.TryGetValue(d.id, out string price);
                store.products.all[d.id] = new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = price ?? "" } };
            }
            listener.OnInitialized(store, null);
        }
    }

    /// <summary>
    /// The store itself. It answers unpaid: only a test's own call sets Approves, and only a test sets Prices.
    /// </summary>
    public class StoreStandIn : IStoreController
    {
        public static bool Approves;
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        readonly IStoreListener listener;

        internal StoreStandIn(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products { get; } = new ProductCollection();

        public void InitiatePurchase(Product product)
        {
            if (Approves)
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        internal static void Clear()
        {
            Approves = false;
            Prices.Clear();
        }
    }
}
