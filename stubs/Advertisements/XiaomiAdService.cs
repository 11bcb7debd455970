// Stand-in for the Xiaomi build's own ad service (XiaomiAds): no network. Init with an app id makes it
// initialised; Load makes an ad ready; Show logs, answers true and needs a new Load.
using System;

namespace XiaomiAds
{
    public static class XiaomiAdService
    {
        private static bool loaded;

        public static bool IsInitialized { get; private set; }
        public static string AppId { get; private set; }

        /// <summary>For the host: how many ads have been shown.</summary>
        public static int ShowCount { get; private set; }

        public static bool IsReady
        {
            get { return IsInitialized && loaded; }
        }

        public static void Init(string appId)
        {
            if (string.IsNullOrEmpty(appId))
            {
                UnityEngine.Debug.LogError("Xiaomi ads stand-in: empty app id, not initialised");
                return;
            }
            AppId = appId;
            IsInitialized = true;
            UnityEngine.Debug.Log("Xiaomi ads stand-in: initialised, app id " + appId);
        }

        public static void Load()
        {
            if (!IsInitialized)
            {
                UnityEngine.Debug.Log("Xiaomi ads stand-in: not initialised, cannot load");
                return;
            }
            loaded = true;
            UnityEngine.Debug.Log("Xiaomi ads stand-in: ad loaded");
        }

        public static void Show(Action<bool> done)
        {
            bool shown = IsReady;
            if (shown)
            {
                loaded = false;
                ShowCount++;
                UnityEngine.Debug.Log("Xiaomi ads stand-in: showing an ad");
            }
            else
            {
                UnityEngine.Debug.Log("Xiaomi ads stand-in: no ad ready");
            }
            if (done != null)
                done(shown);
        }

        internal static void ResetStandIn()
        {
            loaded = false;
            IsInitialized = false;
            AppId = null;
            ShowCount = 0;
        }
    }
}
