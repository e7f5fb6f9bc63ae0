// Host-facing stand-in part (not a Unity type): the record of calls made through AndroidJavaClass and
// AndroidJavaObject ("class.method(args)"), cleared by Player.Boot.
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class AndroidCalls
    {
        private static readonly List<string> calls = new List<string>();

        public static IReadOnlyList<string> Calls
        {
            get { return calls; }
        }

        internal static void Record(string className, string member, object[] args)
        {
            calls.Add(className + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        internal static void Reset()
        {
            calls.Clear();
        }
    }
}
