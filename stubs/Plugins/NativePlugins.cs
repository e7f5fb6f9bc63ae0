// Stand-ins for the small native plugins the game calls: UnitySentEmail (opens the mail app) and
// LocalNotification (schedules an Android notification). Not the real plugins: each call is
// recorded for tests (UnityStandIn.PluginsStandIn) and printed as one console line.
using System;
using UnityStandIn;

public static class UnitySentEmail
{
    public static void Send(string subject, string body, string toAddress)
    {
        PluginsStandIn.RecordMail(subject, body, toAddress);
    }
}

public static class LocalNotification
{
    /// <summary>
    /// Schedules notification <paramref name="id"/> after <paramref name="delay"/>; the same id
    /// again replaces it. <paramref name="code"/> is passed on to the native side unread.
    /// </summary>
    public static void SendNotification(int id, TimeSpan delay, int code, string title, string message, string action, string subtitle)
    {
        PluginsStandIn.RecordNotification(id, delay, title, message, action, subtitle);
    }
}
