// Stand-in for UnityEngine.SceneManagement.Scene: a handle on a loaded scene and its name.
using UnityStandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly SceneRecord record;

        internal Scene(SceneRecord record)
        {
            this.record = record;
        }

        public string name
        {
            get { return record == null ? null : record.name; }
        }

        public int handle
        {
            get { return record == null ? 0 : record.handle; }
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s.record == record;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }
}
