using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 异步任务管理
/// <para>Named queues of steps that must not overlap (for example the dialogs after a Facebook
/// login): a step starts when the one before it is reported done or failed.</para>
/// </summary>
public class AsyncTaskManager : MonoBehaviour
{
    private Dictionary<string, Queue<AsyncTask>> queues = new Dictionary<string, Queue<AsyncTask>>();

    public void AddAsyncTask(string key, AsyncTask task)
    {
        Queue<AsyncTask> queue = GetQueue(key);
        queue.Enqueue(task);
        if (queue.Count == 1)
        {
            task.Run();
        }
    }

    public void OnAsyncTaskDone(string key)
    {
        Finish(key);
    }

    public void OnAsyncTaskFail(string key)
    {
        Finish(key);
    }

    /// <summary>
    /// Ends the queue's running step, if any, and starts the next.
    /// </summary>
    private void Finish(string key)
    {
        Queue<AsyncTask> queue = GetQueue(key);
        if (queue.Count == 0)
            return;
        queue.Dequeue();
        if (queue.Count > 0)
        {
            queue.Peek().Run();
        }
    }

    private Queue<AsyncTask> GetQueue(string key)
    {
        Queue<AsyncTask> queue;
        if (!queues.TryGetValue(key, out queue))
        {
            queue = new Queue<AsyncTask>();
            queues[key] = queue;
        }
        return queue;
    }
}
