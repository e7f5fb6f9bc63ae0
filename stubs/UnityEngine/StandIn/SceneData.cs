// Host-facing stand-in part (not a Unity type): the scene-data fill. Unity fills a component's serialized
// references from the scene or prefab file, which this port does not have; the fill gives each null
// serialized field a blank value instead:
//   GameObject                       -> a new blank child object (named after the field)
//   engine component (Text, Image..) -> a new child object holding one (Transform: the child's transform;
//                                       Graphic/MaskableGraphic: an Image)
//   engine asset (Sprite, Material..) -> a new blank instance (a game ScriptableObject: blank, then filled)
//   game component (a MonoBehaviour of the game) -> the instance among the objects being built if there
//                                       is one (assignable), else a new one on a child object of its own,
//                                       itself filled (with a depth guard)
//   [Serializable] plain class       -> a new instance (its fields filled too)
//   string                           -> "" (as Unity stores it)
//   array / List<T>                  -> empty; null elements of arrays and lists set by the builder are
//                                       filled like single fields
// Fields the builder set are left alone; delegates, interfaces, abstract and unmakeable types stay null.
// Only fields declared by the game's classes are filled (the stand-in's own components set their own).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class SceneData
    {
        private const int MaxDepth = 4;

        // Fills the components made in a build scope; the pool is the same set.
        internal static void FillScope(BuildScope scope)
        {
            List<Component> components = new List<Component>();
            foreach (Component c in scope.components)
            {
                if (!c.destroyed)
                    components.Add(c);
            }
            FillComponents(components);
        }

        private static void FillComponents(List<Component> components)
        {
            Filler filler = new Filler(components);
            foreach (Component c in components)
            {
                if (!c.destroyed && !Engine.IsStubType(c.GetType()))
                    filler.FillObject(c, c.gameObject, 0, c);
            }
        }

        private sealed class Filler
        {
            private readonly List<Component> pool;

            internal Filler(List<Component> components)
            {
                pool = new List<Component>(components);
            }

            internal void FillObject(object target, GameObject host, int depth, Component self)
            {
                foreach (FieldInfo f in Serialized.Fields(target.GetType()))
                {
                    if (Engine.IsStubType(f.DeclaringType))
                        continue;
                    object value = f.GetValue(target);
                    Type ft = f.FieldType;
                    if (value == null)
                    {
                        object made = Make(ft, f.Name, host, depth, self);
                        if (made != null)
                            f.SetValue(target, made);
                        continue;
                    }
                    if (value is Object)
                        continue;
                    Array array = value as Array;
                    if (array != null)
                    {
                        Type et = ft.GetElementType();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array.GetValue(i) == null)
                                array.SetValue(Make(et, f.Name + i, host, depth, self), i);
                        }
                        continue;
                    }
                    if (Serialized.IsList(ft))
                    {
                        IList list = (IList)value;
                        Type et = ft.GetGenericArguments()[0];
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] == null)
                                list[i] = Make(et, f.Name + i, host, depth, self);
                        }
                        continue;
                    }
                    if (Serialized.IsPlainSerializable(ft) && !ft.IsValueType && depth < MaxDepth && !Engine.IsStubType(ft))
                        FillObject(value, host, depth + 1, self);
                }
            }

            private object Make(Type t, string name, GameObject host, int depth, Component self)
            {
                if (t == typeof(string))
                    return "";
                if (t.IsArray)
                    return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
                if (Serialized.IsList(t))
                    return Activator.CreateInstance(t);
                if (t == typeof(GameObject))
                    return NewChild(host, name);
                if (typeof(Component).IsAssignableFrom(t))
                    return MakeComponent(t, name, host, depth, self);
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if (t.IsAbstract || t == typeof(Object))
                        return null;
                    Object asset = typeof(ScriptableObject).IsAssignableFrom(t)
                        ? ScriptableObject.CreateInstance(t)
                        : (Object)Serialized.CreateInstance(t);
                    if (asset == null)
                        return null;
                    asset.name = name;
                    // A game's ScriptableObject gets its own fields filled (strings, lists, ...).
                    if (!Engine.IsStubType(t) && depth < MaxDepth)
                        FillObject(asset, host, depth + 1, self);
                    return asset;
                }
                if (Serialized.IsPlainSerializable(t) && !t.IsValueType)
                {
                    object inst = Serialized.CreateInstance(t);
                    if (depth < MaxDepth && !Engine.IsStubType(t))
                        FillObject(inst, host, depth + 1, self);
                    return inst;
                }
                return null;
            }

            private object MakeComponent(Type t, string name, GameObject host, int depth, Component self)
            {
                if (Engine.IsStubType(t))
                {
                    // A field typed as the abstract UI graphic gets an Image.
                    if (t == typeof(UnityEngine.UI.Graphic) || t == typeof(UnityEngine.UI.MaskableGraphic))
                        t = typeof(UnityEngine.UI.Image);
                    if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                        return null;
                    GameObject child = NewChild(host, name);
                    if (typeof(Transform).IsAssignableFrom(t))
                        return child.transform;
                    return child.AddComponent(t);
                }
                foreach (Component c in pool)
                {
                    if (!ReferenceEquals(c, self) && !c.destroyed && t.IsInstanceOfType(c))
                        return c;
                }
                if (t.IsAbstract || t.ContainsGenericParameters || depth >= MaxDepth)
                    return null;
                GameObject own = NewChild(host, name);
                Component made = own.AddComponent(t);
                if (made == null)
                    return null;
                pool.Add(made);
                FillObject(made, own, depth + 1, made);
                return made;
            }

            private static GameObject NewChild(GameObject host, string name)
            {
                GameObject child = new GameObject(name);
                child.transform.SetParent(host.transform, false);
                return child;
            }
        }
    }
}
