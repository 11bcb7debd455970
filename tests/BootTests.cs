/*
 * Runs the default first scene with the startup objects setUp and PluginInit for three frames,
 * then checks the boot result: MainMenu is active, the platform name is "4x", sound and English
 * localization managers exist, the game is in trial, a GUID is stored, ads are initialized and the
 * debug panel reports no full version.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstSceneStartsTheServicesAndLoadsMainMenuInTrial()
    {
        Engine.Build(() =>
        {
            new GameObject("setUp").AddComponent<setUp>();
            new GameObject("PluginInit").AddComponent<PluginInit>();
        });
        Frames(3);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("4x", tk2dSystem.CurrentPlatform);
        string[] names = Object.FindObjectsOfType<GameObject>().Select(go => go.name).ToArray();
        Assert.Contains(names, n => n.StartsWith("Sound manager") && n.Contains("Sounds 20"));
        Assert.Contains("Localization manager English", names);
        Assert.True(TrialManager.IsTrial());
        Assert.False(string.IsNullOrEmpty(PreviewLabs.PlayerPrefs.GetString("GUID")));
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(false, SRDebug.Instance.GetSystemInfo("Custom", "Is Full Version"));
    }
}
