/*
 * Wraps the static Unity Ads calls for one placement as an ad source for the draw; the instance is
 * created on first access and kept across scene loads. Init has to run first, because GetChance
 * gives 0 while the service reports it is not initialised. Every show result, whether finished,
 * skipped or failed, loads the next ad through OnShowResult.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads source. A single instance lives on "Unity ad manager" and is kept across scenes.
/// </summary>
public class MyUnityAdManager : MyAdManager
{
    private static MyUnityAdManager instance = null;

    public static string placementId = "video";

    /// <summary>
    /// Creates the component on a new GameObject on first access and returns the same one after
    /// that; if that object has been destroyed, the null check is true again and a new one is
    /// built.
    /// </summary>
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
        // Uses the game id that TrialManager holds; false turns test mode off.
        Advertisement.Initialize(TrialManager.UnityAd, false);
    }

    public override void CashAds()
    {
        Debug.Log("Unity ads: load " + placementId);
        Advertisement.Load(placementId);
    }

    protected override bool IsInitialized()
    {
        return Advertisement.isInitialized;
    }

    protected override bool IsReady()
    {
        return Advertisement.IsReady(placementId);
    }

    protected override void Show()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = OnShowResult;
        Advertisement.Show(placementId, options);
    }

    void OnShowResult(ShowResult result)
    {
        Debug.Log("Unity ads: result " + result);
        // Loading right after each show keeps the placement ready for the next SafeShowAds call.
        CashAds();
    }
}
