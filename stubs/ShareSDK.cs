// Stand-in for ShareSDK (cn.sharesdk.unity3d) and the phone's WeChat app. It answers as the SDK
// does: a JSON text sent to the GameObject's _Callback, holding status (1 success, 2 fail,
// 3 cancel), reqID, platform, action (1 authorize, 8 user info) and res.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        WeChat
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }

    /// <summary>
    /// A platform's settings; each public field of a subclass is one setting, type its PlatformType.
    /// </summary>
    public class DevInfo
    {
    }

    public class WeChat : DevInfo
    {
        public int type = (int) PlatformType.WeChat;
        public string AppId;
        public string AppSecret;
    }

    /// <summary>
    /// One field for each platform the game uses.
    /// </summary>
    public class DevInfoSet
    {
        public WeChat wechat;
    }

    public abstract class ShareSDKImpl
    {
        public abstract void InitSDK(string appKey, string appSecret);
        public abstract void PrepareLoopShare();
        public abstract void setChannelId();
        public abstract void SetPlatformConfig(Hashtable configs);
        public abstract void Authorize(int reqID, PlatformType platform);
        public abstract void GetUserInfo(int reqID, PlatformType platform);
    }

    public class AndroidImpl : ShareSDKImpl
    {
        /// <summary>
        /// The WeChat user signed in on the phone (nickname, openid, unionid, headimgurl), whom the
        /// host sets; null when nobody is.
        /// </summary>
        public static Hashtable wechatUser;

        private readonly GameObject receiver;
        private Hashtable platformConfig = new Hashtable();

        public AndroidImpl(GameObject receiver)
        {
            this.receiver = receiver;
        }

        public override void InitSDK(string appKey, string appSecret)
        {
            Debug.Log("ShareSDK: InitSDK " + appKey);
        }

        public override void PrepareLoopShare()
        {
            Debug.Log("ShareSDK: PrepareLoopShare");
        }

        public override void setChannelId()
        {
            Debug.Log("ShareSDK: setChannelId");
        }

        public override void SetPlatformConfig(Hashtable configs)
        {
            platformConfig = configs;
            Debug.Log("ShareSDK: SetPlatformConfig for " + configs.Count + " platform(s)");
        }

        /// <summary>
        /// Succeeds for a platform that SetPlatformConfig was given, fails for any other.
        /// </summary>
        public override void Authorize(int reqID, PlatformType platform)
        {
            if (platformConfig.ContainsKey((int) platform))
            {
                Answer(1, reqID, platform, 1, new Hashtable());
            }
            else
            {
                Answer(2, reqID, platform, 1,
                    new Hashtable { { "error_code", 1 }, { "error_msg", platform + " is not configured" } });
            }
        }

        /// <summary>
        /// Answers with the signed-in WeChat user, and cancels when nobody is.
        /// </summary>
        public override void GetUserInfo(int reqID, PlatformType platform)
        {
            Answer(wechatUser == null ? 3 : 1, reqID, platform, 8, wechatUser);
        }

        private void Answer(int status, int reqID, PlatformType platform, int action, Hashtable res)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>
            {
                { "status", status }, { "reqID", reqID }, { "platform", (int) platform }, { "action", action },
                { "res", res }
            };
            receiver.SendMessage("_Callback", JsonSerializer.Serialize(answer));
        }
    }
}
