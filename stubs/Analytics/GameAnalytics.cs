// Stand-in for the project's analytics wrappers: GameAnalytics (events to the analytics services)
// and FacebookAnalytics (purchases to Facebook's app events). Not the real services: each event is
// recorded for tests (UnityStandIn.AnalyticsStandIn) and printed as one console line.
using System.Collections.Generic;
using UnityStandIn;

public static class GameAnalytics
{
    public static void LogEvent(string eventName)
    {
        AnalyticsStandIn.Record("GameAnalytics", eventName, null);
    }

    public static void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
    {
        AnalyticsStandIn.Record("GameAnalytics", eventName, parameters);
    }

    /// <summary>An event for the crash and diagnostics service.</summary>
    public static void fabridLogEvent(string eventName)
    {
        AnalyticsStandIn.Record("Fabric", eventName, null);
    }
}

public static class FacebookAnalytics
{
    public static void LogPurchase(string purchaseAmount, string currency)
    {
        AnalyticsStandIn.Record("FacebookAnalytics", "purchase", new Dictionary<string, string> { { "amount", purchaseAmount }, { "currency", currency } });
    }
}
