// The start: does the host's part (Unity, the phone and the game's Lua scripts) around SdkManager,
// then runs one command a line from standard input.
using System;
using System.Collections;
using System.Linq;
using cn.sharesdk.unity3d;
using NetEarnSDK;
using UnityEngine;
using ZFrameWork;

public static class Program
{
    public static void Main()
    {
        SdkManager sdk = new GameObject("SdkManager").AddComponent<SdkManager>();
        // Set before Initial so that Initial reads true from isMobilePlatform; Awake, run by
        // AddComponent above, has already run before this.
        Application.isMobilePlatform = true;
        sdk.Initial();
        // Prints each E_CLOSE_ADS and E_CLICK_ADS message sent to Lua; MessageMgr hands a listener
        // its arguments as one object[], hence the cast, and each iteration captures its own
        // msgName.
        foreach (string msgName in new[] { "E_CLOSE_ADS", "E_CLICK_ADS" })
        {
            IManager<MessageMgr>.Instance.AddListener(EventMsgType.LUA, msgName,
                param => Console.WriteLine(msgName + " " + string.Join(" ", (object[]) param)));
        }

        string line;
        // Runs until standard input ends and ReadLine returns null; a failing command prints its
        // error and the loop goes on.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(sdk, line.Trim());
            }
            catch (Exception e)
            {
                // Calls made through reflection, such as SendMessage's, throw an exception that
                // wraps the real one, so the inner message is shown when there is one.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Run(SdkManager sdk, string line)
    {
        // A blank line gives no words, so FirstOrDefault is null and nothing runs; for "log  hi
        // there", words is [log, hi, there], arg is "hi" and rest is "hi there".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The line is trimmed, so the first word starts at index 0 and rest is everything after
        // it.
        string rest = words.Length > 1 ? line.Substring(words[0].Length).Trim() : "";
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "imei":
                Console.WriteLine(sdk.GetPhoneIMEI());
                break;
            case "ads":
                // Stored before HippoInitial runs; with no second word the user id is the empty
                // string.
                GlobalSettings.Instance.Connection.UserId = arg;
                sdk.HippoInitial();
                break;
            case "show":
                switch (arg)
                {
                    case "reward":
                        sdk.ShowRewardVideoAds(true);
                        break;
                    case "fullscreen":
                        sdk.ShowFullScreenAds(true);
                        break;
                    case "interstitial":
                        sdk.ShowInterstitialAds(true);
                        break;
                    case "banner":
                        sdk.ShowBannerAds(true);
                        break;
                    case "native":
                        sdk.ShowNativeExpressAds(true);
                        break;
                    default:
                        throw new ArgumentException("show reward|fullscreen|interstitial|banner|native");
                }

                break;
            case "hide":
                switch (arg)
                {
                    case "banner":
                        sdk.ShowBannerAds(false);
                        break;
                    case "native":
                        sdk.ShowNativeExpressAds(false);
                        break;
                    default:
                        throw new ArgumentException("hide banner|native");
                }

                break;
            case "close":
                // Acts as the SDK closing an ad: the second word is the placement id and the text
                // after it the extra JSON, so "close reward {}" gives ("rewarded", "reward",
                // "{}"); with no handler set nothing happens.
                HippoSDKBase.onClosed?.Invoke(AdType(arg), arg, rest.Substring(arg.Length).Trim());
                break;
            case "click":
                HippoSDKBase.onClicked?.Invoke(AdType(arg), arg);
                break;
            case "wechat":
                // Fewer than four words after the command leaves no signed-in user, so GetUserInfo
                // answers cancel; words past the fifth are ignored.
                AndroidImpl.wechatUser = words.Length < 5
                    ? null
                    : new Hashtable
                    {
                        { "nickname", words[1] }, { "openid", words[2] }, { "unionid", words[3] },
                        { "headimgurl", words[4] }
                    };
                // Prints the bind result, then the profile fields SdkManager holds once the
                // callback runs.
                sdk.TryBindWechat(result => Console.WriteLine(Text(result) + " " + sdk.nickname + " " +
                                                              sdk.openid + " " + sdk.unionid + " " +
                                                              sdk.headimgurl));
                break;
            case "guest":
                sdk.TryBindGuest(result => Console.WriteLine(Text(result) + " " + sdk.nickname + " " +
                                                             sdk.headimgurl));
                break;
            case "head":
                GlobalSettings.Instance.Connection.HeadUrl = arg;
                sdk.DownloadHeadToLocal(result => Console.WriteLine(Text(result)));
                break;
            case "event":
                // Every word after the event id goes on as one array.
                sdk.SendEvent(arg, words.Skip(2).ToArray());
                break;
            case "log":
                sdk.Log(rest);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>
    /// The ad type the SDK names for a word of the command line; any other word as it stands.
    /// </summary>
    private static string AdType(string word)
    {
        // "banner" has no case, so it passes through unchanged, as does any unknown word.
        switch (word)
        {
            case "reward":
                return HippoSDKBase.ADS_TYPE_REWARDED;
            case "native":
                return HippoSDKBase.ADS_TYPE_NATIVEEXPRESS;
            case "interstitial":
                return HippoSDKBase.ADS_TYPE_INTERSTITIAL;
            case "fullscreen":
                return HippoSDKBase.ADS_TYPE_FULLSCREEN;
            default:
                return word;
        }
    }

    /// <summary>
    /// Lowercase, unlike bool.ToString, which gives True or False.
    /// </summary>
    private static string Text(bool result)
    {
        return result ? "true" : "false";
    }
}
