// Stand-in for UnityEngine.Ping: there is no network, so a ping never finishes (time stays -1).
namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address)
        {
        }

        public bool isDone { get { return false; } }
        public int time { get { return -1; } }
    }
}
