// Stand-in for the channel store login service of the Xiaomi build (UnityEngine.Store):
// StoreService.Initialize logs and reports success at once.
using System;

namespace UnityEngine.Store
{
    public class AppInfo
    {
        public string appId { get; set; }
        public string appKey { get; set; }
        public string clientId { get; set; }
        public string clientKey { get; set; }
        public bool debug { get; set; }
    }

    public interface ILoginListener
    {
        void OnInitialized();
        void OnInitializeFailed(string message);
    }

    public static class StoreService
    {
        public static void Initialize(AppInfo appInfo, ILoginListener listener)
        {
            Debug.Log("Stand-in channel store: initialised for app " + (appInfo != null ? appInfo.appId : "(none)"));
            if (listener != null)
                listener.OnInitialized();
        }
    }
}
