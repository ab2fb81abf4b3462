// Stand-in for the Hippo ad SDK (NetEarnSDK): it plays no ads and prints what it was asked. It
// raises no callback by itself: whoever plays the ad's viewer calls HippoSDKBase's delegates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetEarnSDK
{
    /// <summary>
    /// The ad types and the callbacks that the SDK raises.
    /// </summary>
    public static class HippoSDKBase
    {
        public const string ADS_TYPE_REWARDED = "rewarded";
        public const string ADS_TYPE_NATIVEEXPRESS = "nativeExpress";
        public const string ADS_TYPE_INTERSTITIAL = "interstitial";
        public const string ADS_TYPE_FULLSCREEN = "fullScreen";

        /// <summary>
        /// (adType, placementId)
        /// </summary>
        public static Action<string, string> onAdload;

        /// <summary>
        /// (placementId, extraJson)
        /// </summary>
        public static Action<string, string> onReward;

        /// <summary>
        /// (adType, errorMessage)
        /// </summary>
        public static Action<string, string> onError;

        /// <summary>
        /// (adType, placementId, extraJson)
        /// </summary>
        public static Action<string, string, string> onClosed;

        /// <summary>
        /// (adType, placementId)
        /// </summary>
        public static Action<string, string> onClicked;
    }

    public class HippoNativeExpressStyle
    {
        public int radius;
    }

    public static class HippoSDKAndroid
    {
        private static readonly HashSet<string> loadedIds = new HashSet<string>();

        public static void logMode()
        {
            Print("logMode");
        }

        public static void setUserId(string userId)
        {
            Print("setUserId " + userId);
        }

        public static void setShouldVerifyRewarded()
        {
            Print("setShouldVerifyRewarded");
        }

        public static void initRewardedVideoAd(string[] ids)
        {
            Load("initRewardedVideoAd", ids);
        }

        public static void initBannerAd(string[] ids)
        {
            Load("initBannerAd", ids);
        }

        public static void initFullScreenVideoAd(string[] ids)
        {
            Load("initFullScreenVideoAd", ids);
        }

        public static void initNativeExpressAd(string[] ids, int width, int height, HippoNativeExpressStyle style)
        {
            Load("initNativeExpressAd", ids);
            Print("native size " + width + "x" + height + " radius " + style.radius);
        }

        public static void setNativeExpressPosition(string id, int x, int y)
        {
            Print("setNativeExpressPosition " + id + " " + x + "," + y);
        }

        public static void registCallBack()
        {
            Print("registCallBack");
        }

        /// <summary>
        /// True only for an id that an init call was given.
        /// </summary>
        public static bool IsLoadedAd(string id)
        {
            return loadedIds.Contains(id);
        }

        public static void showVideoAd(string id)
        {
            Print("showVideoAd " + id);
        }

        public static void showFullScreenVideoAd(string id)
        {
            Print("showFullScreenVideoAd " + id);
        }

        public static void showInterstitialAd(string id)
        {
            Print("showInterstitialAd " + id);
        }

        public static void showNativeExpressAd(string id)
        {
            Print("showNativeExpressAd " + id);
        }

        public static void hideNativeExpressAd(string id)
        {
            Print("hideNativeExpressAd " + id);
        }

        /// <summary>
        /// position is the game's BannerPosition, which this assembly cannot name.
        /// </summary>
        public static void showBannerAd(string id, Enum position)
        {
            Print("showBannerAd " + id + " " + position);
        }

        public static void hideBannerAd(string id)
        {
            Print("hideBannerAd " + id);
        }

        public static void sendEvent(string eventId, Dictionary<string, string> param)
        {
            Print("sendEvent " + eventId + " " + string.Join(" ", param.Select(p => p.Key + "=" + p.Value)));
        }

        private static void Load(string call, string[] ids)
        {
            loadedIds.UnionWith(ids);
            Print(call + " " + string.Join(",", ids));
        }

        private static void Print(string call)
        {
            Console.WriteLine("HippoSDK: " + call);
        }
    }
}
