// Test controls of the AppsFlyer stand-in: deliver an install's conversion data (or its error) to
// the game's callbacks, and read the calls the game made. Only a test calls these.
using System;
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class AppsFlyerStandIn
    {
        static readonly List<string> calls = new List<string>();

        /// <summary>Raises ReceiveConversionDataEvent with the JSON (e.g. {"af_status":"Organic"}).</summary>
        public static void DeliverConversionData(string json)
        {
            Record("conversion data " + json);
            AppsFlyerTrackerCallbacks.RaiseConversionData(json);
        }

        public static void FailConversionData(string error)
        {
            Record("conversion error " + error);
            AppsFlyerTrackerCallbacks.RaiseConversionError(error);
        }

        /// <summary>Every call the game made, as short lines ("init KEY", "loadConversionData X").</summary>
        public static IList<string> Calls
        {
            get { return calls.AsReadOnly(); }
        }

        internal static void Record(string call)
        {
            calls.Add(call);
            Console.WriteLine("[AppsFlyer] " + call);
        }
    }
}
