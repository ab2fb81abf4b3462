/*
 * Connects the Unity game to Android-side services from one singleton that survives scene loads:
 * device version info through a Java helper, Bugly crash reporting, the Hippo ad SDK, ShareSDK
 * WeChat login and analytics events. Awake must run first, because it stores Instance and the
 * current activity that OnDeviceAwake passes to Java. Initial then sets up crash reporting, device
 * info and ShareSDK, while HippoInitial loads ads separately. Ad close and click events become
 * numbered E_CLOSE_ADS and E_CLICK_ADS messages for Lua. WeChat login runs through BindWechat,
 * Authorize, _Callback, OnComplete, OnAddAuthHandler, GetUserInfo and then OnAddUserHandler, which
 * answers the saved loginAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using NetEarnSDK;
using UnityEngine;
using cn.sharesdk.unity3d;

namespace ZFrameWork
{
    /// <summary>
    /// Other code reaches this component through the static Instance, which Awake sets;
    /// DontDestroyOnLoad keeps the same object across scene loads.
    /// </summary>
    public class SdkManager : MonoBehaviour, IWrap
    {
        #region 设备属性
        
        private static SdkManager instance;

        /// <summary>
        /// Stays null until Awake has run, and each Awake overwrites it without checking for an
        /// existing instance.
        /// </summary>
        public static SdkManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Awake reads currentActivity from UnityPlayer, and OnDeviceAwake hands it to the Java
        /// helper's Init, so Awake must come first.
        /// </summary>
        private AndroidJavaClass unityPlayer;
        private AndroidJavaObject currentActivity;
        private AndroidJavaClass AppUtils;
        /// <summary>
        /// Both version strings are null until Initial has run OnDeviceAwake, which fills them from
        /// the Java helper.
        /// </summary>
        public string VersionCode;
        public string VersionName;
        #endregion

        #region 聚合广告 属性

        /// <summary>
        /// PlayerPrefs key under which GetPhoneIMEI stores the device id, so the first id produced
        /// is returned by every later call.
        /// </summary>
        private string DeviceIdKey = "DeviceIdKey";

        /// <summary>
        /// Each placement id feeds both the load lists built in HippoInitial and the show, hide and
        /// loaded checks, so editing one field here changes all of them.
        /// </summary>
        private string AD_REWARD_REVIVE = "YOUR_HIPPO_REWARDED_ID";
        private string AD_BANNER = "YOUR_HIPPO_BANNER_ID";
        private string AD_NATIVEEXPRESS = "YOUR_HIPPO_NATIVE_EXPRESS_ID";
        private string AD_INTERSTITIAL = "YOUR_HIPPO_INTERSTITIAL_ID";
        private string AD_FULLSCREEN = "YOUR_HIPPO_INTERSTITIAL_ID";

        /// <summary>
        /// These lists stay empty until HippoInitial replaces each with a one-element list;
        /// LoadAdsAndRegisterCallback turns them into arrays for the SDK init calls.
        /// </summary>
        List<string> hippoRewardVideoIds = new List<string>();
        List<string> hippoBannerIds = new List<string>();
        List<string> hippoNativeExpressIds = new List<string>();
        List<string> hippoInterstitialIds = new List<string>();
        List<string> hippoFullScreenIds = new List<string>();

        /// <summary>
        /// CheckAdLoaded returns false while this is false, which blocks the rewarded, full-screen
        /// and interstitial Show methods but not banner or native express.
        /// </summary>
        private bool isAdsInited = false;

        public delegate void HippoRewardedCallback();

        /// <summary>
        /// 播放广告结束回调
        /// </summary>
        public static HippoRewardedCallback rewardedCallback = null;

        public delegate void HippoAdClosedCallback();

        /// <summary>
        /// 广告结束回调
        /// </summary>
        private static HippoAdClosedCallback _closedCallback = null;

        /// <summary>
        /// 广告结束回调属性
        /// </summary>
        public static HippoAdClosedCallback closedCallback
        {
            get { return _closedCallback; }
            set { _closedCallback = value; }
        }

        #endregion

        #region 微信分享 属性

        /// <summary>
        /// Shared request counter, pre-incremented by both Authorize and GetUserInfo, so the first
        /// request of either kind gets id 1 and the next gets 2.
        /// </summary>
        private int reqID = 0;
        /// <summary>
        /// Set only at the end of OnShareAwake, after the platform config has been passed on and
        /// the auth and user handlers are registered.
        /// </summary>
        private bool isShareInited = false;

        /// <summary>
        /// 授权/获取用户信息回调
        /// </summary>
        /// <param name="reqID">请求ID</param>
        /// <param name="state">结果状态</param>
        /// <param name="type">平台类型</param>
        /// <param name="data">平台返回数据</param>
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        /// <summary>
        /// Passed with appSecret to InitSDK in OnShareAwake.
        /// </summary>
        private string appKey = "YOUR_SHARESDK_APP_KEY";
        private string appSecret = "YOUR_SHARESDK_APP_SECRET";
        /// <summary>
        /// Built in OnShareAwake, whose reflection pass turns its non-null DevInfo fields into the
        /// platform config.
        /// </summary>
        DevInfoSet devInfo;
        /// <summary>
        /// Created in OnShareAwake; Authorize and GetUserInfo call through it, so Initial must have
        /// run before any login attempt.
        /// </summary>
        public ShareSDKImpl shareSDKUtils;

        /// <summary>
        /// 授权监听器
        /// </summary>
        public EventHandler authHandler;

        /// <summary>
        /// 分享监听器
        /// </summary>
        public EventHandler shareHandler;

        /// <summary>
        /// 获取用户资料监听器
        /// </summary>
        public EventHandler showUserHandler;

        /// <summary>
        /// 获取好友关系监听器
        /// </summary>
        public EventHandler getFriendsHandler;

        /// <summary>
        /// 关注好友监听器
        /// </summary>
        public EventHandler followFriendHandler;

        /// <summary>
        /// Copied into devInfo.wechat in OnShareAwake and from there into the platform config
        /// table.
        /// </summary>
        private string AppID = "YOUR_WECHAT_APP_ID";
        private string WechatAppSecret = "YOUR_WECHAT_APP_SECRET";
        /// <summary>
        /// Pending login answer: BindWechat sets it, failure or cancel in either handler calls it
        /// with (null, false), and only a successful user-info result calls it with data and then
        /// clears it.
        /// </summary>
        private Action<Hashtable, bool> loginAction; //微信登录成功回调

        /// <summary>
        /// These four fields are filled from the returned table by TryBindWechat or TryBindGuest; a
        /// key the table lacks leaves the earlier value in place.
        /// </summary>
        [HideInInspector]
        public string nickname;

        [HideInInspector]
        public string unionid;

        [HideInInspector]
        public string openid;

        [HideInInspector]
        public string headimgurl;

        #endregion

        #region 友盟统计

        /// <summary>
        /// Reports only the ShareSDK setup flag; neither the ad nor the analytics flag is part of
        /// it.
        /// </summary>
        public bool IsInitedAll => isShareInited;

        /// <summary>
        /// Set by OnUmengAwake; SendEvent does not consult it.
        /// </summary>
        private bool isUmengInited = false;

        #endregion
        /// <summary>
        /// Creating the Java class and reading its static currentActivity happens here, so the
        /// activity is ready before Initial calls into the device helper.
        /// </summary>
        private void Awake()
        {
            instance = this;
            this.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            this.currentActivity =
                this.unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            LogHelper.Log("初始化currentActivity成功");
            GameObject.DontDestroyOnLoad(gameObject);
        }


        /// <summary>
        /// Debug mode for Bugly follows the dev type on every platform, but the SDK is started and
        /// the exception handler installed only on mobile; ads are not started here and need
        /// HippoInitial.
        /// </summary>
        public void Initial()
        {
           
            if (GlobalSettings.Instance.Game.devType == DevType.Debug)
            {
                BuglyAgent.ConfigDebugMode(true);
            }
            else
            {
                BuglyAgent.ConfigDebugMode(false);
            }

            if (Application.isMobilePlatform)
            {
                BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
                BuglyAgent.EnableExceptionHandler();
                // Logs at error severity or above are reported automatically.
                BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogError);
            }
             
            OnDeviceAwake(); // 初始化device属性
            OnShareAwake(); // 初始化ShareSDK属性
        }

        public void Log(string msg)
        {
            LogHelper.Log(msg);
        }

        /// <summary>
        /// The helper's Init takes the activity from Awake before the version getters are called;
        /// both results are logged and kept in the public fields.
        /// </summary>
        private void OnDeviceAwake()
        {
            this.AppUtils = new AndroidJavaClass("com.tools.device.AppUtils");
            this.AppUtils.CallStatic("Init", currentActivity);
            this.VersionCode = this.AppUtils.CallStatic<string>("GetVersionCode");
            this.VersionName = this.AppUtils.CallStatic<string>("GetVersionName");
            LogHelper.Log("VersionCode :" + this.VersionCode);
            LogHelper.Log("VersionName :" + this.VersionName);
        }

        /// <summary>
        /// Fallback id made of HttpApiHelps.randomChars() followed by DateUtil.GetTimeStamp(false).
        /// </summary>
        private string GetFakeIMEI()
        {
            // Called when no usable device id exists; GetPhoneIMEI saves the result, so it is
            // generated once while the saved key remains.
            return HttpApiHelps.randomChars() + DateUtil.GetTimeStamp(false);
        }

        // 获取手机唯一标识
        public string GetPhoneIMEI()
        {
            // A saved id always wins, so the id stays the same across launches until PlayerPrefs
            // is cleared.
            if (PlayerPrefs.HasKey(DeviceIdKey))
            {
                return PlayerPrefs.GetString(DeviceIdKey);
            }

            string did = "";
            // On mobile, Unity's device identifier is used unless it is empty or shorter than 5
            // characters (for example "abc" falls back to a generated id); off mobile the
            // generated id is always used.
            if (Application.isMobilePlatform)
            {
                did = SystemInfo.deviceUniqueIdentifier;
                if (did == "" || did.Length < 5)
                {
                    did = GetFakeIMEI();
                }

                PlayerPrefs.SetString(DeviceIdKey, did);
            }
            else
            {
                did = GetFakeIMEI();
            }

            // Both branches end here with the id saved, so the next call returns through the early
            // check.
            PlayerPrefs.SetString(DeviceIdKey, did);
            return did;
        }


        /// <summary>
        /// 聚合广告初始化
        /// </summary>
        public void HippoInitial()
        {
            // Each list is rebuilt with its single placement id, and GlobalSettings must already
            // hold the UserId passed to setUserId below.
            hippoRewardVideoIds = new List<string>() { AD_REWARD_REVIVE };
            hippoBannerIds = new List<string>() { AD_BANNER };
            hippoNativeExpressIds = new List<string> { AD_NATIVEEXPRESS };
            hippoInterstitialIds = new List<string> { AD_INTERSTITIAL };
            hippoFullScreenIds = new List<string> { AD_FULLSCREEN };
            LogHelper.Log("欢迎使用HippoAdSDK");
            HippoSDKAndroid.logMode();
            HippoSDKAndroid.setUserId(GlobalSettings.Instance.Connection.UserId);
            HippoSDKAndroid.setShouldVerifyRewarded();
            // The load step is called directly with true, so isAdsInited becomes true without
            // waiting for any init result from the SDK.
            LoadAdsAndRegisterCallback(true, "");
        }

        /// <summary>
        /// The result is stored as isAdsInited; on false the method returns before any ad is loaded
        /// or any callback is registered.
        /// </summary>
        private void LoadAdsAndRegisterCallback(bool result, string msg)
        {
            LogHelper.Log(">>>>>>>>>>>聚合广告初始化结果Ads >>>>>>>>>>>> " + result);
            isAdsInited = result;
            if (result == false)
            {
                return;
            }

            HippoSDKAndroid.initRewardedVideoAd(hippoRewardVideoIds.ToArray());
            HippoSDKAndroid.initBannerAd(hippoBannerIds.ToArray());
            HippoSDKAndroid.initFullScreenVideoAd(hippoFullScreenIds.ToArray());

            HippoNativeExpressStyle nativeStyle = new HippoNativeExpressStyle();
             
            nativeStyle.radius = 20;
            // Native express ads are sized to the full screen width, with the height rounded up
            // from width × 0.695; for example, width 1080 gives 750.6, which becomes 751.
            HippoSDKAndroid.initNativeExpressAd(hippoNativeExpressIds.ToArray(), Screen.width,
                Mathf.CeilToInt(Screen.width * 0.695f),
                nativeStyle);

            LogHelper.Log("Screen Safe x:  " + Screen.safeArea.x + "  y: " + Screen.safeArea.y + " width :" +
                          Screen.safeArea.width + "height :" +
                          Screen.safeArea.height);
            // Y is half the screen height (integer division) plus the height lost outside the safe
            // area; for example, height 2340 with safe height 2260 gives 1170 + 80 = 1250.
            HippoSDKAndroid.setNativeExpressPosition(AD_NATIVEEXPRESS, 0,
                Mathf.CeilToInt(Screen.height / 2 + (Screen.height - Screen.safeArea.height)));

            // The delegates are assigned before registCallBack so that SDK events reach the
            // private handlers below.
            HippoSDKBase.onAdload = AdLoaded;
            HippoSDKBase.onReward = AdRewarded;
            HippoSDKBase.onError = AdError;
            HippoSDKBase.onClosed = AdClosed;
            HippoSDKBase.onClicked = AdClicked;
            HippoSDKAndroid.registCallBack();
        }

        /// <summary>
        /// Returns false before the ads are initialised, otherwise whatever the SDK reports for
        /// that placement.
        /// </summary>
        public bool CheckAdLoaded(string id)
        {
            if (!isAdsInited)
            {
                return false;
            }

            return HippoSDKAndroid.IsLoadedAd(id);
        }

        /// <summary>
        /// False does nothing (there is no hide step), and true shows the ad only when it is
        /// loaded; otherwise nothing is shown and no close event follows.
        /// </summary>
        public void ShowRewardVideoAds(bool value)
        {
            LogHelper.Log(" 观看激励视频广告  : " + value);
            if (value && CheckAdLoaded(AD_REWARD_REVIVE))
            {
                HippoSDKAndroid.showVideoAd(AD_REWARD_REVIVE);
            }
        }

        /// <summary>
        /// No loaded check: true always asks the SDK to show the banner at the bottom, and false
        /// hides it.
        /// </summary>
        public void ShowBannerAds(bool value)
        {
            if (value)
            {
                HippoSDKAndroid.showBannerAd(AD_BANNER, BannerPosition.BOTTOM);
            }
            else
            {
                HippoSDKAndroid.hideBannerAd(AD_BANNER);
            }
        }

        public void ShowFullScreenAds(bool value)
        {
            // The log line calls CheckAdLoaded too, so the SDK is asked about the full-screen
            // placement twice per call.
            LogHelper.Log(" 观看全屏视频广告  : " + value + ":" + CheckAdLoaded(AD_FULLSCREEN));
            if (value && CheckAdLoaded(AD_FULLSCREEN))
            {
                HippoSDKAndroid.showFullScreenVideoAd(AD_FULLSCREEN);
            }
        }

        public void ShowInterstitialAds(bool value)
        {
            LogHelper.Log(" 观看插屏视频广告  : " + value);
            if (value && CheckAdLoaded(AD_INTERSTITIAL))
            {
                HippoSDKAndroid.showInterstitialAd(AD_INTERSTITIAL);
            }
        }

        /// <summary>
        /// Like the banner, this shows or hides without checking whether the ad has loaded.
        /// </summary>
        public void ShowNativeExpressAds(bool value)
        {
            LogHelper.Log(" 观看信息流广告  : " + value);
            if (value)
            {
                HippoSDKAndroid.showNativeExpressAd(AD_NATIVEEXPRESS);
            }
            else
            {
                HippoSDKAndroid.hideNativeExpressAd(AD_NATIVEEXPRESS);
            }
        }

        /// <summary>
        /// Load, reward and error events are only logged; the reward callback sends no message.
        /// </summary>
        private void AdLoaded(string adType, string hippoPlacementId)
        {
            LogHelper.Log("hippo_sdk : adloaded|" + adType + "|" + hippoPlacementId);
        }

        private void AdRewarded(string hippoPlacementId, string extraJson)
        {
            LogHelper.Log("hippo_sdk : adRewarded|" + hippoPlacementId + ", extraJson:" + extraJson);
        }

        private void AdError(string adType, string errorMessage)
        {
            LogHelper.Log("hippo_sdk : AdError|" + errorMessage);
        }

        /// <summary>
        /// Sends E_CLOSE_ADS to Lua with a type code (0 rewarded, 1 native express, 2 interstitial,
        /// 3 full screen) and transCode; any other adType sends nothing.
        /// </summary>
        private void AdClosed(string adType, string hippoPlacementId, string extraJson)
        {
            LogHelper.Log("hippo_sdk : AdClosed|" + hippoPlacementId + ", extraJson:" + extraJson);

            // Stays "00" for every non-rewarded ad and whenever the rewarded extraJson lacks a
            // non-null transCode.
            string transCode = "00";
            if (adType == HippoSDKBase.ADS_TYPE_REWARDED)
            {
                // Undecodable JSON or a non-object result fails the cast or gives a null table;
                // the exception is swallowed and transCode keeps "00".
                try
                {
                    Hashtable table = (Hashtable) MiniJSON.jsonDecode(extraJson);

                    if (table.ContainsKey("transCode") && table["transCode"] != null)
                    {
                        transCode = table["transCode"].ToString();
                    }
                }
                catch (Exception)
                {
                }
            }


            //0 激励视频  1 信息流  2 插屏 3 全屏视频
            if (adType == HippoSDKBase.ADS_TYPE_REWARDED)
            {
                // 激励视频
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLOSE_ADS", 0, transCode);
            }
            else if (adType == HippoSDKBase.ADS_TYPE_NATIVEEXPRESS)
            {
                // 信息流
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLOSE_ADS", 1, transCode);
            }
            else if (adType == HippoSDKBase.ADS_TYPE_INTERSTITIAL)
            {
                // 插屏
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLOSE_ADS", 2, transCode);
            }
            else if (adType == HippoSDKBase.ADS_TYPE_FULLSCREEN)
            {
                // 全屏视频
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLOSE_ADS", 3, transCode);
            }
        }

        /// <summary>
        /// Uses the same 0 to 3 type codes as AdClosed but sends E_CLICK_ADS without a transCode.
        /// </summary>
        private void AdClicked(string adType, string hippoPlacementId)
        {
            LogHelper.Log("hippo_sdk : AdClicked|" + adType + "|" + hippoPlacementId);
            //0 激励视频  1 信息流  2 插屏 3 全屏视频
            if (adType == HippoSDKBase.ADS_TYPE_REWARDED)
            {
                // 激励视频
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLICK_ADS", 0);
            }
            else if (adType == HippoSDKBase.ADS_TYPE_NATIVEEXPRESS)
            {
                // 信息流
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLICK_ADS", 1);
            }
            else if (adType == HippoSDKBase.ADS_TYPE_INTERSTITIAL)
            {
                // 插屏
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLICK_ADS", 2);
            }
            else if (adType == HippoSDKBase.ADS_TYPE_FULLSCREEN)
            {
                // 全屏视频
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLICK_ADS", 3);
            }
        }

        #region 微信分享
        
        /// <summary>
        /// Assigns rather than combines, so only the last handler passed is kept.
        /// </summary>
        public void AddAuthHandler(EventHandler handler)
        {
            authHandler = handler;
        }

        public void AddUserHandler(EventHandler handler)
        {
            showUserHandler = handler;
        }

        /// <summary>
        /// Reflects over DevInfoSet's public fields; each non-null DevInfo becomes a table of its
        /// field values as strings, keyed by the int in its type field. Only the wechat entry is
        /// filled here.
        /// </summary>
        public void OnShareAwake()
        {
            devInfo = new DevInfoSet();
            devInfo.wechat = new WeChat();

            devInfo.wechat.AppId = AppID;
            devInfo.wechat.AppSecret = WechatAppSecret;

            // 传入各个平台的设置信息
            Type setType = devInfo.GetType();
            // Keys are the platforms' type ids, and Hashtable.Add throws if two DevInfo fields
            // carry the same id.
            Hashtable platformConfig = new Hashtable();

            // 微信分享参数
            FieldInfo[] fields = setType.GetFields();
            foreach (FieldInfo field in fields)
            {
                // Every public field of DevInfoSet is cast to DevInfo, so a field of any other
                // type throws InvalidCastException here.
                DevInfo info = (DevInfo) field.GetValue(devInfo);
                if (null != info)
                {
                    // Each DevInfo needs a public field named type whose value unboxes to int.
                    int typeId = (int) info.GetType().GetField("type").GetValue(info);
                    FieldInfo[] infoFields = info.GetType().GetFields();
                    Hashtable content = new Hashtable();
                    foreach (FieldInfo infoField in infoFields)
                    {
                        // Skips any field whose name is a suffix of "type", which covers the type
                        // field itself.
                        if (!"type".EndsWith(infoField.Name))
                        {
                            // Flag fields are lowercased because Convert.ToString(true) yields
                            // "True"; this makes the value "true".
                            if ("Enable".EndsWith(infoField.Name) ||
                                "ShareByAppClient".EndsWith(infoField.Name) ||
                                "BypassApproval".EndsWith(infoField.Name) ||
                                "WithShareTicket".EndsWith(infoField.Name))
                            {
                                content.Add(infoField.Name,
                                    Convert.ToString(infoField.GetValue(info)).ToLower());
                            }
                            else
                            {
                                content.Add(infoField.Name, Convert.ToString(infoField.GetValue(info)));
                            }
                        }
                    }

                    platformConfig.Add(typeId, content);
                }
            }

            // InitSDK with the key and secret runs first, then loop share, channel id and the
            // platform config, before the handlers are attached.
            shareSDKUtils = new AndroidImpl(gameObject);

            // 在这里初始化ShareSDK
            shareSDKUtils.InitSDK(appKey, appSecret);

            shareSDKUtils.PrepareLoopShare();

            // 主动设置渠道id
            shareSDKUtils.setChannelId();

            // 传入各个平台的设置信息
            // 这一点需要全平台统一，要让各个平台的所有的可配置值统一放到这个代码块之中，其他地方均不填写
            shareSDKUtils.SetPlatformConfig(platformConfig);

            // 注册授权与用户信息回调
            AddAuthHandler(OnAddAuthHandler);
            // Both handlers are attached before isShareInited turns true, so auth and user-info
            // results have a receiver once IsInitedAll reports true.
            AddUserHandler(OnAddUserHandler);
            isShareInited = true;
        }
        

        /// <summary>
        /// 以游客身份进入游戏
        /// </summary>
        private void AuthByVisitor(Action<Hashtable, bool> action = null)
        {
            // Guest data is a fixed table with only headimgurl and nickname, built without any
            // network call, and the callback runs at once with true.
            Hashtable data = new Hashtable();
//         	nickname	微信昵称	string
// sex	性别，值为1时是男性，值为2时是女性，值为0时是未知	number
// city	普通用户个人资料填写的城市	string
// country	国家，如中国为CN	string
// headimgurl	用户头像，最后一个数值代表正方形头像大小（有0、46、64、96、132数值可选，0代表640*640正方形头像），用户没有头像时该项为空。若用户更换头像，原有头像URL将失效。
// privilege	用户特权信息，json 数组，如微信沃卡用户为（chinaunicom）
// province	普通用户个人资料填写的省份	string

            data.Add("headimgurl", "http://assets.example/headimg.jpg");
            data.Add("nickname", "游客9527");


            // 回调一定要在登录成功之后调用
            action?.Invoke(data, true);
        }
        /// <summary>
        /// 绑定微信
        /// </summary>

        private void BindWechat(Action<Hashtable, bool> action = null)
        {
            // Overwrites any pending loginAction, so only the latest caller is answered; Authorize
            // then starts the auth, user-info and callback chain.
            loginAction = action;
            Authorize(PlatformType.WeChat);
        }

        IEnumerator BindCallback(string headImageUrl, Action<bool> callback)
        {
            // On success the bytes are saved as Head.jpg, and Game.HeadUrl is pointed at that
            // local name and saved.
            Action<byte[]> action = _www =>
            {
                LogHelper.Log("下载头像成功，开始保存到本地");
                IManager<AssetMgr>.Instance.SaveLocalTexture(_www, "Head.jpg");
                GlobalSettings.Instance.Game.HeadUrl = "Head.jpg";
                GlobalSettings.Save();
                LogHelper.Log("保存到本地成功");
            };
            // IsFinished is reset before the download starts. This coroutine ends immediately, and
            // the outcome arrives through callback via Download.
            IManager<WWWTools>.Instance.IsFinished = false;
            StartCoroutine(IManager<WWWTools>.Instance.Download(headImageUrl, action, callback));
            yield break;
        }

        /// <summary>
        /// Downloads from GlobalSettings.Instance.Connection.HeadUrl, not from the headimgurl field
        /// that the bind methods fill.
        /// </summary>
        public void DownloadHeadToLocal(Action<bool> callback)
        {
            LogHelper.Log("开始下载头像");
            StartCoroutine(BindCallback(GlobalSettings.Instance.Connection.HeadUrl, callback));
        }

        /// <summary>
        /// 尝试绑定微信
        /// </summary>
        public void TryBindWechat(Action<bool> callback)
        {
            // On success, SendEvent is given an empty array, which it replaces with its default
            // unparam/0 pair; each present key is cast to string before callback(true).
            BindWechat((data, result) =>
            {
                if (result)
                {
                    Instance.SendEvent("10003", new string[0]);
                    LogHelper.Log("微信获取用户信息成功");
                    if (data.Contains("nickname"))
                    {
                        this.nickname = (string) data["nickname"];
                    }

                    //用户ID 可能为null 要先判断
                    if (data.Contains("unionid"))
                    {
                        this.unionid = (string) data["unionid"];
                    }

                    //用户ID 可能为null 要先判断
                    if (data.Contains("openid"))
                    {
                        this.openid = (string) data["openid"];
                    }

                    if (data.Contains("headimgurl"))
                    {
                        this.headimgurl = (string) data["headimgurl"];
                    }

                    callback?.Invoke(true);
                }
                else
                {
                    callback?.Invoke(false);
                }
            });
        }

        /// <summary>
        /// AuthByVisitor always passes true and runs synchronously, so the callback gets true
        /// before this method returns.
        /// </summary>
        public void TryBindGuest(Action<bool> callback)
        {
            AuthByVisitor((data, result) =>
            {
                if (result)
                {
                    LogHelper.Log("游客用户信息成功");
                    if (data.Contains("nickname"))
                    {
                        this.nickname = (string) data["nickname"];
                    }


                    if (data.Contains("headimgurl"))
                    {
                        this.headimgurl = (string) data["headimgurl"];
                    }

                    callback?.Invoke(true);
                }
                else
                {
                    callback?.Invoke(false);
                }
            });
        }
        
        /// <summary>
        /// Success starts the user-info request and leaves loginAction pending for
        /// OnAddUserHandler; failure and cancel answer it with (null, false) without clearing it.
        /// </summary>
        private void OnAddAuthHandler(int reqID, ResponseState state, PlatformType type, Hashtable data)
        {
            if (state == ResponseState.Success)
            {
                LogHelper.Log("微信授权成功,请求用户信息");

                GetUserInfo(PlatformType.WeChat);
            }
            else if (state == ResponseState.Fail)
            {
                LogHelper.LogError("fail! error code = " + data["error_code"] + "; error msg = " + data["error_msg"]);
                if (loginAction != null)
                {
                    loginAction(null, false);
                }
            }
            else if (state == ResponseState.Cancel)
            {
                LogHelper.LogError("cancel !");
                if (loginAction != null)
                {
                    loginAction(null, false);
                }
            }
        }

        /// <summary>
        /// Only this success branch clears loginAction, so a later success cannot answer the same
        /// caller twice.
        /// </summary>
        private void OnAddUserHandler(int reqID, ResponseState state, PlatformType type, Hashtable data)
        {
            if (state == ResponseState.Success)
            {
                LogHelper.Log("用户信息获取成功,执行回调：" + (loginAction != null));
                if (loginAction != null)
                {
                    loginAction(data, true);
                }

                loginAction = null;
            }
            else if (state == ResponseState.Fail)
            {
                // The failure table is expected to hold stack and msg keys, unlike the error_code
                // and error_msg read by the auth handler.
                LogHelper.LogError("fail! throwable stack = " + data["stack"] + "; error msg = " + data["msg"]);
                if (loginAction != null)
                {
                    loginAction(null, false);
                }
            }
            else if (state == ResponseState.Cancel)
            {
                LogHelper.LogError("cancel !");
                if (loginAction != null)
                {
                    loginAction(null, false);
                }
            }
        }
        
        /// <summary>
        /// 授权
        /// </summary>
        /// <param name="platform">平台类型</param>
        /// <returns>操作ID</returns>
        public int Authorize(PlatformType platform)
        {
            // Pre-increment: the first request sends and returns 1.
            reqID++;
            shareSDKUtils.Authorize(reqID, platform);
            return reqID;
        }

        /// <summary>
        /// 获取用户资料
        /// </summary>
        /// <param name="platform">平台类型</param>
        /// <returns>操作ID</returns>
        public int GetUserInfo(PlatformType platform)
        {
            reqID++;
            shareSDKUtils.GetUserInfo(reqID, platform);
            return reqID;
        }

        #endregion

        #region 各种回调

        /// <summary>
        /// Ignores null text and tables that decode to null or empty. Status 1 routes to
        /// OnComplete, 2 to OnError and 3 to OnCancel; any other status is dropped.
        /// </summary>
        private void _Callback(string data)
        {
            if (data == null)
            {
                return;
            }

            Hashtable ht = (Hashtable) MiniJSON_SHARESDK.jsonDecode(data);
            if (ht == null || ht.Count <= 0)
            {
                return;
            }

            // Convert.ToInt32(null) gives 0, so a missing status is dropped and a missing action
            // reaches no handler.
            int state = Convert.ToInt32(ht["status"]);
            int reqId = Convert.ToInt32(ht["reqID"]);
            PlatformType platform = (PlatformType) Convert.ToInt32(ht["platform"]);
            int action = Convert.ToInt32(ht["action"]);

            switch (state)
            {
                case 1: // 成功
                    Console.WriteLine(data);
                    // A missing res entry passes null on to the handlers.
                    Hashtable res = (Hashtable) ht["res"];
                    OnComplete(reqId, platform, action, res);
                    break;
                case 2: // 失败
                    Console.WriteLine(data);
                    Hashtable throwable = (Hashtable) ht["res"];
                    OnError(reqId, platform, action, throwable);
                    break;
                case 3: // 取消
                    OnCancel(reqId, platform, action);
                    break;
            }
        }

        /// <summary>
        /// Action codes: 1 auth, 2 friends, 6 follow, 8 user info, 9 share; 3, 4, 5, 7 and unknown
        /// codes are ignored. OnComplete and OnCancel use the same mapping and must stay in step
        /// with it.
        /// </summary>
        public void OnError(int reqID, PlatformType platform, int action, Hashtable throwable)
        {
            switch (action)
            {
                case 1:
                    if (authHandler != null)
                    {
                        authHandler(reqID, ResponseState.Fail, platform, throwable);
                    }

                    break;
                case 2:
                    if (getFriendsHandler != null)
                    {
                        getFriendsHandler(reqID, ResponseState.Fail, platform, throwable);
                    }

                    break;
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (followFriendHandler != null)
                    {
                        followFriendHandler(reqID, ResponseState.Fail, platform, throwable);
                    }

                    break;
                case 7:
                    break;
                case 8:
                    if (showUserHandler != null)
                    {
                        showUserHandler(reqID, ResponseState.Fail, platform, throwable);
                    }

                    break;
                case 9:
                    if (shareHandler != null)
                    {
                        shareHandler(reqID, ResponseState.Fail, platform, throwable);
                    }

                    break;
            }
        }

        public void OnComplete(int reqID, PlatformType platform, int action, Hashtable res)
        {
            switch (action)
            {
                case 1:
                    if (authHandler != null)
                    {
                        authHandler(reqID, ResponseState.Success, platform, res);
                    }

                    break;
                case 2:
                    if (getFriendsHandler != null)
                    {
                        getFriendsHandler(reqID, ResponseState.Success, platform, res);
                    }

                    break;
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (followFriendHandler != null)
                    {
                        followFriendHandler(reqID, ResponseState.Success, platform, res);
                    }

                    break;
                case 7:
                    break;
                case 8:
                    if (showUserHandler != null)
                    {
                        showUserHandler(reqID, ResponseState.Success, platform, res);
                    }

                    break;
                case 9:
                    if (shareHandler != null)
                    {
                        shareHandler(reqID, ResponseState.Success, platform, res);
                    }

                    break;
            }
        }

        /// <summary>
        /// Cancel carries no result table, so every handler gets null data.
        /// </summary>
        public void OnCancel(int reqID, PlatformType platform, int action)
        {
            switch (action)
            {
                case 1:
                    if (authHandler != null)
                    {
                        authHandler(reqID, ResponseState.Cancel, platform, null);
                    }

                    break;
                case 2:
                    if (getFriendsHandler != null)
                    {
                        getFriendsHandler(reqID, ResponseState.Cancel, platform, null);
                    }

                    break;
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (followFriendHandler != null)
                    {
                        followFriendHandler(reqID, ResponseState.Cancel, platform, null);
                    }

                    break;
                case 7:
                    break;
                case 8:
                    if (showUserHandler != null)
                    {
                        showUserHandler(reqID, ResponseState.Cancel, platform, null);
                    }

                    break;
                case 9:
                    if (shareHandler != null)
                    {
                        shareHandler(reqID, ResponseState.Cancel, platform, null);
                    }

                    break;
            }
        }

        #endregion

        #region 友盟相关

        /// <summary>
        /// Only sets the flag; nothing else depends on it.
        /// </summary>
        void OnUmengAwake()
        {
            isUmengInited = true;
        }

        /// <summary>
        /// Logs in Debug builds, then does nothing off mobile. The array is read as key/value
        /// pairs, so ["level","3","mode"] becomes {level:"3", mode:""}, and a null or empty array
        /// becomes {unparam:"0"}. A repeated key makes Dictionary.Add throw.
        /// </summary>
        public void SendEvent(string eventId, string[] param)
        {
            if (GlobalSettings.Instance.Game.devType == DevType.Debug)
                LogHelper.Log(String.Format("客户端友盟打点：EventId[{0} ParamLength[{1}]]", eventId, param == null ? 0 : param.Length));
            if (!Application.isMobilePlatform)
                return;
            Dictionary<string, string> paramMap = new Dictionary<string, string>();
            if (param == null || param.Length == 0)
            {
                param = new string[2];
                param[0] = "unparam";
                param[1] = 0.ToString();
            }

            if (param != null && param.Length != 0)
            {
                for (int i = 0; i < param.Length; i += 2)
                {
                    if (param.Length > i + 1)
                    {
                        paramMap.Add(param[i], param[i + 1]);
                    }
                    else
                    {
                        paramMap.Add(param[i], "");
                    }
                }
            }

            // The event goes out through the ad SDK's sendEvent.
            HippoSDKAndroid.sendEvent(eventId, paramMap);
        }

        #endregion
    }
}
