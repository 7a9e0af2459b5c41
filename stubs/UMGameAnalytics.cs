// Stand-in for the analytics plug-in for Android (UMGameAnalyticsLibForAndroid): Init only logs.
using UnityEngine;

namespace UMGameAnalyticsLibForAndroid
{
    public static class UMGameAnalyticsTool
    {
        public static void Init(AndroidJavaClass agent) { Debug.Log("UMGameAnalyticsTool.Init(" + agent + ")"); }
    }
}
