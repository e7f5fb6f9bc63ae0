// Part of the SDK stand-ins (not a stand-in for any one SDK): the console line with which the
// analytics, attribution, Facebook event and native plugin stand-ins show what they were told.
using System;
using System.Collections.Generic;

namespace StandInSupport
{
    internal static class StandInLog
    {
        /// <summary>Prints "[service] text".</summary>
        internal static void Print(string service, string text)
        {
            Console.WriteLine("[" + service + "] " + text);
        }

        /// <summary>Prints "[service] text {key=value, ...}", without the braces when there are no parameters.</summary>
        internal static void Print<T>(string service, string text, IDictionary<string, T> parameters)
        {
            List<string> parts = new List<string>();
            if (parameters != null)
            {
                foreach (KeyValuePair<string, T> kv in parameters)
                {
                    parts.Add(kv.Key + "=" + kv.Value);
                }
            }
            Print(service, text + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : string.Empty));
        }
    }
}
