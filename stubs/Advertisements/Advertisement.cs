// Stand-in for the Unity Ads package (UnityEngine.Advertisements): no network. Initialising with a game
// id makes it initialised; a loaded placement is ready; Show logs, answers Finished and needs a new Load.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public enum PlacementState
    {
        Ready,
        NotAvailable,
        Disabled,
        Waiting,
        NoFill
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>The placement that IsReady() and GetPlacementState() report on.</summary>
        public const string DefaultPlacement = "video";

        private static readonly HashSet<string> loaded = new HashSet<string>();

        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }
        public static bool debugMode { get; set; }

        /// <summary>For the host: how many ads have been shown.</summary>
        public static int ShowCount { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            if (string.IsNullOrEmpty(gameId))
            {
                Debug.LogError("Unity Ads stand-in: empty game id, not initialised");
                return;
            }
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
            Debug.Log("Unity Ads stand-in: initialised, game id " + gameId);
        }

        public static void Load(string placementId)
        {
            if (!isInitialized)
            {
                Debug.Log("Unity Ads stand-in: not initialised, cannot load " + placementId);
                return;
            }
            loaded.Add(placementId);
            Debug.Log("Unity Ads stand-in: loaded " + placementId);
        }

        /// <summary>
        /// With no argument this stub always asks about the fixed "video" placement, while Unity
        /// Ads checks the default placement set up for the game.
        /// </summary>
        public static bool IsReady()
        {
            return IsReady(DefaultPlacement);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && placementId != null && loaded.Contains(placementId);
        }

        public static PlacementState GetPlacementState()
        {
            if (!isInitialized)
                return PlacementState.NotAvailable;
            return IsReady(DefaultPlacement) ? PlacementState.Ready : PlacementState.Waiting;
        }

        /// <summary>
        /// The result callback runs before Show returns; in Unity Ads it comes only after the shown
        /// ad has been closed.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placementId))
            {
                loaded.Remove(placementId);
                ShowCount++;
                result = ShowResult.Finished;
                Debug.Log("Unity Ads stand-in: showing " + placementId);
            }
            else
            {
                Debug.Log("Unity Ads stand-in: " + placementId + " is not ready");
            }
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(result);
        }

        internal static void ResetStandIn()
        {
            loaded.Clear();
            isInitialized = false;
            gameId = null;
            testMode = false;
            debugMode = false;
            ShowCount = 0;
        }
    }
}
