// Host-facing stand-in part (not a Unity type): wires a UnityEvent the way a scene or prefab file does,
// to a method of a target object by name. Unlike AddListener, such a call is copied by Instantiate, and
// a target inside the cloned hierarchy becomes the clone's counterpart (so a prefab's button keeps
// calling its own dialog).
using UnityEngine;
using UnityEngine.Events;

namespace UnityStandIn
{
    public static class UnityEventWiring
    {
        public static void AddPersistentListener(this UnityEventBase unityEvent, Object target, string methodName)
        {
            unityEvent.AddPersistent(new PersistentCall { m_Target = target, m_MethodName = methodName });
        }
    }
}
