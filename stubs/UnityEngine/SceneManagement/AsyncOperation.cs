// Stand-in for UnityEngine.AsyncOperation: the handle of a scene load (or other background work).
// A scene load held by allowSceneActivation = false stays at progress 0.9 and does not switch.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private bool done;
        private float progressValue;

        public AsyncOperation()
        {
        }

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return progressValue; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void SetProgress(float value)
        {
            progressValue = value;
        }

        internal void Complete()
        {
            if (done)
                return;
            done = true;
            progressValue = 1f;
            Action<AsyncOperation> handlers = completed;
            if (handlers != null)
            {
                try
                {
                    handlers(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // An operation that is finished from the start (for example Resources.UnloadUnusedAssets).
        internal static AsyncOperation Done()
        {
            AsyncOperation op = new AsyncOperation();
            op.done = true;
            op.progressValue = 1f;
            return op;
        }
    }
}
