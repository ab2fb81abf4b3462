using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using ZFrameWork;

// Static state (SdkManager.Instance, GlobalSettings, PlayerPrefs, the SDK stand-ins) is shared
// within the run, so the tests run one at a time, each from a fresh state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part as the example does: a GameObject with SdkManager, then Initial.
/// </summary>
public static class Host
{
    public static SdkManager Start(bool mobile, DevType devType = DevType.Debug)
    {
        Directory.Delete(Application.persistentDataPath, true);
        Forget(typeof(PlayerPrefs), "prefs");
        Forget(typeof(GlobalSettings), "instance");
        GlobalSettings.Instance.Game.devType = devType;
        SdkManager sdk = new GameObject("SdkManager").AddComponent<SdkManager>();
        Application.isMobilePlatform = mobile;
        sdk.Initial();
        return sdk;
    }

    /// <summary>
    /// What the action prints to standard output.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }

        return output.ToString();
    }

    /// <summary>
    /// Drops a lazily loaded static, so that it is read again from the (now empty) folder.
    /// </summary>
    private static void Forget(Type type, string field)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
