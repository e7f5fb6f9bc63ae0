// Stand-in engine part (not a Unity type): Object.Instantiate. A GameObject is cloned with its children
// and components: new component instances (constructors and field initializers run), then the
// serialized fields copied. References to objects inside the original hierarchy point to the clone's
// counterparts; others are kept. Serializable plain classes, arrays and lists are copied deeply.
// An active clone in a scene runs Awake/OnEnable during the call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            // The game instantiates GameObjects and components only.
            GameObject sourceObject = original as GameObject ?? ((Component)original).gameObject;

            bool asset = parent != null ? parent.gameObject.isAsset : (Engine.scope != null && Engine.scope.asset);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            BuildScope scope = Engine.BeginScope(asset, null);
            GameObject clone;
            try
            {
                clone = CloneTree(sourceObject, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                        CopyFields(pair.Key, pair.Value, map);
                }
                clone.name = sourceObject.name + "(Clone)";

                Transform source = sourceObject.transform;
                Transform t = clone.transform;
                if (parent != null)
                    Engine.SetParent(t, parent, false);
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation ?? Quaternion.identity;
                }
                else if (parent == null || worldSpace)
                {
                    t.position = source.position;
                    t.rotation = source.rotation;
                }
            }
            finally
            {
                Engine.EndScope(scope);
            }
            if (original is Component)
                return map[original];
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.SetActiveSilently(source.activeSelf);
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = Engine.CreateComponent(c.GetType());
                Engine.AttachComponent(clone, copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.destroyed)
                    continue;
                GameObject childClone = CloneTree(child.gameObject, map);
                Engine.SetParent(childClone.transform, clone.transform, false);
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized.Fields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string)
                return value;
            if (depth >= MaxDepth)
                return t.IsValueType ? value : null;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (Serialized.IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (Serialized.IsPlainSerializable(t))
            {
                object copy = t.IsValueType ? value : Serialized.CreateInstance(t);
                foreach (FieldInfo f in Serialized.Fields(t))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }
}
