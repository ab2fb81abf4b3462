using System;
using Xunit;
using ZFrameWork;

public class EventTests
{
    [Theory]
    [InlineData("sendEvent 10001 level=3 mode=", "level", "3", "mode")]
    [InlineData("sendEvent 10001 unparam=0")]
    public void TheFlatListBecomesTheEventMap(string sent, params string[] param)
    {
        SdkManager sdk = Host.Start(true);

        Assert.Contains(sent, Host.Output(() => sdk.SendEvent("10001", param)));
        Assert.Throws<ArgumentException>(() => Host.Output(() => sdk.SendEvent("10001", new[] { "a", "1", "a" })));
    }

    [Fact]
    public void OffMobileNothingIsSent()
    {
        SdkManager sdk = Host.Start(false);

        string output = Host.Output(() => sdk.SendEvent("10001", new[] { "level", "3" }));

        Assert.Contains("EventId[10001 ParamLength[2]]", output);
        Assert.DoesNotContain("sendEvent", output);
    }
}
