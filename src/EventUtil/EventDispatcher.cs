/*
 * Keeps one static registry of multicast delegates keyed by event name and then by exact delegate
 * type. The public overloads for zero, one or two arguments all go through Add, Remove and Get. So
 * a listener is reached only by a trigger of the same name whose argument types match its own. The
 * registry is shared by the whole process.
 */
using System;
using System.Collections.Generic;

namespace EventUtil
{
    /// <summary>
    /// 全局事件分发
    /// <para>Listeners are kept by event name and by delegate type, so a trigger reaches only the
    /// listeners added with the same name and the same argument types.</para>
    /// </summary>
    public static class EventDispatcher
    {
        /// <summary>
        /// Outer key is the event name and inner key is the handler's runtime type, such as
        /// Action&lt;int&gt;; the value is the combined invocation list for that pair.
        /// </summary>
        private static Dictionary<string, Dictionary<Type, Delegate>> listeners = new Dictionary<string, Dictionary<Type, Delegate>>();

        private static void Add(string eventName, Delegate handler)
        {
            Dictionary<Type, Delegate> byType;
            if (!listeners.TryGetValue(eventName, out byType))
            {
                byType = new Dictionary<Type, Delegate>();
                listeners[eventName] = byType;
            }
            Delegate current;
            // TryGetValue leaves current null when there is no entry, and Delegate.Combine(null,
            // handler) returns handler, so the first listener needs no special case; adding the
            // same handler twice makes it run twice.
            byType.TryGetValue(handler.GetType(), out current);
            byType[handler.GetType()] = Delegate.Combine(current, handler);
        }

        private static void Remove(string eventName, Delegate handler)
        {
            Dictionary<Type, Delegate> byType;
            Delegate current;
            // A null handler, an unknown name or a type with no listeners is ignored.
            if (handler == null || !listeners.TryGetValue(eventName, out byType) || !byType.TryGetValue(handler.GetType(), out current))
                return;
            // Delegate.Remove drops the last matching occurrence and returns null once the list is
            // empty; the type entry is then deleted, while the name's inner dictionary stays.
            current = Delegate.Remove(current, handler);
            if (current == null)
                byType.Remove(handler.GetType());
            else
                byType[handler.GetType()] = current;
        }

        private static T Get<T>(string eventName) where T : class
        {
            Dictionary<Type, Delegate> byType;
            Delegate current;
            // typeof(T) must equal the stored key exactly: TriggerEvent("x", 5) infers T = int and
            // reaches only Action<int> listeners, not Action<long> or Action<object>.
            if (listeners.TryGetValue(eventName, out byType) && byType.TryGetValue(typeof(T), out current))
                return current as T;
            return null;
        }

        public static void AddEventListener(string eventName, Action handler) { Add(eventName, handler); }
        public static void AddEventListener<T>(string eventName, Action<T> handler) { Add(eventName, handler); }
        public static void AddEventListener<T1, T2>(string eventName, Action<T1, T2> handler) { Add(eventName, handler); }

        public static void RemoveEventListener(string eventName, Action handler) { Remove(eventName, handler); }
        public static void RemoveEventListener<T>(string eventName, Action<T> handler) { Remove(eventName, handler); }
        public static void RemoveEventListener<T1, T2>(string eventName, Action<T1, T2> handler) { Remove(eventName, handler); }

        public static void TriggerEvent(string eventName)
        {
            Action handler = Get<Action>(eventName);
            if (handler != null)
                handler();
        }

        public static void TriggerEvent<T>(string eventName, T arg)
        {
            Action<T> handler = Get<Action<T>>(eventName);
            if (handler != null)
                handler(arg);
        }

        public static void TriggerEvent<T1, T2>(string eventName, T1 arg1, T2 arg2)
        {
            Action<T1, T2> handler = Get<Action<T1, T2>>(eventName);
            if (handler != null)
                handler(arg1, arg2);
        }
    }
}
