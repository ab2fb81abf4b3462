/*
 * Checks how SdkManager holds ads back until HippoInitial, places the native ad from Unity's
 * Screen values, and passes ad close and click callbacks to Lua listeners as numeric type codes.
 * Each test starts from Host.Start, which clears saved data and runs Initial. Host.Output captures
 * the console lines the SDK prints for each call.
 */
using System.Collections.Generic;
using NetEarnSDK;
using UnityEngine;
using Xunit;
using ZFrameWork;

public class AdsTests
{
    [Fact]
    public void AdsAreLoadedAndShownOnlyAfterHippoInitial()
    {
        SdkManager sdk = Host.Start(true);

        // Before HippoInitial no ad counts as loaded, and showing a rewarded video prints no
        // showVideoAd call.
        Assert.False(sdk.CheckAdLoaded("YOUR_HIPPO_REWARDED_ID"));
        Assert.DoesNotContain("showVideoAd", Host.Output(() => sdk.ShowRewardVideoAds(true)));

        Host.Output(sdk.HippoInitial);

        Assert.True(sdk.CheckAdLoaded("YOUR_HIPPO_REWARDED_ID"));
        // After HippoInitial, the rewarded id reports loaded, while an id that was never loaded
        // still reports false.
        Assert.False(sdk.CheckAdLoaded("an-id-nobody-loaded"));
        Assert.Contains("showVideoAd YOUR_HIPPO_REWARDED_ID", Host.Output(() => sdk.ShowRewardVideoAds(true)));
    }

    [Fact]
    public void TheNativeAdIsSizedAndPlacedFromTheScreen()
    {
        SdkManager sdk = Host.Start(true);
        Screen.width = 720;
        Screen.height = 1600;
        // The screen and safe area must be set before HippoInitial, because the native ad's size
        // and position are printed during that call.
        Screen.safeArea = new Rect(0, 40, 720, 1500);

        string output = Host.Output(sdk.HippoInitial);

        Assert.Contains("native size 720x501", output);
        Assert.Contains("setNativeExpressPosition YOUR_HIPPO_NATIVE_EXPRESS_ID 0,900", output);
    }

    [Fact]
    public void ClosedAndClickedAdsTellLuaTheirTypeCode()
    {
        SdkManager sdk = Host.Start(true);
        Host.Output(sdk.HippoInitial);
        List<string> sent = new List<string>();
        foreach (string msgName in new[] { "E_CLOSE_ADS", "E_CLICK_ADS" })
        {
            // Listeners go on the Lua channel of MessageMgr, and each message arrives as an object
            // array, joined here after its name.
            IManager<MessageMgr>.Instance.AddListener(EventMsgType.LUA, msgName,
                param => sent.Add(msgName + " " + string.Join(" ", (object[]) param)));
        }

        Host.Output(() =>
        {
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_REWARDED, "r", "{\"transCode\":\"T7\"}");
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_REWARDED, "r", "oops");
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_NATIVEEXPRESS, "n", "{\"transCode\":\"T8\"}");
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_INTERSTITIAL, "i", "");
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_FULLSCREEN, "f", "");
            HippoSDKBase.onClosed("banner", "b", "");
            HippoSDKBase.onClicked(HippoSDKBase.ADS_TYPE_FULLSCREEN, "f");
            HippoSDKBase.onClicked("banner", "b");
        });

        // The expected codes are rewarded 0, native express 1, interstitial 2 and fullscreen 3. A
        // transCode read from JSON data is passed on, non-JSON or empty data gives "00", and
        // banner closes and clicks send nothing.
        Assert.Equal(new[]
        {
            "E_CLOSE_ADS 0 T7", "E_CLOSE_ADS 0 00", "E_CLOSE_ADS 1 00", "E_CLOSE_ADS 2 00", "E_CLOSE_ADS 3 00",
            "E_CLICK_ADS 3"
        }, sent);
    }
}
