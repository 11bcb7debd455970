using UnityEngine;
using XiaomiAds;

/// <summary>
/// Ad source of the Xiaomi build. A single instance lives on "Xiaomi ad manager" and is kept across
/// scenes.
/// </summary>
public class MyXiaomiAdManager : MyAdManager
{
    private static MyXiaomiAdManager instance = null;

    public static string XiaomiAdAppId = "XIAOMI_AD_APP_ID";

    public int chance = 1;
    public float showDelay = 180.0f;
    public float retryDelay = 30.0f;

    public static MyXiaomiAdManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Xiaomi ad manager");
                instance = go.AddComponent<MyXiaomiAdManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    public void Init()
    {
        Debug.Log("Xiaomi ads: init");
        XiaomiAdService.Init(XiaomiAdAppId);
    }

    public void CashAds()
    {
        Debug.Log("Xiaomi ads: load");
        XiaomiAdService.Load();
    }

    /// <summary>
    /// Until the service is initialised this source is left out of the draw.
    /// </summary>
    public override int GetChance()
    {
        return XiaomiAdService.IsInitialized ? chance : 0;
    }

    public override float SafeShowAds()
    {
        if (XiaomiAdService.IsReady)
        {
            Debug.Log("Xiaomi ads: show");
            XiaomiAdService.Show(OnShowDone);
            return showDelay;
        }

        // Nothing ready: cache one and try again soon.
        Debug.Log("Xiaomi ads: not ready");
        CashAds();
        return retryDelay;
    }

    void OnShowDone(bool shown)
    {
        Debug.Log("Xiaomi ads: shown " + shown);
        CashAds();
    }
}
