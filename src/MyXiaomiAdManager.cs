/*
 * Same shape as the Unity Ads source, over XiaomiAdService: a lazily created instance kept across
 * scene loads, which needs Init before GetChance gives more than 0. OnShowDone loads the next ad
 * whether or not the last one was shown.
 */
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
        // Nothing is loaded here; SafeShowAds calls CashAds for the first ad when it finds none
        // ready.
        XiaomiAdService.Init(XiaomiAdAppId);
    }

    public override void CashAds()
    {
        Debug.Log("Xiaomi ads: load");
        XiaomiAdService.Load();
    }

    protected override bool IsInitialized()
    {
        return XiaomiAdService.IsInitialized;
    }

    protected override bool IsReady()
    {
        return XiaomiAdService.IsReady;
    }

    protected override void Show()
    {
        XiaomiAdService.Show(OnShowDone);
    }

    void OnShowDone(bool shown)
    {
        Debug.Log("Xiaomi ads: shown " + shown);
        CashAds();
    }
}
