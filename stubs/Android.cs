// Stand-in for the Android phone's Java classes that the project reaches through AndroidJavaClass:
// Unity's player activity and the app's device tools.
using System.Reflection;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// The activity the game runs in.
        /// </summary>
        public static AndroidJavaObject currentActivity { get; } = new AndroidJavaObject();
    }
}

namespace com.tools.device
{
    /// <summary>
    /// The installed app's version, taken from the host program's assembly version
    /// (major.minor.build as the name, the fourth part as the code), once Init has the activity.
    /// </summary>
    public static class AppUtils
    {
        private static AndroidJavaObject activity;

        public static void Init(AndroidJavaObject currentActivity)
        {
            activity = currentActivity;
        }

        public static string GetVersionCode()
        {
            return activity == null ? null : Assembly.GetEntryAssembly().GetName().Version.Revision.ToString();
        }

        public static string GetVersionName()
        {
            return activity == null ? null : Assembly.GetEntryAssembly().GetName().Version.ToString(3);
        }
    }
}
