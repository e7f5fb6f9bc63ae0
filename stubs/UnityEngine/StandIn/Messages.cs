// Stand-in engine part (not a Unity type): finds a MonoBehaviour's message methods by name through
// reflection (any visibility, from the most derived class up, first declaration wins; cached per type)
// and calls them, logging what they throw as Unity does. Also SendMessage and Invoke by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The methods of that name on the first class (from the most derived) that declares any.
        // Stops at the stand-in's own classes: only the game's scripts have messages.
        private static MethodInfo[] Candidates(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                cache[type] = byName;
            }
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found))
                return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && !Engine.IsStubType(t); t = t.BaseType)
            {
                List<MethodInfo> list = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
                }
                if (list.Count > 0)
                {
                    found = list.ToArray();
                    break;
                }
            }
            byName[name] = found;
            return found;
        }

        internal static bool HasMessage(Type type, string name)
        {
            return Candidates(type, name).Length > 0;
        }

        // Picks the overload: with an argument, a one-parameter method that takes it (else a
        // parameterless one); without, a parameterless one (else a one-parameter one given its default).
        private static MethodInfo Pick(MethodInfo[] candidates, bool hasArg, object arg)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    if (none == null)
                        none = m;
                }
                else if (one == null && (!hasArg || Accepts(ps[0].ParameterType, arg)))
                {
                    one = m;
                }
            }
            if (hasArg)
                return one ?? none;
            return none ?? one;
        }

        private static bool Accepts(Type parameterType, object arg)
        {
            if (arg == null)
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            if (parameterType.IsInstanceOfType(arg))
                return true;
            return arg is IConvertible && typeof(IConvertible).IsAssignableFrom(parameterType);
        }

        private static object[] Arguments(MethodInfo m, bool hasArg, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
                return null;
            Type pt = ps[0].ParameterType;
            if (!hasArg || arg == null)
                return new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            if (pt.IsInstanceOfType(arg))
                return new object[] { arg };
            // A lenient conversion (for example a typed "3" for an int parameter).
            Type target = pt.IsEnum ? Enum.GetUnderlyingType(pt) : pt;
            object converted = Convert.ChangeType(arg, target, System.Globalization.CultureInfo.InvariantCulture);
            return new object[] { pt.IsEnum ? Enum.ToObject(pt, converted) : converted };
        }

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> noArgCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The method a message without an argument calls (cached, as it is asked every frame).
        private static MethodInfo NoArgMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!noArgCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                noArgCache[type] = byName;
            }
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                m = Pick(Candidates(type, name), false, null);
                byName[name] = m;
            }
            return m;
        }

        // Calls a lifecycle message (Awake, Start, Update, ...). Start may be a coroutine.
        internal static void CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = NoArgMethod(mb.GetType(), name);
            if (m == null)
                return;
            Call(mb, m, name, m.GetParameters().Length == 0 ? null : Arguments(m, false, null));
        }

        internal static void CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Pick(Candidates(mb.GetType(), name), true, arg);
            if (m != null)
                Call(mb, m, name, Arguments(m, true, arg));
        }

        private static void Call(MonoBehaviour mb, MethodInfo m, string name, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
                return;
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && name == "Start" && !mb.destroyed)
                Coroutines.Start(mb, routine);
        }

        // Calls a method by name for Invoke; false if there is none.
        internal static bool CallByName(MonoBehaviour mb, string name)
        {
            MethodInfo m = Pick(Candidates(mb.GetType(), name), false, null);
            if (m == null || m.GetParameters().Length != 0)
                return false;
            Call(mb, m, name, null);
            return true;
        }

        // GameObject.SendMessage: the method on every MonoBehaviour of an active object.
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                MethodInfo m = Pick(Candidates(mb.GetType(), name), hasValue, value);
                if (m == null)
                    continue;
                received = true;
                object[] args;
                try
                {
                    args = Arguments(m, hasValue, value);
                }
                catch (Exception e)
                {
                    Debug.LogError("SendMessage " + name + ": cannot pass " + value + " (" + e.Message + ")");
                    continue;
                }
                Call(mb, m, name, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
