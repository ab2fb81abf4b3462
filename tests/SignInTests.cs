/*
 * Checks WeChat and guest sign-in through SdkManager, and how share callbacks reach shareHandler.
 * WeChat answers come from AndroidImpl.wechatUser and the platform config set on shareSDKUtils, so
 * a test changes those before calling TryBindWechat.
 */
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using Xunit;
using ZFrameWork;

public class SignInTests
{
    [Fact]
    public void WeChatSignInCopiesTheUserAndSendsEvent10003()
    {
        SdkManager sdk = Host.Start(true);
        // These four keys are the ones TryBindWechat copies into nickname, openid, unionid and
        // headimgurl.
        AndroidImpl.wechatUser = new Hashtable
        {
            { "nickname", "Ann" }, { "openid", "o-1" }, { "unionid", "u-1" }, { "headimgurl", "http://h/a.jpg" }
        };
        bool? result = null;

        // A successful bind also sends event 10003 with no parameters, printed as unparam=0.
        string output = Host.Output(() => sdk.TryBindWechat(ok => result = ok));

        Assert.True(result);
        Assert.Equal(new[] { "Ann", "o-1", "u-1", "http://h/a.jpg" },
            new[] { sdk.nickname, sdk.openid, sdk.unionid, sdk.headimgurl });
        Assert.Contains("sendEvent 10003 unparam=0", output);
    }

    [Fact]
    public void ACancelledOrFailedAnswerGivesFalse()
    {
        SdkManager sdk = Host.Start(true);
        // With no user the sign-in counts as cancelled, and the callback gets false.
        AndroidImpl.wechatUser = null;
        bool? cancelled = null;
        bool? failed = null;

        Host.Output(() => sdk.TryBindWechat(ok => cancelled = ok));
        // An empty platform config makes the next attempt fail, which also gives false.
        sdk.shareSDKUtils.SetPlatformConfig(new Hashtable());
        Host.Output(() => sdk.TryBindWechat(ok => failed = ok));

        Assert.False(cancelled);
        Assert.False(failed);
    }

    [Fact]
    public void AGuestGetsTheFixedProfile()
    {
        SdkManager sdk = Host.Start(true);
        bool? result = null;

        // Guest binding needs no platform answer and sets a fixed nickname and head URL.
        Host.Output(() => sdk.TryBindGuest(ok => result = ok));

        Assert.True(result);
        Assert.Equal("游客9527", sdk.nickname);
        Assert.Equal("http://assets.example/headimg.jpg", sdk.headimgurl);
    }

    [Fact]
    public void CallbackHandsAShareAnswerToShareHandlerByStatus()
    {
        SdkManager sdk = Host.Start(true);
        List<string> answers = new List<string>();
        sdk.shareHandler = (reqID, state, type, data) =>
            answers.Add(reqID + " " + state + " " + (data == null ? "null" : data["msg"]));

        Host.Output(() =>
        {
            for (int status = 1; status <= 3; status++)
            {
                // _Callback is reached by message name, and status 1, 2 and 3 map to Success, Fail
                // and Cancel. Only Cancel passes null data instead of the res object.
                sdk.gameObject.SendMessage("_Callback", "{\"status\":" + status +
                                                        ",\"reqID\":7,\"platform\":0,\"action\":9,\"res\":{\"msg\":\"m\"}}");
            }
        });

        Assert.Equal(new[] { "7 Success m", "7 Fail m", "7 Cancel null" }, answers);
    }
}
