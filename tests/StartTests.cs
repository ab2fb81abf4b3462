/*
 * Checks what Initial sets up: the shared instance, version fields from the entry assembly,
 * ShareSDK on mobile, and Bugly settings chosen by build type and platform.
 */
using System.Reflection;
using cn.sharesdk.unity3d;
using Xunit;
using ZFrameWork;

public class StartTests
{
    [Fact]
    public void InitialReadsTheVersionAndSetsShareSdkUp()
    {
        SdkManager sdk = null;
        string output = Host.Output(() => sdk = Host.Start(true));

        Assert.Same(sdk, SdkManager.Instance);
        Assert.Equal(Assembly.GetEntryAssembly().GetName().Version.ToString(3), sdk.VersionName);
        Assert.Equal(Assembly.GetEntryAssembly().GetName().Version.Revision.ToString(), sdk.VersionCode);
        Assert.True(sdk.IsInitedAll);
        Assert.IsType<AndroidImpl>(sdk.shareSDKUtils);
        Assert.Contains("SetPlatformConfig for 1 platform(s)", output);
        Assert.Contains("Bugly: debug mode True\nBugly: app id YOUR_BUGLY_APP_ID\nBugly: exception handler on\n" +
                        "Bugly: auto report level LogError", output);
    }

    [Fact]
    public void ReleaseOffMobileTurnsBuglyDebugOffAndStartsNoCrashReporting()
    {
        // A Release build off mobile prints Bugly debug mode False and no app id line, unlike the
        // Debug mobile start above.
        string output = Host.Output(() => Host.Start(false, DevType.Release));

        Assert.Contains("Bugly: debug mode False", output);
        Assert.DoesNotContain("Bugly: app id", output);
    }
}
