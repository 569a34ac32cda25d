// Stand-in for the video ad service (UnityEngine.Advertisements): no ad is shown; a view "finishes"
// as soon as the service has been initialized, and fails before.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported => true;
        public static bool allowPrecache { get; set; }
        public static void Initialize(string appId, bool testMode) => initialized = true;
        public static bool isReady() => initialized;

        public static void Show(string zoneId, ShowOptions options)
        {
            var result = isReady() ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("[ads] video ad: " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
