// Stand-in engine core (not a Unity type): the registry of live objects and components, the lifecycle
// (Awake/OnEnable/OnDisable/OnDestroy through Refresh), the transform tree, destruction, build scopes
// (objects made by a scene or prefab builder wait for their lifecycle until the builder returns) and
// the per-frame message phases. The host drives it through Player.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    // One loaded scene (or the DontDestroyOnLoad scene).
    internal sealed class SceneRecord
    {
        internal string name;
        internal int handle;
    }

    // Objects made while a builder (scene, prefab, clone or fill) runs; their lifecycle waits until the
    // outermost scope ends.
    internal sealed class BuildScope
    {
        internal bool asset;
        internal SceneRecord scene;
        internal BuildScope outer;
        internal readonly List<GameObject> objects = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
    }

    internal static class Engine
    {
        internal static readonly System.Reflection.Assembly StubsAssembly = typeof(Engine).Assembly;

        private static int nextInstanceId;
        private static int nextSceneHandle;

        // Live (scene) objects: roots in order, every GameObject and component in creation order.
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        internal static readonly List<Component> liveComponents = new List<Component>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        // Every asset GameObject (prefabs), so Boot can retire them.
        internal static readonly List<GameObject> assetObjects = new List<GameObject>();

        internal static BuildScope scope;
        private static readonly List<GameObject> deferredActivation = new List<GameObject>();

        internal static SceneRecord activeScene;
        internal static SceneRecord ddolScene;

        private static readonly List<Object> pendingDestroys = new List<Object>();

        static Engine()
        {
            ResetScenes();
        }

        internal static int NextInstanceId()
        {
            return ++nextInstanceId;
        }

        // The engine stand-in's own types (UnityEngine.* in this assembly). The other SDK stand-ins in
        // the assembly count as outside code, like the game: their messages are called and their
        // fields filled.
        internal static bool IsStubType(Type t)
        {
            if (t.Assembly != StubsAssembly)
                return false;
            string ns = t.Namespace ?? "";
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal);
        }

        // ---- reset ----

        // Retires every object (marked destroyed, no messages) and clears the engine's lists.
        internal static void Reset()
        {
            foreach (GameObject g in liveObjects)
                Retire(g);
            foreach (GameObject g in assetObjects)
                Retire(g);
            roots.Clear();
            liveObjects.Clear();
            liveComponents.Clear();
            behaviours.Clear();
            assetObjects.Clear();
            pendingDestroys.Clear();
            deferredActivation.Clear();
            scope = null;
            ResetScenes();
        }

        private static void Retire(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components)
                c.destroyed = true;
        }

        private static void ResetScenes()
        {
            activeScene = NewScene("");
            ddolScene = NewScene("DontDestroyOnLoad");
        }

        internal static SceneRecord NewScene(string name)
        {
            return new SceneRecord { name = name, handle = ++nextSceneHandle };
        }

        // ---- registration ----

        internal static void RegisterGameObject(GameObject go)
        {
            go.isAsset = scope != null && scope.asset;
            if (scope != null)
                scope.objects.Add(go);
            if (go.isAsset)
            {
                assetObjects.Add(go);
                return;
            }
            liveObjects.Add(go);
            roots.Add(go);
            go.sceneRecord = scope != null && scope.scene != null ? scope.scene : activeScene;
        }

        internal static Component CreateComponent(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void AttachComponent(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            if (scope != null)
                scope.components.Add(c);
            if (go.isAsset)
                return;
            liveComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
                behaviours.Add(mb);
        }

        // A component added at run time to an active object runs its Awake/OnEnable at once.
        internal static void ComponentAdded(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
                Refresh(b);
        }

        // ---- scopes ----

        internal static BuildScope BeginScope(bool asset, SceneRecord scene)
        {
            BuildScope s = new BuildScope
            {
                asset = asset,
                scene = scene ?? (scope != null ? scope.scene : null) ?? activeScene,
                outer = scope
            };
            scope = s;
            return s;
        }

        internal static void EndScope(BuildScope s)
        {
            scope = s.outer;
            if (s.outer != null)
            {
                if (s.outer.asset == s.asset)
                {
                    s.outer.objects.AddRange(s.objects);
                    s.outer.components.AddRange(s.components);
                }
                else if (!s.asset)
                {
                    deferredActivation.AddRange(s.objects);
                }
                return;
            }
            List<GameObject> toActivate = new List<GameObject>();
            if (!s.asset)
                toActivate.AddRange(s.objects);
            toActivate.AddRange(deferredActivation);
            deferredActivation.Clear();
            Activate(toActivate);
        }

        // Runs Awake/OnEnable for the given objects, in hierarchy order.
        internal static void Activate(List<GameObject> objects)
        {
            if (objects.Count == 0)
                return;
            HashSet<GameObject> set = new HashSet<GameObject>(objects);
            List<GameObject> ordered = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject g in Subtree(root))
                {
                    if (set.Contains(g))
                        ordered.Add(g);
                }
            }
            foreach (GameObject g in ordered)
            {
                if (g.destroyed)
                    continue;
                foreach (Component c in g.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null)
                        Refresh(b);
                }
            }
        }

        // ---- lifecycle ----

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with enabled and activeInHierarchy.
        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || b.owner == null || b.owner.isAsset || scope != null)
                return;
            GameObject go = b.owner;
            bool active = go.activeInHierarchy;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null)
            {
                if (active && !mb.awakeCalled)
                {
                    mb.awakeCalled = true;
                    Messages.CallMessage(mb, "Awake");
                    if (b.destroyed)
                        return;
                    active = go.activeInHierarchy;
                }
                if (!active)
                    Coroutines.StopAll(mb);
            }
            bool want = active && b.enabled;
            if (want && !b.enabledState)
            {
                b.enabledState = true;
                if (mb != null)
                    Messages.CallMessage(mb, "OnEnable");
            }
            else if (!want && b.enabledState)
            {
                b.enabledState = false;
                if (mb != null)
                    Messages.CallMessage(mb, "OnDisable");
            }
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.isAsset || scope != null)
                return;
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null)
                        Refresh(b);
                }
            }
        }

        // The object and all its descendants, parent first (a snapshot).
        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray())
                AddSubtree(child, list);
        }

        // ---- frame phases ----

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.destroyed || mb.startCalled || !mb.awakeCalled || !mb.isActiveAndEnabled)
                        continue;
                    mb.startCalled = true;
                    any = true;
                    Messages.CallMessage(mb, "Start");
                }
                if (!any)
                    return;
            }
        }

        internal static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.startCalled || !mb.isActiveAndEnabled)
                    continue;
                if (!Messages.HasMessage(mb.GetType(), message))
                    continue;
                Messages.CallMessage(mb, message);
            }
        }

        // Sends an application message (focus, pause, quit) to every active, enabled behaviour.
        internal static void Broadcast(string message, object arg, bool hasArg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awakeCalled || !mb.isActiveAndEnabled)
                    continue;
                if (hasArg)
                    Messages.CallMessage(mb, message, arg);
                else
                    Messages.CallMessage(mb, message);
            }
        }

        // Drops destroyed entries from the live lists.
        internal static void Prune()
        {
            roots.RemoveAll(g => g.destroyed);
            liveObjects.RemoveAll(g => g.destroyed);
            liveComponents.RemoveAll(c => c.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            assetObjects.RemoveAll(g => g.destroyed);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        // The end of the frame: destroys what Destroy was given (and what their OnDestroy destroys).
        internal static void ProcessDestroys()
        {
            for (int pass = 0; pass < 100 && pendingDestroys.Count > 0; pass++)
            {
                Object[] due = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in due)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            // An object that is neither a GameObject nor a Component is only flagged destroyed in
            // this stub. Unity also sends OnDisable and OnDestroy to a ScriptableObject when it is
            // destroyed.
            obj.destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> list = Subtree(go);
            if (!go.isAsset)
            {
                foreach (GameObject g in list)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null && b.enabledState && !b.destroyed)
                        {
                            b.enabledState = false;
                            if (b is MonoBehaviour)
                                Messages.CallMessage((MonoBehaviour)b, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in list)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awakeCalled && !mb.destroyed)
                            Messages.CallMessage(mb, "OnDestroy");
                    }
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Coroutines.StopAll(mb);
                        Invokes.Cancel(mb, null);
                    }
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
            Transform t = go.transform;
            if (t.parentTransform != null)
            {
                t.parentTransform.children.Remove(t);
                t.parentTransform = null;
            }
            roots.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Behaviour b = c as Behaviour;
            MonoBehaviour mb = c as MonoBehaviour;
            if (b != null && b.enabledState)
            {
                b.enabledState = false;
                if (mb != null)
                    Messages.CallMessage(mb, "OnDisable");
            }
            if (mb != null && mb.awakeCalled && !mb.destroyed)
                Messages.CallMessage(mb, "OnDestroy");
            if (mb != null)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
            c.destroyed = true;
            if (c.owner != null)
                c.owner.components.Remove(c);
        }

        // ---- scenes of objects ----

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            if (Object.IsNull(go) || go.isAsset)
                return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.sceneRecord = ddolScene;
        }

        internal static SceneRecord SceneRecordOf(GameObject go)
        {
            return go.transform.root.gameObject.sceneRecord;
        }

        // ---- transform tree ----

        internal static void SetParent(Transform child, Transform newParent, bool worldPositionStays)
        {
            if (child.destroyed || (!ReferenceEquals(newParent, null) && newParent.destroyed))
                return;
            if (ReferenceEquals(child.parentTransform, newParent))
                return;
            GameObject go = child.gameObject;
            if (newParent != null)
            {
                if (newParent.IsChildOf(child))
                {
                    Debug.LogError("Cannot make " + go.name + " a child of its own descendant " + newParent.name);
                    return;
                }
                if (newParent.gameObject.isAsset != go.isAsset)
                {
                    Debug.LogError("Cannot parent " + go.name + " between a prefab asset and a scene object");
                    return;
                }
            }

            bool wasActive = go.activeInHierarchy;
            Vector3 worldPos = child.position;
            Quaternion worldRot = child.rotation;
            Vector3 worldScale = child.lossyScale;
            SceneRecord oldScene = SceneRecordOf(go);

            if (child.parentTransform != null)
                child.parentTransform.children.Remove(child);
            else
                roots.Remove(go);

            child.parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(child);
            }
            else
            {
                if (!go.isAsset)
                    roots.Add(go);
                go.sceneRecord = oldScene;
            }

            if (worldPositionStays)
            {
                child.position = worldPos;
                child.rotation = worldRot;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                child.localScale = new Vector3(
                    parentScale.x == 0f ? worldScale.x : worldScale.x / parentScale.x,
                    parentScale.y == 0f ? worldScale.y : worldScale.y / parentScale.y,
                    parentScale.z == 0f ? worldScale.z : worldScale.z / parentScale.z);
            }

            if (go.activeInHierarchy != wasActive)
                RefreshHierarchy(go);
        }

        internal static List<Transform> SiblingsOf(Transform t)
        {
            if (t.parentTransform != null)
                return t.parentTransform.children;
            List<Transform> list = new List<Transform>();
            SceneRecord scene = t.gameObject.sceneRecord;
            foreach (GameObject g in roots)
            {
                if (g.sceneRecord == scene)
                    list.Add(g.transform);
            }
            return list;
        }

        internal static void MoveSibling(Transform t, int index)
        {
            if (t.parentTransform != null)
            {
                List<Transform> list = t.parentTransform.children;
                list.Remove(t);
                list.Insert(Math.Max(0, Math.Min(index, list.Count)), t);
                return;
            }
            if (t.gameObject.isAsset)
                return;
            List<Transform> siblings = SiblingsOf(t);
            siblings.Remove(t);
            index = Math.Max(0, Math.Min(index, siblings.Count));
            GameObject go = t.gameObject;
            roots.Remove(go);
            if (index < siblings.Count)
                roots.Insert(roots.IndexOf(siblings[index].gameObject), go);
            else if (siblings.Count > 0)
                roots.Insert(roots.IndexOf(siblings[siblings.Count - 1].gameObject) + 1, go);
            else
                roots.Add(go);
        }

        // ---- find ----

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            foreach (GameObject g in liveObjects.ToArray())
            {
                if (!g.destroyed)
                    yield return g;
            }
        }

        // Live objects of a type on active GameObjects, in creation order.
        internal static IEnumerable<Object> FindLive(Type type)
        {
            if (type == typeof(GameObject))
            {
                foreach (GameObject g in LiveGameObjects())
                {
                    if (g.activeInHierarchy)
                        yield return g;
                }
                yield break;
            }
            foreach (Component c in liveComponents.ToArray())
            {
                if (!c.destroyed && type.IsInstanceOfType(c) && c.owner.activeInHierarchy)
                    yield return c;
            }
        }

        // GameObject.Find: an active object by name, or by path "a/b/c" from a root.
        internal static GameObject FindActiveByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in roots.ToArray())
                {
                    if (root.destroyed || root.name != rootName)
                        continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject g in Subtree(root))
                {
                    if (g.name == name && g.activeInHierarchy)
                        return g;
                }
            }
            return null;
        }
    }
}
