// Stand-in for Unity IAP (UnityEngine.Purchasing): the store the game buys through. Not the real
// service and no billing: the store initialises with exactly the products the game configured, each
// priced from the stand-in's catalogue (StoreCatalogue), and answers every purchase declined (user
// cancelled), unless a test's own call approved the next one (UnityStandIn.StoreStandIn). Answers
// come on a later frame, as the real store's do.
using System;
using System.Collections.Generic;
using StandInSupport;
using UnityStandIn;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1,
        Subscription = 2
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        ExistingPurchasePending,
        UserCancelled
    }

    public interface IPurchasingModule
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IStoreExtension
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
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
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule instance;

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null)
            {
                instance = new StandardPurchasingModule();
            }
            return instance;
        }
    }

    /// <summary>What the game tells the store before it initialises: its products and settings.</summary>
    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> products = new List<ProductDefinition>();
        readonly GooglePlayConfiguration google = new GooglePlayConfiguration();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (google is T)
            {
                return (T)(object)google;
            }
            throw new ArgumentException("The store stand-in has no configuration " + typeof(T).Name);
        }

        /// <summary>Adds a product; the same id again replaces the first.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }

        internal List<ProductDefinition> Definitions
        {
            get { return products; }
        }

        sealed class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            /// <summary>Not kept: the stand-in store signs nothing with it.</summary>
            public void SetPublicKey(string key)
            {
            }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers on a later frame: OnInitialized with a controller holding the configured products,
        /// or OnInitializeFailed when nothing was configured.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null || builder == null)
            {
                throw new ArgumentNullException(listener == null ? "listener" : "builder");
            }
            List<ProductDefinition> definitions = new List<ProductDefinition>(builder.Definitions);
            StandInDispatcher.NextFrame("UnityPurchasing.Initialize", () =>
            {
                if (definitions.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                List<Product> products = new List<Product>();
                foreach (ProductDefinition d in definitions)
                {
                    products.Add(new Product(d));
                }
                StoreController controller = new StoreController(listener, new ProductCollection(products));
                listener.OnInitialized(controller, new ExtensionProvider());
            });
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    /// <summary>
    /// The store's price of a product, from the stand-in's catalogue, in US dollars; empty for a
    /// product the store does not sell.
    /// </summary>
    public class ProductMetadata
    {
        readonly decimal? price;

        internal ProductMetadata(decimal? price)
        {
            this.price = price;
        }

        public string localizedPriceString
        {
            get { return price.HasValue ? "$" + price.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : string.Empty; }
        }

        public string isoCurrencyCode
        {
            get { return price.HasValue ? "USD" : string.Empty; }
        }

        public decimal localizedPrice
        {
            get { return price ?? 0m; }
        }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(StoreCatalogue.Price(definition.id));
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        /// <summary>Only a product the store's catalogue lists can be bought.</summary>
        public bool availableToPurchase
        {
            get { return StoreCatalogue.Price(definition.id).HasValue; }
        }

        /// <summary>The receipt JSON of the last purchase of this product, or null.</summary>
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products.ToArray(); }
        }

        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    sealed class StoreController : IStoreController
    {
        readonly IStoreListener listener;
        readonly ProductCollection collection;
        bool purchasing;

        internal StoreController(IStoreListener listener, ProductCollection collection)
        {
            this.listener = listener;
            this.collection = collection;
        }

        public ProductCollection products
        {
            get { return collection; }
        }

        /// <summary>
        /// Declined (user cancelled) on a later frame, unless a test approved the next purchase:
        /// then the product gets a receipt and ProcessPurchase is called with it.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (purchasing)
            {
                StandInDispatcher.NextFrame("IAP purchase", () => listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            purchasing = true;
            bool approved = StoreStandIn.TakeApproval();
            StandInDispatcher.NextFrame("IAP purchase", () =>
            {
                purchasing = false;
                if (!approved)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    return;
                }
                string transaction = StoreStandIn.NextTransactionId();
                product.transactionID = transaction;
                product.receipt = StoreStandIn.Receipt(product, transaction);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }
    }

    sealed class ExtensionProvider : IExtensionProvider
    {
        readonly AppleExtensions apple = new AppleExtensions();

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (apple is T)
            {
                return (T)(object)apple;
            }
            return default(T);
        }

        sealed class AppleExtensions : IAppleExtensions
        {
            /// <summary>Nothing was bought before: answers true on a later frame, no purchases.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                StandInDispatcher.NextFrame("IAP restore", () =>
                {
                    if (callback != null)
                    {
                        callback(true);
                    }
                });
            }
        }
    }

    /// <summary>The Google Play purchase in a Unity IAP receipt; the game reads none of its parts.</summary>
    public class GooglePurchaseData
    {
        public GooglePurchaseData(string receipt)
        {
        }
    }
}
