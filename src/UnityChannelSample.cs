/*
 * Sets up the Xiaomi channel store and handles purchase results. Instance creates one component on
 * a GameObject kept across scenes, and MyInit hands the app and client credentials to StoreService
 * with a listener that only logs. The shared myPurchaseListener makes the game full through
 * TrialManager.SetFull when a purchase comes back with the remove-ads product code, and only logs
 * failures.
 */
using UnityEngine;
using UnityEngine.ChannelPurchase;
using UnityEngine.Store;

/// <summary>
/// Xiaomi channel store. A single instance is kept across scenes; a successful purchase of the
/// remove-ads product makes the game full, as Purchaser.ProcessPurchase does.
/// </summary>
public class UnityChannelSample : MonoBehaviour
{
    public static string XiaomiAppId = "XIAOMI_APP_ID";
    public static string XiaomiAppKey = "XIAOMI_APP_KEY";
    public static string UnityClientId = "UNITY_CLIENT_ID";
    public static string UnityClientKey = "UNITY_CLIENT_KEY";

    /// <summary>
    /// Compared with PurchaseInfo.productCode; a purchase of any other code is logged and changes
    /// nothing.
    /// </summary>
    public static string kProductRemoveAds = "remove_ads";

    /// <summary>
    /// Created with the class and shared by every purchase; it holds no state of its own.
    /// </summary>
    public static IPurchaseListener myPurchaseListener = new PurchaseListener();

    private static UnityChannelSample instance = null;

    public static UnityChannelSample Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Unity channel");
                instance = go.AddComponent<UnityChannelSample>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    public void MyInit()
    {
        Debug.Log("UNITY_XIAOMI init");
        AppInfo appInfo = new AppInfo();
        appInfo.appId = XiaomiAppId;
        appInfo.appKey = XiaomiAppKey;
        appInfo.clientId = UnityClientId;
        appInfo.clientKey = UnityClientKey;
        appInfo.debug = false;
        // The result comes back through LoginListener, which only logs it; nothing here waits for
        // it or retries after a failure.
        StoreService.Initialize(appInfo, new LoginListener());
    }

    class LoginListener : ILoginListener
    {
        public void OnInitialized()
        {
            Debug.Log("UNITY_XIAOMI store initialised");
        }

        public void OnInitializeFailed(string message)
        {
            Debug.Log("UNITY_XIAOMI store init failed: " + message);
        }
    }

    class PurchaseListener : IPurchaseListener
    {
        public void OnPurchase(PurchaseInfo purchaseInfo)
        {
            Debug.Log("UNITY_XIAOMI purchased " + purchaseInfo.productCode + " order " + purchaseInfo.orderQueryToken);
            if (purchaseInfo.productCode == kProductRemoveAds)
            {
                TrialManager.SetFull();
            }
        }

        public void OnPurchaseFailed(string message, PurchaseInfo purchaseInfo)
        {
            // purchaseInfo can be null here, so the product code is read only when it is present.
            Debug.Log("UNITY_XIAOMI purchase failed: " + message + " (" + (purchaseInfo != null ? purchaseInfo.productCode : "") + ")");
        }
    }
}
