// Stand-in for the Firebase Realtime Database for Unity (Firebase.Database). Not the real SDK and no
// network: the database is one JSON tree in memory for the run, shared by every instance. Reads and
// writes hand back finished tasks; value and child listeners fire at once, when they are added and
// on every write that changes what is under their path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        static FirebaseDatabase defaultInstance;
        readonly string url;

        FirebaseDatabase(FirebaseApp app, string url)
        {
            App = app;
            this.url = (url ?? app.Options.DatabaseUrl).TrimEnd('/');
        }

        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseDatabase(FirebaseApp.DefaultInstance, null);
                }
                return defaultInstance;
            }
        }

        public static FirebaseDatabase GetInstance(FirebaseApp app)
        {
            return app == FirebaseApp.DefaultInstance ? DefaultInstance : new FirebaseDatabase(app, null);
        }

        /// <summary>Any url names the same in-memory tree.</summary>
        public static FirebaseDatabase GetInstance(string url)
        {
            return new FirebaseDatabase(FirebaseApp.DefaultInstance, url);
        }

        public static FirebaseDatabase GetInstance(FirebaseApp app, string url)
        {
            return new FirebaseDatabase(app, url);
        }

        public FirebaseApp App { get; private set; }

        public DatabaseReference RootReference
        {
            get { return new DatabaseReference(this, string.Empty); }
        }

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(this, DatabaseTree.Normalize(path));
        }

        public DatabaseReference GetReferenceFromUrl(string url)
        {
            string path = url ?? string.Empty;
            int scheme = path.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                int slash = path.IndexOf('/', scheme + 3);
                path = slash < 0 ? string.Empty : path.Substring(slash);
            }
            return GetReference(path);
        }

        /// <summary>Kept for the calls; the tree is in memory either way.</summary>
        public void SetPersistenceEnabled(bool enabled)
        {
        }

        public void GoOnline()
        {
        }

        public void GoOffline()
        {
        }

        internal string Url
        {
            get { return url; }
        }
    }

    /// <summary>A place in the tree to read or listen to.</summary>
    public class Query
    {
        internal readonly FirebaseDatabase database;
        internal readonly string path;

        internal Query(FirebaseDatabase database, string path)
        {
            this.database = database;
            this.path = path;
        }

        public DatabaseReference Reference
        {
            get { return new DatabaseReference(database, path); }
        }

        /// <summary>A finished task holding what is at this path now.</summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            return Task.FromResult(DatabaseTree.Snapshot(database, path));
        }

        /// <summary>Fires at once with the value now, then after each write that changes it.</summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { DatabaseTree.Listen(this, DatabaseTree.Kind.Value, value); }
            remove { DatabaseTree.Unlisten(this, DatabaseTree.Kind.Value, value); }
        }

        /// <summary>Fires at once for each child there now, then for each child a write adds.</summary>
        public event EventHandler<ChildChangedEventArgs> ChildAdded
        {
            add { DatabaseTree.Listen(this, DatabaseTree.Kind.Added, value); }
            remove { DatabaseTree.Unlisten(this, DatabaseTree.Kind.Added, value); }
        }

        public event EventHandler<ChildChangedEventArgs> ChildChanged
        {
            add { DatabaseTree.Listen(this, DatabaseTree.Kind.Changed, value); }
            remove { DatabaseTree.Unlisten(this, DatabaseTree.Kind.Changed, value); }
        }

        public event EventHandler<ChildChangedEventArgs> ChildRemoved
        {
            add { DatabaseTree.Listen(this, DatabaseTree.Kind.Removed, value); }
            remove { DatabaseTree.Unlisten(this, DatabaseTree.Kind.Removed, value); }
        }

        /// <summary>Children keep the tree's key order, so none ever moves.</summary>
        public event EventHandler<ChildChangedEventArgs> ChildMoved
        {
            add { DatabaseTree.Listen(this, DatabaseTree.Kind.Moved, value); }
            remove { DatabaseTree.Unlisten(this, DatabaseTree.Kind.Moved, value); }
        }
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(FirebaseDatabase database, string path) : base(database, path)
        {
        }

        public FirebaseDatabase Database
        {
            get { return database; }
        }

        /// <summary>The last part of the path; null at the root.</summary>
        public string Key
        {
            get
            {
                if (path.Length == 0)
                {
                    return null;
                }
                int slash = path.LastIndexOf('/');
                return slash < 0 ? path : path.Substring(slash + 1);
            }
        }

        public DatabaseReference Parent
        {
            get
            {
                if (path.Length == 0)
                {
                    return null;
                }
                int slash = path.LastIndexOf('/');
                return new DatabaseReference(database, slash < 0 ? string.Empty : path.Substring(0, slash));
            }
        }

        public DatabaseReference Root
        {
            get { return new DatabaseReference(database, string.Empty); }
        }

        public DatabaseReference Child(string pathString)
        {
            string child = DatabaseTree.Normalize(pathString);
            return new DatabaseReference(database, path.Length == 0 ? child : child.Length == 0 ? path : path + "/" + child);
        }

        /// <summary>A new child with a fresh key that sorts after every earlier pushed key.</summary>
        public DatabaseReference Push()
        {
            return Child(DatabaseTree.NewPushKey());
        }

        /// <summary>
        /// Writes a value: a string, bool, number, dictionary or list (of those), or null to
        /// delete. Anything else fails the task, as the real SDK refuses it.
        /// </summary>
        public Task SetValueAsync(object value)
        {
            JToken token;
            try
            {
                token = DatabaseTree.FromObject(value);
            }
            catch (DatabaseException e)
            {
                return Task.FromException(e);
            }
            DatabaseTree.Write(new[] { path }, () => DatabaseTree.SetAt(path, token));
            return Task.CompletedTask;
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            JToken token;
            try
            {
                token = string.IsNullOrEmpty(jsonValue) ? null : JToken.Parse(jsonValue);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                return Task.FromException(new DatabaseException("Invalid JSON: " + e.Message));
            }
            DatabaseTree.Write(new[] { path }, () => DatabaseTree.SetAt(path, DatabaseTree.Clean(token)));
            return Task.CompletedTask;
        }

        /// <summary>Writes each key (a child path) under this place in one go; other children stay.</summary>
        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            if (update == null)
            {
                return Task.CompletedTask;
            }
            List<string> paths = new List<string>();
            List<JToken> values = new List<JToken>();
            try
            {
                foreach (KeyValuePair<string, object> kv in update)
                {
                    paths.Add(Child(kv.Key).path);
                    values.Add(DatabaseTree.FromObject(kv.Value));
                }
            }
            catch (DatabaseException e)
            {
                return Task.FromException(e);
            }
            DatabaseTree.Write(paths.ToArray(), () =>
            {
                for (int i = 0; i < paths.Count; i++)
                {
                    DatabaseTree.SetAt(paths[i], values[i]);
                }
            });
            return Task.CompletedTask;
        }

        public Task RemoveValueAsync()
        {
            DatabaseTree.Write(new[] { path }, () => DatabaseTree.SetAt(path, null));
            return Task.CompletedTask;
        }

        public override string ToString()
        {
            return database.Url + "/" + path;
        }
    }

    /// <summary>What was at one path when it was read. An absent value does not exist.</summary>
    public class DataSnapshot
    {
        readonly JToken token;
        readonly DatabaseReference reference;

        internal DataSnapshot(DatabaseReference reference, JToken token)
        {
            this.reference = reference;
            this.token = token;
        }

        public string Key
        {
            get { return reference.Key; }
        }

        public DatabaseReference Reference
        {
            get { return reference; }
        }

        public bool Exists
        {
            get { return token != null; }
        }

        /// <summary>
        /// The value as plain objects: string, bool, long or double; a Dictionary of string to
        /// object; or a List of object where the keys are 0, 1, 2... (with null in the gaps).
        /// </summary>
        public object Value
        {
            get { return DatabaseTree.Plain(DatabaseTree.ReadForm(token)); }
        }

        public object GetValue(bool useExportFormat)
        {
            return Value;
        }

        /// <summary>The value as JSON text, or null when nothing is there.</summary>
        public string GetRawJsonValue()
        {
            return token == null ? null : DatabaseTree.ReadForm(token).ToString(Newtonsoft.Json.Formatting.None);
        }

        public bool HasChildren
        {
            get { return token is JObject && ((JObject)token).Count > 0; }
        }

        public long ChildrenCount
        {
            get { return token is JObject ? ((JObject)token).Count : 0; }
        }

        /// <summary>The children in the tree's key order.</summary>
        public IEnumerable<DataSnapshot> Children
        {
            get
            {
                List<DataSnapshot> list = new List<DataSnapshot>();
                JObject obj = token as JObject;
                if (obj != null)
                {
                    foreach (string key in DatabaseTree.OrderedKeys(obj))
                    {
                        list.Add(new DataSnapshot(reference.Child(key), obj[key]));
                    }
                }
                return list;
            }
        }

        public DataSnapshot Child(string path)
        {
            string p = DatabaseTree.Normalize(path);
            return new DataSnapshot(reference.Child(p), DatabaseTree.Navigate(token, p));
        }

        public bool HasChild(string path)
        {
            return DatabaseTree.Navigate(token, DatabaseTree.Normalize(path)) != null;
        }

        public override string ToString()
        {
            return "DataSnapshot { key = " + Key + ", value = " + GetRawJsonValue() + " }";
        }
    }

    public sealed class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot, DatabaseError error)
        {
            Snapshot = snapshot;
            DatabaseError = error;
        }

        public DataSnapshot Snapshot { get; private set; }
        public DatabaseError DatabaseError { get; private set; }
    }

    public sealed class ChildChangedEventArgs : EventArgs
    {
        internal ChildChangedEventArgs(DataSnapshot snapshot, string previousChildName, DatabaseError error)
        {
            Snapshot = snapshot;
            PreviousChildName = previousChildName;
            DatabaseError = error;
        }

        public DataSnapshot Snapshot { get; private set; }
        public string PreviousChildName { get; private set; }
        public DatabaseError DatabaseError { get; private set; }
    }

    public sealed class DatabaseError
    {
        internal DatabaseError(int code, string message, string details)
        {
            Code = code;
            Message = message;
            Details = details;
        }

        public int Code { get; private set; }
        public string Message { get; private set; }
        public string Details { get; private set; }
    }

    public class DatabaseException : Exception
    {
        public DatabaseException(string message) : base(message)
        {
        }
    }
}
