// Test view of the native plugin stand-ins (UnitySentEmail, LocalNotification): the mails the game
// opened and the notifications it has scheduled. Only a test reads these.
using System;
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class PluginsStandIn
    {
        public sealed class Mail
        {
            public string Subject;
            public string Body;
            public string To;
        }

        public sealed class Notification
        {
            public int Id;
            public TimeSpan Delay;
            public string Title;
            public string Message;
            public string Action;
            public string Subtitle;
        }

        static readonly List<Mail> mails = new List<Mail>();
        static readonly List<Notification> notifications = new List<Notification>();

        public static IList<Mail> Mails
        {
            get { return mails.AsReadOnly(); }
        }

        /// <summary>The notifications scheduled, one per id (the latest for each), in order of id.</summary>
        public static IList<Notification> Notifications
        {
            get { return notifications.AsReadOnly(); }
        }

        internal static void RecordMail(string subject, string body, string to)
        {
            mails.Add(new Mail { Subject = subject, Body = body, To = to });
            Console.WriteLine("[Mail] to " + to + ": " + subject);
        }

        internal static void RecordNotification(int id, TimeSpan delay, string title, string message, string action, string subtitle)
        {
            notifications.RemoveAll(n => n.Id == id);
            notifications.Add(new Notification { Id = id, Delay = delay, Title = title, Message = message, Action = action, Subtitle = subtitle });
            notifications.Sort((a, b) => a.Id.CompareTo(b.Id));
            Console.WriteLine("[Notification] " + id + " in " + delay + ": " + title);
        }
    }
}
