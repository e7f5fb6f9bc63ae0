// Stand-in for UnityEngine.SceneManagement.Scene: a handle on a loaded scene (name, build index, roots).
using System.Collections.Generic;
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

        public int buildIndex
        {
            get { return record == null ? -1 : record.buildIndex; }
        }

        public string path
        {
            get { return record == null ? "" : "Assets/Scenes/" + record.name + ".unity"; }
        }

        public int handle
        {
            get { return record == null ? 0 : record.handle; }
        }

        public bool isLoaded
        {
            get { return record != null && record.isLoaded; }
        }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public bool IsValid()
        {
            return record != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            if (record != null)
            {
                foreach (GameObject g in Engine.roots)
                {
                    if (!g.destroyed && g.sceneRecord == record)
                        list.Add(g);
                }
            }
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.record == b.record;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.record != b.record;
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
