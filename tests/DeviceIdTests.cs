/*
 * Checks that GetPhoneIMEI keeps the first id it returns, and that a short device id on mobile, or
 * any id off mobile, yields a generated id.
 */
using System;
using UnityEngine;
using Xunit;
using ZFrameWork;

public class DeviceIdTests
{
    [Fact]
    public void TheFirstStoredIdComesBackOnLaterCalls()
    {
        SystemInfo.deviceUniqueIdentifier = "device-12345";
        SdkManager sdk = Host.Start(true);

        Assert.Equal("device-12345", sdk.GetPhoneIMEI());
        // Changing the device id afterwards has no effect, since the stored value is read back.
        SystemInfo.deviceUniqueIdentifier = "other-67890";
        Assert.Equal("device-12345", sdk.GetPhoneIMEI());
    }

    [Theory]
    [InlineData(true, "a1b2")]
    [InlineData(false, "device-12345")]
    public void AShortIdOnMobileOrAnyIdOffMobileGivesAFakeId(bool mobile, string deviceId)
    {
        SystemInfo.deviceUniqueIdentifier = deviceId;
        SdkManager sdk = Host.Start(mobile);
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        string id = sdk.GetPhoneIMEI();

        Assert.Matches("^[A-Za-z0-9]{8}[0-9]{10}$", id);
        // The generated id is eight letters or digits followed by the Unix time in seconds, and
        // the five-second window allows for time passing before the call.
        Assert.InRange(long.Parse(id.Substring(8)), now, now + 5);
        Assert.Equal(id, sdk.GetPhoneIMEI());
    }
}
