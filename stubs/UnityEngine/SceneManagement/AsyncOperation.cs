// Stand-in for UnityEngine.AsyncOperation: the handle of a scene load or a web request, done when it
// completes. A scene load held by allowSceneActivation = false waits and does not switch.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool done;

        public bool isDone
        {
            get { return done; }
        }

        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            done = true;
        }
    }
}
