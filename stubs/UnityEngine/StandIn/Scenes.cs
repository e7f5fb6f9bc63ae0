// Host-facing stand-in part (not a Unity type): the scene list. The host registers a builder for each
// scene name, in build order (the order gives the build indices). Loading a scene destroys every root
// object that is not DontDestroyOnLoad, runs the builder, fills the null serialized fields of what it
// made (SceneData), runs Awake/OnEnable of the new objects, then raises SceneManager.sceneLoaded.
// SceneManager.LoadScene and LoadSceneAsync queue the load for the end of the frame; LoadFirst runs it
// now.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
    public static class Scenes
    {
        private sealed class Entry
        {
            internal string name;
            internal Action build;
        }

        private sealed class Pending
        {
            internal int index;
            internal AsyncOperation operation;
        }

        private static readonly List<Entry> entries = new List<Entry>();
        private static readonly List<Pending> pending = new List<Pending>();

        // Adds a scene (or replaces the builder of one already registered, keeping its index).
        public static void Register(string name, Action build)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("scene name is empty");
            int i = IndexOf(name);
            if (i >= 0)
                entries[i].build = build;
            else
                entries.Add(new Entry { name = name, build = build });
        }

        public static int IndexOf(string name)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                if (entries[i].name == name)
                    return i;
            }
            return -1;
        }

        // Loads the first scene now (not at the end of a frame), after Player.Boot.
        public static void LoadFirst(string name)
        {
            int index = IndexOf(name);
            if (index < 0)
                throw new ArgumentException("Scene '" + name + "' is not registered");
            LoadNow(index);
        }

        internal static void Reset()
        {
            pending.Clear();
        }

        // SceneManager.LoadScene / LoadSceneAsync: checked now, done at the end of the frame.
        internal static AsyncOperation Queue(int index, bool async)
        {
            if (index == int.MinValue)
                return null;
            if (index < 0 || index >= entries.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation op = async ? new AsyncOperation() : null;
            pending.Add(new Pending { index = index, operation = op });
            return op;
        }

        // The end-of-frame scene phase: loads what is queued; an async load whose activation is held
        // waits.
        internal static void ProcessPending()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.operation != null && !p.operation.allowSceneActivation)
                    continue;
                pending.Remove(p);
                LoadNow(p.index);
                if (p.operation != null)
                    p.operation.Complete();
            }
        }

        private static void LoadNow(int index)
        {
            Entry entry = entries[index];
            SceneRecord record = Engine.NewScene(entry.name);
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (!root.destroyed && root.sceneRecord != Engine.ddolScene)
                    Engine.DestroyNow(root);
            }
            Engine.activeScene = record;

            BuildScope scope = Engine.BeginScope(false, record);
            try
            {
                if (entry.build != null)
                    entry.build();
                SceneData.FillScope(scope);
            }
            finally
            {
                Engine.EndScope(scope);
            }
            SceneManager.RaiseSceneLoaded(new Scene(record), LoadSceneMode.Single);
        }
    }
}
