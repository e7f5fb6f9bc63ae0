// Stand-in for the Firebase Realtime Database for Unity (Firebase.Database). Not the real SDK and no
// network: the database is one JSON tree, kept in the cloud folder the host names (so it outlasts a
// launch and is shared by the devices that name the same folder). Reads and writes hand back finished
// tasks; value and child listeners fire at once, when they are added and on every write that
// changes what is under their path.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        static FirebaseDatabase defaultInstance;

        FirebaseDatabase()
        {
        }

        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseDatabase();
                }
                return defaultInstance;
            }
        }

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(DatabaseTree.Normalize(path));
        }
    }

    /// <summary>A place in the tree to read or listen to.</summary>
    public class Query
    {
        internal readonly string path;

        internal Query(string path)
        {
            this.path = path;
        }

        /// <summary>A finished task holding what is at this path now.</summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            return Task.FromResult(new DataSnapshot(DatabaseTree.Get(path)));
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
        internal DatabaseReference(string path) : base(path)
        {
        }

        /// <summary>Writes a text value, or null to delete. Anything else fails the task.</summary>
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
                    paths.Add(DatabaseTree.Normalize(path + "/" + kv.Key));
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
    }

    /// <summary>What was at one path when it was read. An absent value does not exist.</summary>
    public class DataSnapshot
    {
        readonly JToken token;

        internal DataSnapshot(JToken token)
        {
            this.token = token;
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

        /// <summary>The value as JSON text, or null when nothing is there.</summary>
        public string GetRawJsonValue()
        {
            return token == null ? null : DatabaseTree.ReadForm(token).ToString(Newtonsoft.Json.Formatting.None);
        }
    }

    public sealed class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot)
        {
            Snapshot = snapshot;
        }

        public DataSnapshot Snapshot { get; private set; }
    }

    /// <summary>A child added, changed or removed; the game's listeners read nothing of it.</summary>
    public sealed class ChildChangedEventArgs : EventArgs
    {
        internal ChildChangedEventArgs()
        {
        }
    }

    public class DatabaseException : Exception
    {
        public DatabaseException(string message) : base(message)
        {
        }
    }
}
