using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads source. A single instance lives on "Unity ad manager" and is kept across scenes.
/// </summary>
public class MyUnityAdManager : MyAdManager
{
    private static MyUnityAdManager instance = null;

    public static string placementId = "video";

    public int chance = 1;
    public float showDelay = 180.0f;
    public float retryDelay = 30.0f;

    public static MyUnityAdManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Unity ad manager");
                instance = go.AddComponent<MyUnityAdManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    public void Init()
    {
        Debug.Log("Unity ads: init");
        Advertisement.Initialize(TrialManager.UnityAd, false);
    }

    public void CashAds()
    {
        Debug.Log("Unity ads: load " + placementId);
        Advertisement.Load(placementId);
    }

    /// <summary>
    /// Until Unity Ads is initialised this source is left out of the draw.
    /// </summary>
    public override int GetChance()
    {
        return Advertisement.isInitialized ? chance : 0;
    }

    public override float SafeShowAds()
    {
        if (Advertisement.IsReady(placementId))
        {
            Debug.Log("Unity ads: show " + placementId);
            ShowOptions options = new ShowOptions();
            options.resultCallback = OnShowResult;
            Advertisement.Show(placementId, options);
            return showDelay;
        }

        // Nothing ready: cache one and try again soon.
        Debug.Log("Unity ads: not ready");
        CashAds();
        return retryDelay;
    }

    void OnShowResult(ShowResult result)
    {
        Debug.Log("Unity ads: result " + result);
        CashAds();
    }
}
