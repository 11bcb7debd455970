/*
 * Sets up Unity IAP from the default product catalog, keeps the resulting store controller in
 * static fields, and turns a completed purchase of the remove-ads product into a full-version
 * unlock through TrialManager. The component removes itself in Awake when the game is already
 * fully paid; otherwise it persists across scenes and starts initialization in Start unless a
 * controller is already stored. Initialization is asynchronous: UnityPurchasing later calls
 * OnInitialized or OnInitializeFailed. Until OnInitialized runs, GetProduct, GetPrice,
 * BuyProductID and RestorePurchases return null or log and stop. The static helpers find the live
 * instance with FindObjectOfType instead of holding a reference.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener {
    /// <summary>
    /// Store-independent catalog id. ProcessPurchase compares purchases against it and GetPrice
    /// looks it up.
    /// </summary>
    public static string kProductIDRemoveAds = "RemoveAds";

    private static string kProductNameAppleRemoveAds = "SlingshotPuzzleHD.EndlessBunchOfKeys1";
    private static string kProductNameGooglePlayRemoveAds = "remove_ads";
    private static string kProductNameAmazonAppsRemoveAds = "remove_ads";
    private static string kProductNameSamsungRemoveAds = "slingshotpuzzle.removeads";
    private static string kProductNameCloudMoolahRemoveAds = "removeads";
    private static string kProductNameXiaomiAppsRemoveAds = "remove_ads";
    
    /// <summary>
    /// These are static, so once OnInitialized sets them they outlive this component. Start checks
    /// m_StoreController to avoid initializing a second time.
    /// </summary>
    private static IStoreController m_StoreController; 
    private static IExtensionProvider m_StoreExtensionProvider; 
    private static Action<bool> ek;

    /// <summary>
    /// Returns false when no Purchaser is in the scene, for example after Awake removed it for a
    /// paid game.
    /// </summary>
    public static bool isInitialized() {
        Purchaser instance = FindObjectOfType<Purchaser>();
        if (instance == null)
            return false;

        return instance.IsInitialized();
    }

    /// <summary>
    /// Bypasses m_StoreController and goes straight to the channel purchase service with the
    /// hard-coded store product name, passing UnityChannelSample.myPurchaseListener as the
    /// listener.
    /// </summary>
    public static void removeAds() {
        Debug.Log("UNITY_XIAOMI removeAds");
        UnityEngine.ChannelPurchase.PurchaseService.Purchase (kProductNameXiaomiAppsRemoveAds, null, UnityChannelSample.myPurchaseListener, null);
    }

    /// <summary>
    /// Returns the localized price followed by the ISO code, so "$0.99" and "USD" give "$0.99 USD".
    /// Returns null when there is no instance, the store is not initialized, or the product is not
    /// found.
    /// </summary>
    public static string GetPrice() {
        Purchaser instance = FindObjectOfType<Purchaser>();
        if (instance == null)
            return null;

        Product product = instance.GetProduct(kProductIDRemoveAds);
        if (product == null)
            return null;

        return product.metadata.localizedPriceString + " " + product.metadata.isoCurrencyCode;
    }

	void Awake()
	{
        // A paid game needs no store, so the object is removed. Otherwise it is kept across scene
        // loads so the static helpers can still find it.
        if (TrialManager.IsFullPaid())
        {            
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }


	void Start() {
		if(m_StoreController == null) {
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() {
		if (IsInitialized()) {
			return;
		}
		 
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Receipt payload fetching for the channel configuration is switched on before any
        // products are added.
        builder.Configure<IUnityChannelConfiguration>().fetchReceiptPayloadOnPurchase = true;

        ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();

        // Each catalog item is registered under its catalog id. When the item lists store-specific
        // ids, IDs maps each one to its store name. Otherwise the catalog id doubles as the
        // store-specific id.
        foreach (ProductCatalogItem item in catalog.allProducts){
            if (item.allStoreIDs.Count > 0){
                IDs ids = new IDs();
                foreach (var storeid in item.allStoreIDs){
                    ids.Add(storeid.id, new string[] { storeid.store });
                }
                builder.AddProduct(item.id, item.type, ids);
                Debug.Log(" Add prod " + item.id);
            } else {
                builder.AddProduct(item.id, item.type);
                Debug.Log(" Add alt prod " + item.id);
            }
        }

        Debug.Log("Init InApps");
        // Returns before the store answers; the result arrives through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized() {
		// Both the controller and the extension provider must be set; OnInitialized assigns them
		// together.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Looks up the product by the fixed store product name and starts an asynchronous purchase.
	/// The outcome comes back through ProcessPurchase or OnPurchaseFailed. Any exception is caught
	/// and logged.
	/// </summary>
	void BuyProductID(string productId) {
		try {
			if (IsInitialized()) {
                Product product = m_StoreController.products.WithID(kProductNameXiaomiAppsRemoveAds);
                Debug.Log("UNITY_XIAOMI product " + product);
                if (product != null && product.availableToPurchase) {
					Debug.Log (string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					m_StoreController.InitiatePurchase(product);
				} else {
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			} else {
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		} catch (Exception e) {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	public void RestorePurchases() {
		if (!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restore runs only on iOS and macOS players. Restored transactions, if there are any, are
		// replayed through ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("OnInitialized: PASS");

		// Storing these makes IsInitialized true, which unblocks GetProduct, BuyProductID and
		// RestorePurchases.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

        foreach (Product item in m_StoreController.products.all){
            Debug.Log(item.definition + "\n" + item.metadata.localizedPriceString + " / " + item.metadata.localizedDescription);
        }
	}

    public Product GetProduct(string a_id){
        if (!IsInitialized())
            return null;

        return m_StoreController.products.WithID(a_id);
    }

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Called for each completed or restored transaction. Only the remove-ads id unlocks the full
	/// version, matched with a case-sensitive ordinal comparison. Returning Complete for every
	/// product tells the store not to redeliver the transaction.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDRemoveAds, StringComparison.Ordinal)) {
			Debug.Log(string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            TrialManager.SetFull();
        } else {
            Debug.Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
