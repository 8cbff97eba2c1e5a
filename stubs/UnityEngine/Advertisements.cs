// Stand-in for Unity Ads (UnityEngine.Advertisements; an ad service: not rebuilt; every shown video counts as watched).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Ready after Initialize; Show reports Finished at once. Each method call prints one line.</summary>
    public static class Advertisement
    {
        public enum DebugLevel
        {
            NONE,
            ERROR,
            WARNING,
            INFO,
            DEBUG
        }

        static bool initialized;

        internal static void Reset() { initialized = isShowing = false; }

        public static DebugLevel debugLevel { get; set; }
        public static bool allowPrecache { get; set; }
        public static bool isSupported { get { return true; } }
        public static bool isShowing { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            EngineHost.Print("[Ads] Initialize(" + appId + ")");
        }

        public static bool isReady()
        {
            EngineHost.Print("[Ads] isReady() -> " + initialized);
            return initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            // Show plays nothing: the callback runs before Show returns, with Finished after
            // Initialize and Failed before it, while Unity Ads calls it once the ad closes.
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            EngineHost.Print("[Ads] Show(" + zoneId + ") -> " + result);
            isShowing = initialized;
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
            isShowing = false;
        }
    }
}
