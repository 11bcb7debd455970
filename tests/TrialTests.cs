// Trial state, store, ads between levels, debug panel, buttonSenMessageToPlugin.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using XiaomiAds;
using Xunit;

/// <summary>
/// Receives the button's message by method name through SendMessage, which reaches private methods,
/// and counts each delivery in calls.
/// </summary>
public class PluginProbe : MonoBehaviour
{
    public int calls;
    void OpenShop() { calls++; }
}

public class TrialTests : GameTest
{
    /// <summary>
    /// Builds the setUp and PluginInit objects and runs three frames, so their start-up has run
    /// before a test loads levels or reads system info.
    /// </summary>
    static void Boot()
    {
        Engine.Build(() => { Make("setUp", typeof(setUp)); Make("PluginInit", typeof(PluginInit)); });
        Frames(3);
    }

    /// <summary>
    /// Sums both providers' show counters, so a single number covers an ad from either one.
    /// </summary>
    static int Shown { get { return Advertisement.ShowCount + XiaomiAdService.ShowCount; } }

    /// <summary>Loads a level holding a ChartBoostShow; the number of ads it showed.</summary>
    static int Level(string scene)
    {
        // Level takes the total before the load and after one frame; for example, 2 before and 3
        // after returns 1 ad shown by that level.
        int before = Shown;
        Engine.LoadScene(scene, () => Make("Ads", typeof(ChartBoostShow)));
        Frames(1);
        return Shown - before;
    }

    /// <summary>
    /// Seconds left until the next allowed ad; a negative value means the time has already passed.
    /// </summary>
    static float Wait { get { return ChartBoostShow.nextShowTime - Time.realtimeSinceStartup; } }

    static void Touches(params int[] counts)
    {
        // Each entry is one frame's touch count: the touches are set, then one step runs, so the
        // hook sees the counts in order.
        foreach (int n in counts) { Input.SetTouches(new Touch[n]); Engine.Step(); }
    }

    static object Info(string category, string title) { return SRDebug.Instance.GetSystemInfo(category, title); }

    static void Panel(string action) { SRDebug.Instance.InvokeOption(action); }

    /// <summary>
    /// Both totals are read with the arguments 1 and 150, so they cover every level the cheats
    /// below unlock.
    /// </summary>
    static int Gems { get { return menuTotalCounter.GetAlmazTotalCount(1, 150); } }
    static int Trophies { get { return menuTotalCounter.GetKubokTotalCount(1, 150); } }

    // ----- the jobs -----

    [Fact]
    public void FreshInstallIsTrialUntilSetFullWhichIsFlushed()
    {
        Assert.True(TrialManager.IsTrial());
        string guid = PreviewLabs.PlayerPrefs.GetString("GUID");
        // A fresh install writes a GUID that parses as a Guid.
        Assert.True(Guid.TryParse(guid, out _));
        TrialManager.SetFull();
        Assert.False(TrialManager.IsTrial());
        // Reading the file rather than the in-memory prefs proves SetFull flushes to disk; the
        // line has the type mark, the UID key and the GUID, separated by tabs.
        Assert.Contains("s\tUID\t" + guid, File.ReadAllText(Path.Combine(dataPath, "playerprefs.txt")));
    }

    [Fact]
    public void StoreKeepsAcrossScenesGivesPriceAndSellsOnlyWhenApproved()
    {
        Engine.Build(() => Make("Purchaser", typeof(Purchaser)));
        Frames(1);
        // The price is read after a scene load, so the Purchaser built before the load must still
        // answer.
        Engine.LoadScene("MainMenu");
        Assert.Equal("0.99 USD", Purchaser.GetPrice());
        GameObject store = UnityEngine.Object.FindObjectOfType<Purchaser>().gameObject;
        // Approval is off here, so the purchase is declined and the game stays in trial.
        store.SendMessage("BuyProductID", "remove_ads");
        Assert.Contains("Stand-in store: purchase of RemoveAds declined", Engine.Log);
        Assert.True(TrialManager.IsTrial());
        StandInStore.ApprovePurchases = true;
        store.SendMessage("BuyProductID", "remove_ads");
        Assert.False(TrialManager.IsTrial());
    }

    [Fact]
    public void RemoveAdsThroughTheChannelOnlyWhenApproved()
    {
        // The panel action initialises the XIAOMI store, and removeAds then ends the trial only
        // once purchases are approved.
        Panel("MiInit");
        Assert.Contains("UNITY_XIAOMI store initialised", Engine.Log);
        Purchaser.removeAds();
        Assert.True(TrialManager.IsTrial());
        StandInStore.ApprovePurchases = true;
        Purchaser.removeAds();
        Assert.False(TrialManager.IsTrial());
    }

    [Fact]
    public void AnAdShowsAtALevelFromScene12AndSetsTheWait()
    {
        Boot();
        Assert.Equal(1, Level("Scene12"));
        // After a shown ad the wait is 180 s, checked to two decimal places.
        Assert.Equal(180f, Wait, 2);
    }

    [Fact]
    public void GestureOpensThePanelWhoseCheatsEnableAndDisableAllLevels()
    {
        Make("Hook", typeof(SRDebuggerHook));
        Touches(3, 4, 3, 4, 3);
        Assert.True(SRDebug.Instance.IsDebugPanelVisible);
        Panel("Enable All Levels");
        // 435 gems and 145 trophies match 3 gems and 1 trophy for each of 145 levels.
        Assert.Equal(435, Gems);
        Assert.Equal(145, Trophies);
        Panel("Disable All Levels");
        Assert.Equal(0, Gems);
        Assert.Equal(0, Trophies);
        // Disabling also clears the last level's enabled flag, not only the totals.
        Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("Scene145Enabled"));
    }

    [Fact]
    public void PluginButtonSendsItsMessageThenRefusesForFiveSeconds()
    {
        PluginProbe plugin = Make("PluginManager", typeof(PluginProbe)).GetComponent<PluginProbe>();
        GameObject button = Make("Button");
        button.AddComponent<buttonSenMessageToPlugin>().message = "OpenShop";
        Frames(1);
        button.SendMessage("OnButtonPressed");
        // At 4.9 s the five-second lock still holds, so the second press adds no call; after a
        // further 0.2 s it is delivered.
        Engine.Run(4.9f);
        button.SendMessage("OnButtonPressed");
        Assert.Equal(1, plugin.calls);
        Engine.Run(0.2f);
        button.SendMessage("OnButtonPressed");
        Assert.Equal(2, plugin.calls);
    }

    // ----- the rules they rest on -----

    [Fact]
    public void CopiedUidStaysTrialAndTheFreeBuildIsNotThePaidOne()
    {
        // A UID that differs from the stored GUID leaves the game in trial, still showing ads and
        // not counted as the paid build.
        PreviewLabs.PlayerPrefs.SetString("UID", Guid.NewGuid().ToString());
        Assert.True(TrialManager.IsTrial());
        Assert.True(TrialManager.needToShowAd);
        Assert.False(TrialManager.IsFullPaid());
    }

    [Fact]
    public void RestoreNeedsTheStoreAndAnApplePlatform()
    {
        Purchaser store = Make("Purchaser", typeof(Purchaser)).GetComponent<Purchaser>();
        // Before any frame the store is not initialised; after one frame it is, but the default
        // platform is refused, and only iPhone and OSX each start a restore, giving a count of 2.
        store.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Engine.Log);
        Frames(1);
        store.RestorePurchases();
        Assert.Contains(Engine.Log, l => l.StartsWith("RestorePurchases FAIL. Not supported on this platform"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        store.RestorePurchases();
        Application.platform = RuntimePlatform.OSXPlayer;
        store.RestorePurchases();
        Assert.Equal(2, Engine.Log.FindAll(l => l == "RestorePurchases started ...").Count);
        Assert.True(TrialManager.IsTrial());
    }

    [Fact]
    public void NoAdBelowScene12OutsideLevelsInFullVersionOrWhileWaiting()
    {
        Boot();
        // Scene11 is below the first ad level and MainMenu is not a level, so neither shows an ad.
        Assert.Equal(0, Level("Scene11"));
        Assert.Equal(0, Level("MainMenu"));
        Assert.Equal(1, Level("Scene40"));
        // 170 s into the 180 s wait, Scene41 is refused and logs the next show time; 11 s more
        // makes 181 s, so Scene42 shows one.
        Engine.Step(170f);
        Assert.Equal(0, Level("Scene41"));
        Assert.Contains(Engine.Log, l => l.StartsWith("next show time"));
        Engine.Step(11f);
        Assert.Equal(1, Level("Scene42"));
        Engine.Step(181f);
        // Even when the wait has passed, a full version shows no ad.
        TrialManager.SetFull();
        Assert.Equal(0, Level("Scene43"));
        Assert.Contains("FULL VERSION", Engine.Log);
    }

    [Fact]
    public void AdDrawLeavesOutWeightZeroRetriesWhenNotReadyAndWaitsLongWithNoWeight()
    {
        MyUnityAdManager.Instance.GetChance();
        MyXiaomiAdManager.Instance.Init();
        // The first level is refused and the wait drops to 30 s for a retry; after 31 s the Xiaomi
        // ad shows and the wait returns to 180 s.
        Assert.Equal(0, Level("Scene21"));
        Assert.Equal(30f, Wait, 0);
        Engine.Step(31f);
        Assert.Equal(1, Level("Scene22"));
        Assert.Equal(1, XiaomiAdService.ShowCount);
        Assert.Equal(180f, Wait, 0);
        Engine.Step(181f);
        MyXiaomiAdManager.Instance.chance = 0;
        // With Xiaomi's chance at 0, the ad is disabled and the wait becomes 999999 s.
        Assert.Equal(0, Level("Scene23"));
        Assert.Contains("Ad disabled", Engine.Log);
        Assert.Equal(999999f, Wait, 0);
    }

    [Fact]
    public void GestureNeedsChangesEndingIn34343AndSurvivesSceneLoads()
    {
        Make("Hook", typeof(SRDebuggerHook));
        // Only changes count: 3,4,3,4,2 breaks the run, the repeated 3 adds nothing, and after the
        // scene load 4 repeats and 3 completes 3,4,3,4,3, so the history survives the load.
        Touches(3, 4, 3, 4, 2, 0, 3, 3, 4, 3, 4);
        Assert.False(SRDebug.Instance.IsDebugPanelVisible);
        Engine.LoadScene("MainMenu");
        Touches(4, 3);
        Assert.True(SRDebug.Instance.IsDebugPanelVisible);
    }

    [Fact]
    public void SystemInfoAnswersInTheFreeBuild()
    {
        Boot();
        Assert.Equal(false, Info("Custom", "Is Full Version"));
        Assert.Equal("4x", Info("Custom", "Graphic Platform"));
        Assert.Equal(Application.version, Info("Custom", "Game Version"));
        Assert.Equal(Application.identifier, Info("Custom", "Game bundle id"));
        Assert.Equal("True", Info("Ads", "Unity Ads Init"));
        Assert.Equal(TrialManager.UnityAd, Info("Ads", "Unity Ads Game Id"));
        Assert.Equal("True", Info("Ads", "Unity Ads Is Ready"));
        Assert.Equal("Ready", Info("Ads", "Unity Ads Placement State"));
        // The next ad time is already in the past here, so it is logged with a minus sign.
        Assert.StartsWith("-", (string)Info("Ads", "Next Ad Time"));
    }

    [Fact]
    public void ChapterCheatsEnableTheirLevelsWithGemsAndTrophies()
    {
        // Chapters end at levels 18, 36 and 54; each cheat enables through its end, leaves the
        // next level off, and totals count from level 1 at 3 gems and 1 trophy per level.
        int[] ends = { 18, 36, 54 };
        for (int c = 1; c <= 3; c++)
        {
            Panel("Enable chapter " + c);
            Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("Scene" + ends[c - 1] + "Enabled"));
            Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("Scene" + (ends[c - 1] + 1) + "Enabled"));
            Assert.Equal(3 * ends[c - 1], Gems);
            Assert.Equal(ends[c - 1], Trophies);
        }
    }

    [Fact]
    public void ShowTexturesLogsWideOnesWithEstimatedSizesAndTotal()
    {
        new Texture2D(512, 512, TextureFormat.PVRTC_RGBA4, false).name = "b";
        new Texture2D(1024, 256, TextureFormat.RGBA32, false).name = "a";
        new Texture2D(300, 300, TextureFormat.DXT5, false).name = "c";
        // At 128 wide this texture is left out, so the count is 3.
        new Texture2D(128, 128, TextureFormat.RGBA32, false).name = "small";
        Panel("ShowTextures");
        int start = Engine.Log.IndexOf("objects total count = 3");
        Assert.True(start >= 0);
        // Rows run from the unknown size up; 512x512 at 4 bits per pixel is 131072 bytes, 1024x256
        // at 4 bytes per pixel is 1048576 bytes, and their sum of 1179648 is logged as 1Mb.
        Assert.Matches(@"^0\s+c\s+300x300\s+Unknown\s+DXT5", Engine.Log[start + 1]);
        Assert.Matches(@"^1\s+b\s+512x512\s+131072 128Kb\s+PVRTC_RGBA4", Engine.Log[start + 2]);
        Assert.Matches(@"^2\s+a\s+1024x256\s+1048576 1Mb\s+RGBA32", Engine.Log[start + 3]);
        Assert.Equal("Total textures size = 1Mb", Engine.Log[start + 4]);
    }

    [Fact]
    public void PanelShowsRemoteSettingsAndAds()
    {
        RemoteSettings.Set("s", "text");
        RemoteSettings.Set("f", 1.5f);
        RemoteSettings.Set("i", 3);
        RemoteSettings.Set("b", true);
        RemoteSettings.Set("zero", 0);
        Panel("Show Remote Settings");
        // The integer 0 is expected to be logged as False.
        foreach (string line in new[] { "[s] = text", "[f] = 1.5", "[i] = 3", "[b] = True", "[zero] = False" })
            Assert.Contains(line, Engine.Log);
        Panel("Show Unity ads");
        Panel("Show Xiaomi ads");
        // Before Init and CashAds, neither panel action shows an ad.
        Assert.Equal(0, Shown);
        MyUnityAdManager.Instance.Init();
        MyUnityAdManager.Instance.CashAds();
        MyXiaomiAdManager.Instance.Init();
        MyXiaomiAdManager.Instance.CashAds();
        Panel("Show Unity ads");
        Panel("Show Xiaomi ads");
        Assert.Equal(1, Advertisement.ShowCount);
        Assert.Equal(1, XiaomiAdService.ShowCount);
    }

    [Fact]
    public void PluginButtonRefusesInItsFirstFrameAndWithoutPluginManager()
    {
        GameObject button = Make("Button");
        button.AddComponent<buttonSenMessageToPlugin>().message = "OpenShop";
        Frames(1);
        // With no PluginManager the press is refused and starts no lock, so the press right after
        // the manager exists is delivered.
        button.SendMessage("OnButtonPressed");
        PluginProbe plugin = Make("PluginManager", typeof(PluginProbe)).GetComponent<PluginProbe>();
        button.SendMessage("OnButtonPressed");
        Assert.Equal(1, plugin.calls);
        GameObject late = Make("Button2");
        late.AddComponent<buttonSenMessageToPlugin>().message = "OpenShop";
        // This button has run no frame yet, so its press is refused.
        late.SendMessage("OnButtonPressed");
        Assert.Equal(1, plugin.calls);
    }
}
