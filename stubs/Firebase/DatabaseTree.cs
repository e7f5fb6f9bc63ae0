// Part of the Firebase Realtime Database stand-in: the one JSON tree and its listeners. The tree is
// kept in the cloud folder (UnityStandIn.CloudStandIn): read when the host opens it, written after
// each change. Stored as the real database keeps data: objects of children, no nulls, no empty
// objects, and lists as objects keyed 0, 1, 2...; read back, such an object with integer keys
// becomes a list.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.Database
{
    internal static class DatabaseTree
    {
        internal enum Kind
        {
            Value,
            Added,
            Changed,
            Removed,
            Moved
        }

        sealed class Listener
        {
            public Query query;
            public Kind kind;
            public Delegate handler;
        }

        static JToken root;
        static readonly List<Listener> listeners = new List<Listener>();

        /// <summary>A new launch: the tree as kept (null: empty), and no listeners yet.</summary>
        internal static void Load(string json)
        {
            root = json == null ? null : Clean(JToken.Parse(json));
            listeners.Clear();
        }

        // ---- paths ----

        internal static string Normalize(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            List<string> parts = new List<string>();
            foreach (string part in path.Split('/'))
            {
                if (part.Length > 0)
                {
                    parts.Add(part);
                }
            }
            return string.Join("/", parts);
        }

        static bool Related(string a, string b)
        {
            return a.Length == 0 || b.Length == 0 || a == b || a.StartsWith(b + "/", StringComparison.Ordinal) || b.StartsWith(a + "/", StringComparison.Ordinal);
        }

        // ---- reading ----

        static JToken Navigate(JToken from, string path)
        {
            JToken node = from;
            if (path.Length == 0)
            {
                return node;
            }
            foreach (string key in path.Split('/'))
            {
                JObject obj = node as JObject;
                if (obj == null)
                {
                    return null;
                }
                node = obj[key];
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        internal static JToken Get(string path)
        {
            JToken node = Navigate(root, path);
            return node == null ? null : node.DeepClone();
        }

        /// <summary>Keys as the database orders them: integer keys by value first, then the rest as text.</summary>
        static List<string> OrderedKeys(JObject obj)
        {
            List<string> keys = new List<string>();
            foreach (JProperty p in obj.Properties())
            {
                keys.Add(p.Name);
            }
            keys.Sort((a, b) =>
            {
                int ia, ib;
                bool na = int.TryParse(a, NumberStyles.None, CultureInfo.InvariantCulture, out ia);
                bool nb = int.TryParse(b, NumberStyles.None, CultureInfo.InvariantCulture, out ib);
                if (na && nb)
                {
                    return ia.CompareTo(ib);
                }
                if (na != nb)
                {
                    return na ? -1 : 1;
                }
                return string.CompareOrdinal(a, b);
            });
            return keys;
        }

        /// <summary>
        /// The stored form as it is read back: children in key order, and an object whose keys are
        /// all whole numbers, with the largest under twice their count, as a list with null gaps.
        /// </summary>
        internal static JToken ReadForm(JToken token)
        {
            JObject obj = token as JObject;
            if (obj == null)
            {
                return token == null ? null : token.DeepClone();
            }
            List<string> keys = OrderedKeys(obj);
            int max = -1;
            bool allIndexes = keys.Count > 0;
            foreach (string key in keys)
            {
                int index;
                if (!int.TryParse(key, NumberStyles.None, CultureInfo.InvariantCulture, out index) || index.ToString(CultureInfo.InvariantCulture) != key)
                {
                    allIndexes = false;
                    break;
                }
                max = Math.Max(max, index);
            }
            if (allIndexes && max < 2 * keys.Count)
            {
                JArray list = new JArray();
                for (int i = 0; i <= max; i++)
                {
                    JToken item = obj[i.ToString(CultureInfo.InvariantCulture)];
                    list.Add(item == null ? JValue.CreateNull() : ReadForm(item));
                }
                return list;
            }
            JObject result = new JObject();
            foreach (string key in keys)
            {
                result[key] = ReadForm(obj[key]);
            }
            return result;
        }

        internal static object Plain(JToken token)
        {
            if (token == null)
            {
                return null;
            }
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties())
                    {
                        dict[p.Name] = Plain(p.Value);
                    }
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(Plain(item));
                    }
                    return list;
                case JTokenType.Integer: return token.Value<long>();
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null: return null;
                default: return token.ToString();
            }
        }

        // ---- writing ----

        /// <summary>A value the game writes, in the stored form: text, or null to delete; other types are refused.</summary>
        internal static JToken FromObject(object value)
        {
            if (value == null)
            {
                return null;
            }
            if (value is string)
            {
                return new JValue(value);
            }
            // The real SDK also encodes numbers, booleans, dictionaries and lists. This stub
            // throws for anything but a string or null, so a game write of any other type fails
            // here and not in the real database.
            throw new DatabaseException("Unable to encode the type " + value.GetType().FullName + ": the stand-in database takes text values.");
        }

        /// <summary>Parsed JSON in the stored form: lists as indexed objects, no nulls, no empty objects.</summary>
        internal static JToken Clean(JToken token)
        {
            if (token == null)
            {
                return null;
            }
            switch (token.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.Object:
                    JObject obj = new JObject();
                    foreach (JProperty p in ((JObject)token).Properties())
                    {
                        JToken child = Clean(p.Value);
                        if (child != null)
                        {
                            obj[p.Name] = child;
                        }
                    }
                    return obj.Count == 0 ? null : obj;
                case JTokenType.Array:
                    JObject list = new JObject();
                    int i = 0;
                    foreach (JToken item in (JArray)token)
                    {
                        JToken child = Clean(item);
                        if (child != null)
                        {
                            list[i.ToString(CultureInfo.InvariantCulture)] = child;
                        }
                        i++;
                    }
                    return list.Count == 0 ? null : list;
                case JTokenType.Float:
                    double d = token.Value<double>();
                    return Math.Abs(d) < 9.0e15 && Math.Floor(d) == d ? new JValue((long)d) : new JValue(d);
                default:
                    return token.DeepClone();
            }
        }

        /// <summary>Puts <paramref name="value"/> at the path (null deletes), making or pruning parents.</summary>
        internal static void SetAt(string path, JToken value)
        {
            if (path.Length == 0)
            {
                root = value;
                return;
            }
            string[] keys = path.Split('/');
            if (value == null)
            {
                List<JObject> chain = new List<JObject>();
                JObject node = root as JObject;
                for (int i = 0; i < keys.Length - 1 && node != null; i++)
                {
                    chain.Add(node);
                    node = node[keys[i]] as JObject;
                }
                if (node == null)
                {
                    return;
                }
                node.Remove(keys[keys.Length - 1]);
                // Parents left empty disappear, as empty objects do not exist in the database.
                for (int i = chain.Count - 1; i >= 0 && node.Count == 0; i--)
                {
                    chain[i].Remove(keys[i]);
                    node = chain[i];
                }
                if (root is JObject && ((JObject)root).Count == 0)
                {
                    root = null;
                }
                return;
            }
            if (!(root is JObject))
            {
                root = new JObject();
            }
            JObject parent = (JObject)root;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                JObject next = parent[keys[i]] as JObject;
                if (next == null)
                {
                    next = new JObject();
                    parent[keys[i]] = next;
                }
                parent = next;
            }
            parent[keys[keys.Length - 1]] = value;
        }

        /// <summary>
        /// Runs one write (touching <paramref name="paths"/>) and then fires the listeners whose
        /// data it changed: value listeners with the new value, child listeners per child added,
        /// changed or removed.
        /// </summary>
        internal static void Write(string[] paths, Action mutate)
        {
            List<Listener> affected = new List<Listener>();
            List<JToken> before = new List<JToken>();
            foreach (Listener l in listeners)
            {
                foreach (string p in paths)
                {
                    if (Related(l.query.path, p))
                    {
                        affected.Add(l);
                        before.Add(Get(l.query.path));
                        break;
                    }
                }
            }
            mutate();
            UnityStandIn.CloudStandIn.SaveDatabase(root == null ? "null" : root.ToString(Newtonsoft.Json.Formatting.None));
            for (int i = 0; i < affected.Count; i++)
            {
                Listener l = affected[i];
                if (!listeners.Contains(l))
                {
                    continue;
                }
                JToken old = before[i];
                JToken now = Get(l.query.path);
                if (JToken.DeepEquals(old, now))
                {
                    continue;
                }
                if (l.kind == Kind.Value)
                {
                    FireValue(l, now);
                    continue;
                }
                // Only additions, changes and removals are reported for child listeners. The real
                // SDK also raises ChildMoved when a child's place in the query order changes, but
                // a listener of Kind.Moved is never invoked in this stub.
                FireChildren(l, old as JObject, now as JObject);
            }
        }

        // ---- listeners ----

        internal static void Listen(Query query, Kind kind, Delegate handler)
        {
            if (handler == null)
            {
                return;
            }
            Listener l = new Listener { query = query, kind = kind, handler = handler };
            listeners.Add(l);
            // A new listener is told what is there now.
            if (kind == Kind.Value)
            {
                FireValue(l, Get(query.path));
            }
            else if (kind == Kind.Added)
            {
                FireChildren(l, null, Get(query.path) as JObject);
            }
        }

        internal static void Unlisten(Query query, Kind kind, Delegate handler)
        {
            int i = listeners.FindIndex(l => l.kind == kind && l.query.path == query.path && Equals(l.handler, handler));
            if (i >= 0)
            {
                listeners.RemoveAt(i);
            }
        }

        static void FireValue(Listener l, JToken now)
        {
            Invoke(l, new ValueChangedEventArgs(new DataSnapshot(now)));
        }

        static void FireChildren(Listener l, JObject old, JObject now)
        {
            if (now != null)
            {
                foreach (string key in OrderedKeys(now))
                {
                    JToken was = old == null ? null : old[key];
                    if ((was == null && l.kind == Kind.Added) || (was != null && l.kind == Kind.Changed && !JToken.DeepEquals(was, now[key])))
                    {
                        Invoke(l, new ChildChangedEventArgs());
                    }
                }
            }
            if (old != null && l.kind == Kind.Removed)
            {
                foreach (string key in OrderedKeys(old))
                {
                    if (now == null || now[key] == null)
                    {
                        Invoke(l, new ChildChangedEventArgs());
                    }
                }
            }
        }

        static void Invoke(Listener l, EventArgs args)
        {
            try
            {
                l.handler.DynamicInvoke(l.query, args);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // As from the real SDK's callback, a listener's error is logged, not thrown into
                // the code that wrote.
                Debug.LogError("Firebase stand-in: a database listener threw: " + (e.InnerException ?? e));
            }
        }
    }
}
