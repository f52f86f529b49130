// Stand-in for Unity IAP's product types and listener interfaces: plain data, no billing service.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Every product is available here; in Unity IAP this is false when the store does not
            // offer the product.
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class ProductCollection
    {
        private readonly Product[] all;

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleConfiguration
    {
        string appReceipt { get; }
        bool canMakePayments { get; }
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(System.Action<bool> callback);
    }
}
