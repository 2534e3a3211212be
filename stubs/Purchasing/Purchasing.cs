// Stand-in for Unity IAP (namespaces UnityEngine.Purchasing and UnityEngine.Purchasing.Security),
// a billing stand-in: Initialize answers OnInitialized with the products the builder added (title
// made from the product id, no price from a store), and every purchase answers unpaid
// (OnPurchaseFailed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IExtensionProvider { }
    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }
    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }
    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>
        /// receipt has no setter, so it is always null here, whereas a purchased Unity product
        /// carries its store receipt.
        /// </summary>
        public string receipt { get; }
    }
    public class ProductCollection
    {
        public Product[] all { get; internal set; }
    }
    // Only a paid purchase brings these; the stand-in never pays.
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        class GooglePlayConfiguration : IGooglePlayConfiguration { public void SetPublicKey(string key) { } }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        /// <summary>
        /// Every T gets the Google Play configuration, so a T that it does not implement throws
        /// InvalidCastException; Unity returns the store extension asked for.
        /// </summary>
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)new GooglePlayConfiguration(); }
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
            Product[] all = builder.products.Select(d => new Product
            {
                definition = d,
                metadata = new ProductMetadata { localizedTitle = d.id, localizedDescription = "", isoCurrencyCode = "", localizedPrice = 0m, localizedPriceString = "" }
            }).ToArray();
            // Answers OnInitialized at once, inside Initialize, and never calls
            // OnInitializeFailed; Unity IAP answers later, once the store replies, and may report
            // a failure.
            listener.OnInitialized(new Controller(listener, all), new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class Controller : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; private set; }
            public Controller(IStoreListener l, Product[] all) { listener = l; products = new ProductCollection { all = all }; }

            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Receipt validator: only declared (the scripts keep a field of it); it validates nothing.
    public class CrossPlatformValidator
    {
    }
}
