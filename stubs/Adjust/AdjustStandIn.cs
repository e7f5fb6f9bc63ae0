// Test view of the Adjust stand-in: what it was told, in order. Only a test reads it.
namespace UnityStandIn
{
    public static class AdjustStandIn
    {
        static readonly System.Collections.Generic.List<string> calls = new System.Collections.Generic.List<string>();

        public static System.Collections.Generic.IList<string> Calls
        {
            get { return calls.AsReadOnly(); }
        }

        internal static void Record(string call)
        {
            calls.Add(call);
            System.Console.WriteLine("[Adjust] " + call);
        }
    }
}
