/*
 * Checks how SendEvent turns a flat key and value list into the event map it prints, and that off
 * mobile only a log line is written.
 */
using System;
using Xunit;
using ZFrameWork;

public class EventTests
{
    [Fact]
    public void TheFlatListBecomesTheEventMap()
    {
        SdkManager sdk = Host.Start(true);

        // Pairs are read two at a time, so a trailing key with no value gets an empty value, and
        // an empty list sends the single pair unparam=0.
        Assert.Contains("sendEvent 10001 level=3 mode=\n",
            Host.Output(() => sdk.SendEvent("10001", new[] { "level", "3", "mode" })));
        Assert.Contains("sendEvent 10002 unparam=0\n", Host.Output(() => sdk.SendEvent("10002", new string[0])));
        // A repeated key throws ArgumentException instead of overwriting the earlier value.
        Assert.Throws<ArgumentException>(() => Host.Output(() => sdk.SendEvent("10003", new[] { "a", "1", "a" })));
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
