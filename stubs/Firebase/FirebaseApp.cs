// Stand-in for the Firebase core for Unity (Firebase, Firebase.Extensions). Not the real SDK and no
// network: the app is always available, and the tasks the stand-in services hand back are already
// finished, so continuations the game attaches run at once.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public static class FirebaseApp
    {
        /// <summary>Everything Firebase needs is present: a finished task answering Available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Extensions
{
    /// <summary>
    /// ContinueWithOnMainThread: every stand-in task is finished, so the continuation runs at once,
    /// on the calling (game) thread.
    /// </summary>
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            continuation(task);
            return Task.CompletedTask;
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            continuation(task);
            return Task.CompletedTask;
        }
    }
}
