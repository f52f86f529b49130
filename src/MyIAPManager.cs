using System;
using System.Collections.Generic;
using System.Net.Mime;

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Builds the store catalog from the static purchaseIDController array and routes each completed
/// purchase using the flags and currentPurchaseID set by the last buy call. These are single
/// fields, so only one pending purchase is tracked at a time.
/// </summary>
public class MyIAPManager : MonoBehaviour, IStoreListener
{
    private CrossPlatformValidator validator;
    string m_LastTransationID;
    string m_LastReceipt;

    private IStoreController controller;
    private IExtensionProvider extensions;

    [SerializeField]
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    [SerializeField]
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    public static string kProductIDSubscription = "subscription";

    string currentPurchaseID;
    int coinsToAdd;
    /// <summary>
    /// Must be assigned before Start runs; product registration, the typed lists and every lookup
    /// index into it.
    /// </summary>
    public static PurchaseID_Controller[] purchaseIDController;
    public static string currentPurchaseIDs;
    int itemtypeIndex;
    bool isGoldPurchase;
    bool isCashPurchase;
    bool isremoveAds;
    bool isUnlockAll;
	bool inAppPack;

	public List<PurchaseID_Controller> goldList = new List<PurchaseID_Controller>();
	public List<PurchaseID_Controller> cashList = new List<PurchaseID_Controller>();
	public List<PurchaseID_Controller> packList = new List<PurchaseID_Controller>();

	/// <summary>
	/// Holds the pack index from InAppPack until ProcessPurchase uses it; it is -1 until InAppPack
	/// is called.
	/// </summary>
	int packNum = -1;
    public void Start()
    {
		
		DontDestroyOnLoad(this.gameObject);

      
		var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        var appleConfig = builder.Configure<IAppleConfiguration>();
        var receipt = appleConfig.appReceipt;
        var canMakePayments = appleConfig.canMakePayments;

        for (int i = 0; i < purchaseIDController.Length; i++)
        {
            builder.AddProduct(purchaseIDController[i].purchaseID, purchaseIDController[i].purchaseableType);
        }

        // One generic subscription ID is mapped to a separate store ID for Google Play and for the
        // Mac App Store.
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs
        {
            { kProductNameGooglePlaySubscription, GooglePlay.Name },
            { kProductNameAppleSubscription, MacAppStore.Name }
        });

        UnityPurchasing.Initialize(this, builder);
        // The typed lists are filled five seconds later. GoldInApp, CashInApp and InAppPack index
        // into them, so calling these earlier throws.
        Invoke("getSpecificItemList", 5);
    }


	/// <summary>
	/// Keeps catalog order within each type, so list index n is the n-th entry of that type. For
	/// example, catalog entries Gold, Cash, Gold give goldList index 0 for entry 0 and index 1 for
	/// entry 2.
	/// </summary>
	private void getSpecificItemList()
	{
		for (int i = 0; i < purchaseIDController.Length; i++) {
			
			if (purchaseIDController [i].itemType == ItemType.Gold)
				goldList.Add (purchaseIDController [i]);
		}
		for (int i = 0; i < purchaseIDController.Length; i++) {

			if (purchaseIDController [i].itemType == ItemType.Cash)
				cashList.Add (purchaseIDController [i]);
		}
		for (int i = 0; i < purchaseIDController.Length; i++) {

			if (purchaseIDController [i].itemType == ItemType.Pack)
				packList.Add (purchaseIDController [i]);
		}
	}

    /// <summary>
    /// IsInitialized is true only after both references are stored here.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        // On initialization complete, proceed with restoring purchases
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {

            if (result)
            {
                // This does not mean anything was restored,
                // merely that the restoration process succeeded.
                Debug.Log("Result for restoration started is true");
            }
            else
            {
                // Restoration failed
            }
        });
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded.
    }

    /// <summary>
    /// Content is granted only when the receipt validates and the product matches the last
    /// requested ID. Complete is returned on every path, so the store treats each delivered
    /// transaction as finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        bool validPurchase = true;

        m_LastTransationID = e.purchasedProduct.transactionID;
        m_LastReceipt = e.purchasedProduct.receipt;

        
            // Receipts are checked against the Google Play and Apple tangle data and
            // Application.identifier; a failing receipt throws IAPSecurityException, which is
            // caught below.
            validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
                              AppleTangle.Data(),
                              Application.identifier);

            try
            {
                // On Google Play, result has a single product ID.
                // On Apple stores, receipts contain multiple products.
                var result = validator.Validate(e.purchasedProduct.receipt);
                // For informational purposes, we list the receipt(s)
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    Debug.Log(productReceipt.productID);
                    Debug.Log(productReceipt.purchaseDate);
                    Debug.Log(productReceipt.transactionID);
                }
            }
            catch (IAPSecurityException)
            {
                Debug.Log("Invalid receipt, not unlocking content");
                validPurchase = false;
            }
        
        if (validPurchase)
        {
            Debug.Log("Purchase is valid");
        }

		// This uses an ordinal match against currentPurchaseID. A delivered transaction for any
		// other product is completed without granting anything.
		if (validPurchase && String.Equals(e.purchasedProduct.definition.id, currentPurchaseID, StringComparison.Ordinal))
        {
            Debug.Log("Product Type : " + e.purchasedProduct.definition.type);



            // Consumables credit coinsToAdd according to the cash or gold flag. Each flag is
            // cleared before crediting, so a repeat callback for the same product credits nothing.
            if (e.purchasedProduct.definition.type == ProductType.Consumable)
            {
                if (isCashPurchase)
                {
                    isCashPurchase = false;
                    InAppsData.CoinsAddition(coinsToAdd);
					Debug.Log ("Add Cash: "+coinsToAdd);
                }
                else if (isGoldPurchase)
                {
                    isGoldPurchase = false;
                    InAppsData.GoldAddition(coinsToAdd);
					Debug.Log ("Add Gold : "+coinsToAdd);

                }
            }
            else if (e.purchasedProduct.definition.type == ProductType.NonConsumable)
            {
                if (isremoveAds)
                {
                    isremoveAds = false;
					Debug.Log ("Remove Ads Purchased");
						InAppsData.RemoveAdsPurchased ();
                }
                else if (isUnlockAll)
                {
                    isUnlockAll = false;
						InAppsData.UnlockAllPurchased ();
                }
				else if (inAppPack) {

					InAppsData.Pack (packNum); 
				}

            }

            Debug.LogError("Target Purchased Succefully of ID " + e.purchasedProduct.definition.id);

        }

        return PurchaseProcessingResult.Complete;

    }
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {

    }

	public void GoldInApp(int id , int coins)
	{
		isGoldPurchase = true;
		BuyProductID (goldList[id].purchaseID , coins);
	}
    /// <summary>
    /// Stores the product ID and value for ProcessPurchase before the asynchronous purchase starts.
    /// A later call overwrites both. The value is the coin amount for currency packs; UnlockAll and
    /// RemoveAds pass the catalog index instead.
    /// </summary>
    public void BuyProductID(string productId, int value = 0)
    {
        currentPurchaseID = productId;
        coinsToAdd = value;
        Debug.Log("Purchasing id received is " + productId);
        Debug.Log(string.Format("Purchasing product id is {0}", productId));
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = controller.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                controller.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the unavailability back to the client.
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return controller != null && extensions != null;
    }



	/// <summary>
	/// Clears every other flag so ProcessPurchase takes the cash branch. id indexes cashList, not
	/// the full catalog.
	/// </summary>
	public void CashInApp(int id , int coins)
	{
		isCashPurchase = true;
		isGoldPurchase = false;
		isUnlockAll = false;
		isremoveAds = false;
		inAppPack = false;
		BuyProductID (cashList[id].purchaseID , coins);
	}
    public void UnlockAll()
    {
		isUnlockAll = true;
		isCashPurchase = false;
		isGoldPurchase = false;
		isremoveAds = false;
		inAppPack = false;
        // Buys only the first UnlockAll entry. If there is none, nothing is bought, but the flag
        // stays set.
        for (int i = 0; i < purchaseIDController.Length; i++)
        {
            if (purchaseIDController[i].itemType == ItemType.UnlockAll)
            {
				BuyProductID(purchaseIDController[i].purchaseID , i);
                break;
            }
        }
    }


	/// <summary>
	/// id is both the packList index and the pack number passed on to InAppsData.Pack.
	/// </summary>
	public void InAppPack(int id , int coins)
	{
		packNum = id;
		isUnlockAll = false;
		isCashPurchase = false;
		isGoldPurchase = false;
		isremoveAds = false;
		inAppPack = true;
		BuyProductID (packList[id].purchaseID , coins);
	}

    public void RemoveAds()
    {
		isUnlockAll = false;
		isCashPurchase = false;
		isGoldPurchase = false;
		isremoveAds = true;
		inAppPack = false;
		for (int i = 0; i < purchaseIDController.Length; i++)
		{
            if (purchaseIDController[i].itemType == ItemType.RemoveAds)
			{
				BuyProductID(purchaseIDController[i].purchaseID, i);
				break;
			}
		}
	}
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
        
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                // After Apple restoration reports back, each non-consumable in the catalog is
                // requested again through BuyProductID with value 0, replacing currentPurchaseID
                // each time.
                for(int i=0;i< purchaseIDController.Length;i++)
                {
                    if (purchaseIDController[i].purchaseableType == ProductType.NonConsumable)
                    {
                        BuyProductID(purchaseIDController[i].purchaseID, 0);
                    }
                }
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
