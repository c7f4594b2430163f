// Plain stand-in for the Umeng analytics SDK: it records nothing and touches no network.
namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { }
    }
}
