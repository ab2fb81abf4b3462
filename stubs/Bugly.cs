// Stand-in for the Bugly crash-reporting agent: it reports nothing and prints what it is set to.
using System;

public enum LogSeverity
{
    LogError
}

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
        Console.WriteLine("Bugly: debug mode " + enable);
    }

    public static void InitWithAppId(string appId)
    {
        Console.WriteLine("Bugly: app id " + appId);
    }

    public static void EnableExceptionHandler()
    {
        Console.WriteLine("Bugly: exception handler on");
    }

    public static void ConfigAutoReportLogLevel(LogSeverity level)
    {
        Console.WriteLine("Bugly: auto report level " + level);
    }
}
