// Test view of the analytics stand-ins (GameAnalytics, FacebookAnalytics): every event the game
// logged, in order. Only a test reads it.
using System;
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class AnalyticsStandIn
    {
        public sealed class Event
        {
            /// <summary>"GameAnalytics", "Fabric" (fabridLogEvent) or "FacebookAnalytics".</summary>
            public string Service;
            public string Name;
            public Dictionary<string, string> Parameters;

            public override string ToString()
            {
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, string> kv in Parameters)
                {
                    parts.Add(kv.Key + "=" + kv.Value);
                }
                return "[" + Service + "] " + Name + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : string.Empty);
            }
        }

        static readonly List<Event> events = new List<Event>();

        public static IList<Event> Events
        {
            get { return events.AsReadOnly(); }
        }

        /// <summary>The names of the events logged to one service, in order.</summary>
        public static List<string> Names(string service)
        {
            List<string> names = new List<string>();
            foreach (Event e in events)
            {
                if (e.Service == service)
                {
                    names.Add(e.Name);
                }
            }
            return names;
        }

        internal static void Record(string service, string name, Dictionary<string, string> parameters)
        {
            Event e = new Event
            {
                Service = service,
                Name = name,
                Parameters = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters)
            };
            events.Add(e);
            Console.WriteLine(e.ToString());
        }
    }
}
