// Stand-ins for the small native plugins the game calls: UnitySentEmail (opens the mail app) and
// LocalNotification (schedules an Android notification). Not the real plugins: each call is
// printed as one console line.
using System;
using StandInSupport;

public static class UnitySentEmail
{
    public static void Send(string subject, string body, string toAddress)
    {
        StandInLog.Print("Mail", "to " + toAddress + ": " + subject);
    }
}

public static class LocalNotification
{
    /// <summary>Notification <paramref name="id"/>, due after <paramref name="delay"/>: printed, not scheduled.</summary>
    public static void SendNotification(int id, TimeSpan delay, int code, string title, string message, string action, string subtitle)
    {
        StandInLog.Print("Notification", id + " in " + delay + ": " + title);
    }
}
