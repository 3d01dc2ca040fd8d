// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: it answers unpaid. The
// store knows the products it was given, with no listing and so no prices, and every purchase
// fails, unless a test's own call to StandInStore.CompletePurchase makes one succeed.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { }

    public class ProductDefinition { public string id; public ProductType type; }
    public class ProductMetadata { public string localizedPriceString = ""; }
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        Product WithID(string id);
        void InitiatePurchase(string productId);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance() { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition { id = id, type = type }); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore.store = new StandInStore(listener, builder.products);
            listener.OnInitialized(StandInStore.store);
        }
    }

    /// <summary>The billing stand-in: unpaid. It has no listing, so no prices; a purchase fails.</summary>
    public class StandInStore : IStoreController
    {
        internal static StandInStore store;
        readonly IStoreListener listener;
        readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
        internal StandInStore(IStoreListener listener, List<ProductDefinition> defs)
        {
            this.listener = listener;
            foreach (ProductDefinition d in defs)
                products[d.id] = new Product { definition = d, metadata = new ProductMetadata() };
        }
        public Product WithID(string id) { Product p; return products.TryGetValue(id, out p) ? p : null; }
        public void InitiatePurchase(string productId)
        {
            Product p = WithID(productId);
            listener.OnPurchaseFailed(p, p == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
        }
        /// <summary>For a test's own call only: the store reports the product as paid.</summary>
        public static bool CompletePurchase(string productId)
        {
            Product p = store == null ? null : store.WithID(productId);
            if (p == null) return false;
            store.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            return true;
        }
        public static void Reset() { store = null; }
    }
}
