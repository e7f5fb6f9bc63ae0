// Stand-in for the Firebase core for Unity (Firebase, Firebase.Extensions). Not the real SDK and no
// network: the app is always available, and the tasks the stand-in services hand back are already
// finished, so continuations the game attaches run at once.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableDisabled,
        UnavailableInvalid,
        UnavailableMissing,
        UnavailablePermission,
        UnavailableUpdaterequired,
        UnavailableUpdating,
        UnavailableOther
    }

    public class AppOptions
    {
        public string DatabaseUrl { get; set; }
        public string StorageBucket { get; set; }
    }

    public class FirebaseApp
    {
        static FirebaseApp defaultInstance;

        FirebaseApp()
        {
            Name = "__FIRAPP_DEFAULT";
            Options = new AppOptions { DatabaseUrl = "https://standin.firebaseio.invalid", StorageBucket = "standin.appspot.invalid" };
        }

        public static FirebaseApp DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseApp();
                }
                return defaultInstance;
            }
        }

        public string Name { get; private set; }
        public AppOptions Options { get; private set; }

        /// <summary>Everything Firebase needs is present: a finished task answering Available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }

        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }
    }

    public class FirebaseException : Exception
    {
        public FirebaseException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}

namespace Firebase.Extensions
{
    /// <summary>
    /// ContinueWithOnMainThread: a continuation on a finished task runs at once, on the calling
    /// (game) thread; on a task still running it runs when the task ends.
    /// </summary>
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            if (task.IsCompleted)
            {
                continuation(task);
                return Task.CompletedTask;
            }
            return task.ContinueWith(continuation, TaskContinuationOptions.ExecuteSynchronously);
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            if (task.IsCompleted)
            {
                continuation(task);
                return Task.CompletedTask;
            }
            return task.ContinueWith(continuation, TaskContinuationOptions.ExecuteSynchronously);
        }

        public static Task<TResult> ContinueWithOnMainThread<TResult>(this Task task, Func<Task, TResult> continuation)
        {
            if (task.IsCompleted)
            {
                return Task.FromResult(continuation(task));
            }
            return task.ContinueWith(continuation, TaskContinuationOptions.ExecuteSynchronously);
        }

        public static Task<TResult> ContinueWithOnMainThread<T, TResult>(this Task<T> task, Func<Task<T>, TResult> continuation)
        {
            if (task.IsCompleted)
            {
                return Task.FromResult(continuation(task));
            }
            return task.ContinueWith(continuation, TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
