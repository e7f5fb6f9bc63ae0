// Stand-in for the project's analytics wrappers: GameAnalytics (events to the analytics services)
// and FacebookAnalytics (purchases to Facebook's app events). Not the real services: each event is
// printed as one console line.
using System.Collections.Generic;
using StandInSupport;

public static class GameAnalytics
{
    public static void LogEvent(string eventName)
    {
        StandInLog.Print("GameAnalytics", eventName);
    }

    public static void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
    {
        StandInLog.Print("GameAnalytics", eventName, parameters);
    }

    /// <summary>An event for the crash and diagnostics service.</summary>
    public static void fabridLogEvent(string eventName)
    {
        StandInLog.Print("Fabric", eventName);
    }
}

public static class FacebookAnalytics
{
    public static void LogPurchase(string purchaseAmount, string currency)
    {
        StandInLog.Print("FacebookAnalytics", "purchase", new Dictionary<string, string> { { "amount", purchaseAmount }, { "currency", currency } });
    }
}
