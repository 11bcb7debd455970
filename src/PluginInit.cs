/*
 * Startup coroutine. It waits one frame, initializes DeviceUtil and keeps its object across
 * scenes, then creates the localization and sound singletons. If the game is not fully paid it
 * initializes and caches the two ad managers and registers SRDebugger info under "Ads". It always
 * registers the "Custom" entries and finally loads MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using SRDebugger;

public class PluginInit: MonoBehaviour
{
	IEnumerator  Start()
    {
        // Everything below runs on the next frame.
        yield return null;

        DeviceUtil.Init();

        // This must happen before the MainMenu load at the end, or the object would be unloaded
        // with this scene.
        DontDestroyOnLoad(gameObject);

        if (TrialManager.IsTrial())
        {
        }

        LocalizationManager.GetInstance();
        SoundManager.GetInstance();

        if (!TrialManager.IsFullPaid())
        {
			MyUnityAdManager.Instance.Init();
			MyUnityAdManager.Instance.CashAds();

			MyXiaomiAdManager.Instance.Init();
			MyXiaomiAdManager.Instance.CashAds();

			// Lambdas are passed rather than values, so the entries read current state when
			// queried.
			SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Unity Ads Init", () => {
				return Advertisement.isInitialized.ToString();
			}), "Ads");

			// These detail entries are added only if ads are already initialized at this moment;
			// they are not added later.
			if(Advertisement.isInitialized)
			{
				SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Unity Ads Game Id", () => {
					return Advertisement.gameId.ToString();
				}), "Ads");

				SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Unity Ads Debug Mode", () => {
					return Advertisement.debugMode.ToString();
				}), "Ads");

				SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Unity Ads Test Mode", () => {
					return Advertisement.testMode.ToString();
				}), "Ads");

				SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Unity Ads Is Ready", () => {
					return Advertisement.IsReady().ToString();
				}), "Ads");

				SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Unity Ads Placement State", () => {
					return Advertisement.GetPlacementState().ToString();
				}), "Ads");

			}

			// Time left until ChartBoostShow may show again; the span is negative once that time
			// has passed.
			SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Next Ad Time", ()=> {
					return System.TimeSpan.FromSeconds(ChartBoostShow.nextShowTime - Time.realtimeSinceStartup).ToString();
			}), "Ads");
		}

		SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Is Full Version", () => {
			return TrialManager.IsFullPaid();
		}), "Custom");

		SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Graphic Platform", () => tk2dSystem.CurrentPlatform), "Custom");
		SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Game Version", () => Application.version), "Custom");
		SRDebug.Instance.AddSystemInfo(SRDebugger.InfoEntry.Create("Game bundle id", () => Application.identifier), "Custom");

		SceneManager.LoadScene("MainMenu");
    }
}
