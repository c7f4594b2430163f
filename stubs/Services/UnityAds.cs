// Plain stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized, an ad shown prints a line and
// reports nothing back, and nothing touches a network.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowOptions { }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show()
        {
            Debug.Log("Unity Ads: video shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " shown");
        }

        /// <summary>A new start of the program: not initialized.</summary>
        internal static void Reset()
        {
            initialized = false;
        }
    }
}
