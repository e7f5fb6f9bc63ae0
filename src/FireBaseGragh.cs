using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BetaLog;
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Storage;

/// <summary>
/// The game's one door to the Firebase database and storage. Init checks Firebase and then sets
/// data and storage. JSON reads and uploads asked before that (the start's sync, on Login, comes
/// before Init) wait and run once Init has set data; other reads fail with code 1 and other
/// writes answer false until then.
/// Callbacks run on the game thread (ContinueWithOnMainThread).
/// <para>Read error codes: 1 = the database is not ready (no connection), 2 = the read failed,
/// 9 = nothing is stored at the path.</para>
/// </summary>
public static class FireBaseGragh
{
    public static FirebaseDatabase data;
    public static FirebaseStorage storage;

    private static List<Action> waiting = new List<Action>();

    public static void Init()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
        {
            if (task.Result == DependencyStatus.Available)
            {
                data = FirebaseDatabase.DefaultInstance;
                storage = FirebaseStorage.DefaultInstance;
                List<Action> ready = waiting;
                waiting = new List<Action>();
                ready.ForEach(request => request());
            }
            else
            {
                Log.Error("Firebase dependencies: " + task.Result);
            }
        });
    }

    /// <summary>
    /// The JSON at path, or null when nothing is there or the read failed.
    /// </summary>
    public static void GetJsonFormFirebaseData(string path, Action<string> result)
    {
        GetJsonFormFirebaseData(path, result, (code, error) => result(null));
    }

    /// <summary>
    /// The JSON at path to result; a failure or an empty path to error with its code (see the
    /// class notes).
    /// </summary>
    public static void GetJsonFormFirebaseData(string path, Action<string> result, Action<int, string> error)
    {
        if (data == null)
        {
            waiting.Add(() => GetJsonFormFirebaseData(path, result, error));
            return;
        }
        data.GetReference(path).GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (!Succeeded(task))
            {
                error(2, "read failed: " + path);
            }
            else if (!task.Result.Exists)
            {
                error(9, "no data: " + path);
            }
            else
            {
                result(task.Result.GetRawJsonValue());
            }
        });
    }

    /// <summary>
    /// The value at path as plain text (a JSON value is not quoted), or null.
    /// </summary>
    public static void GetDataFormFirebaseData(string path, Action<string> result)
    {
        if (data == null)
        {
            result(null);
            return;
        }
        data.GetReference(path).GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (!Succeeded(task) || task.Result.Value == null)
            {
                result(null);
                return;
            }
            result(task.Result.Value.ToString());
        });
    }

    /// <summary>
    /// Replaces what is at path with the JSON; done (if given) hears whether it was written.
    /// </summary>
    public static void UploadJsonToFirebaseData(string path, string json, Action<bool> done = null)
    {
        if (data == null)
        {
            waiting.Add(() => UploadJsonToFirebaseData(path, json, done));
            return;
        }
        data.GetReference(path).SetRawJsonValueAsync(json).ContinueWithOnMainThread(task => Done(done, Succeeded(task)));
    }

    /// <summary>
    /// Writes one text value at path.
    /// </summary>
    public static void UploadValueToFirebaseData(string path, string value)
    {
        if (data == null)
        {
            return;
        }
        data.GetReference(path).SetValueAsync(value);
    }

    /// <summary>
    /// Writes each key of values under path, keeping the other children there.
    /// </summary>
    public static void UpdateChildrenAsyncToFirebaseData(string path, Dictionary<string, object> values, Action<bool> done = null)
    {
        if (data == null)
        {
            Done(done, false);
            return;
        }
        data.GetReference(path).UpdateChildrenAsync(values).ContinueWithOnMainThread(task => Done(done, Succeeded(task)));
    }

    /// <summary>
    /// Saves the storage file uploadName to the local file pathToSave.
    /// </summary>
    public static void DownloadFromFirebaseStorage(string uploadName, string pathToSave)
    {
        if (storage == null)
        {
            return;
        }
        storage.GetReference(uploadName).GetFileAsync(pathToSave).ContinueWithOnMainThread(task =>
        {
            if (!Succeeded(task))
            {
                Log.Info("Firebase storage download failed: " + uploadName);
            }
        });
    }

    /// <summary>
    /// Uploads the local file filePath as uploadName; downloadUrl (if given) gets its url.
    /// </summary>
    public static void UploadFileFirebaseStorage(string filePath, string uploadName, Action<string> downloadUrl = null)
    {
        if (storage == null)
        {
            return;
        }
        StorageReference reference = storage.GetReference(uploadName);
        reference.PutFileAsync(filePath).ContinueWithOnMainThread(task =>
        {
            if (!Succeeded(task))
            {
                Log.Info("Firebase storage upload failed: " + filePath);
                return;
            }
            if (downloadUrl != null)
            {
                reference.GetDownloadUrlAsync().ContinueWithOnMainThread(url =>
                {
                    if (Succeeded(url))
                    {
                        downloadUrl(url.Result.ToString());
                    }
                });
            }
        });
    }

    /// <summary>
    /// Sends the value and child events of path to listener until RemoveListener.
    /// </summary>
    public static void RegisterListener(IFireBaseListener listener, string path)
    {
        if (data == null)
        {
            return;
        }
        DatabaseReference reference = data.GetReference(path);
        reference.ValueChanged += listener.OnValueChanged;
        reference.ChildAdded += listener.OnChildAdded;
        reference.ChildChanged += listener.OnChildChanged;
        reference.ChildRemoved += listener.OnChildRemoved;
        reference.ChildMoved += listener.OnChildMoved;
    }

    public static void RemoveListener(IFireBaseListener listener, string path)
    {
        if (data == null)
        {
            return;
        }
        DatabaseReference reference = data.GetReference(path);
        reference.ValueChanged -= listener.OnValueChanged;
        reference.ChildAdded -= listener.OnChildAdded;
        reference.ChildChanged -= listener.OnChildChanged;
        reference.ChildRemoved -= listener.OnChildRemoved;
        reference.ChildMoved -= listener.OnChildMoved;
    }

    static bool Succeeded(Task task)
    {
        return !task.IsFaulted && !task.IsCanceled;
    }

    static void Done(Action<bool> done, bool ok)
    {
        if (done != null)
        {
            done(ok);
        }
    }
}
