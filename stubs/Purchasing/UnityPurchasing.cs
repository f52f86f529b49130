// Stand-in for Unity IAP's set-up and store: no billing service here; it initialises at once with
// the products added, answers every purchase as declined (unpaid), and restores nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace UnityEngine.Purchasing
{
    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class MacAppStore
    {
        public const string Name = "MacAppStore";
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    // Store-specific ids of a product; there is no store here, so they are only kept.
    public class IDs : IEnumerable
    {
        private readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, string store)
        {
            ids.Add(new KeyValuePair<string, string>(store, id));
        }

        public IEnumerator GetEnumerator()
        {
            return ids.GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : class
        {
            return new AppleConfiguration() as T;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // storeIDs is ignored here; Unity IAP uses them as the product's id on each store.
            return AddProduct(id, type);
        }

        private class AppleConfiguration : IAppleConfiguration
        {
            public string appReceipt
            {
                get { return ""; }
            }

            public bool canMakePayments
            {
                get { return false; }
            }
        }
    }

    public static class UnityPurchasing
    {
        // Only tests set this: when true the stand-in store is paid for each purchase.
        public static bool payForTests;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.definitions)
            {
                products.Add(new Product(definition));
            }
            // OnInitialized is called before Initialize returns here; in Unity IAP it comes later,
            // once the store answers.
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products.ToArray())), new Extensions());
        }

        internal static void Reset()
        {
            payForTests = false;
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (!payForTests)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString();
                Dictionary<string, string> receipt = new Dictionary<string, string>();
                receipt["ProductID"] = product.definition.id;
                receipt["TransactionID"] = product.transactionID;
                product.receipt = JsonMapper.ToJson(receipt);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        private class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : class
            {
                return this as T;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
