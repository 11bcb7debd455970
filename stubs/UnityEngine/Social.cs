// Stand-in for the engine's social/achievements API (UnityEngine.Social): ReportProgress records the
// latest progress per achievement id for the host and answers success.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        /// <summary>For the host: the latest progress reported per achievement id.</summary>
        public static IReadOnlyDictionary<string, double> ReportedProgress
        {
            get { return progress; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Social.progress[achievementID] = progress;
            if (callback != null)
                callback(true);
        }

        internal static void ResetStandIn()
        {
            progress.Clear();
        }
    }
}
