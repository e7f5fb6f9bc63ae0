// Host-facing stand-in part (not a Unity type): prefab assets. Build runs a builder whose objects are
// assets (not in any scene, no lifecycle messages, not found by FindObjectOfType), fills their null
// serialized fields (SceneData) and returns the root. Instantiate of a prefab clones it into the scene.
// Register names a prefab builder for a Resources path, so Resources.Load<GameObject>(path) returns the
// prefab (built once per Boot).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Prefabs
    {
        private static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

        public static GameObject Build(Func<GameObject> build)
        {
            if (build == null)
                throw new ArgumentNullException(nameof(build));
            BuildScope scope = Engine.BeginScope(true, null);
            GameObject root;
            try
            {
                root = build();
                SceneData.FillScope(scope);
            }
            finally
            {
                Engine.EndScope(scope);
            }
            if (!Object.IsNull(root) && !root.isAsset)
                Debug.LogWarning("Prefabs.Build: the builder returned " + root.name + ", which it did not make; it is not an asset");
            return root;
        }

        // Builds a prefab holding one component of type T on a root object of that name.
        public static T Build<T>(string name, Action<T> setup = null) where T : Component
        {
            GameObject root = Build(() =>
            {
                GameObject go = new GameObject(name);
                T c = go.AddComponent<T>();
                if (setup != null)
                    setup(c);
                return go;
            });
            return root.GetComponent<T>();
        }

        public static void Register(string resourcePath, Func<GameObject> build)
        {
            builders[Resources.Normalize(resourcePath)] = build;
        }

        internal static bool TryGet(string resourcePath, out GameObject prefab)
        {
            string key = Resources.Normalize(resourcePath);
            if (built.TryGetValue(key, out prefab) && !Object.IsNull(prefab))
                return true;
            Func<GameObject> build;
            if (!builders.TryGetValue(key, out build))
            {
                prefab = null;
                return false;
            }
            prefab = Build(build);
            built[key] = prefab;
            return true;
        }

        internal static void Reset()
        {
            built.Clear();
        }
    }
}
