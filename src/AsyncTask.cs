using System;

/// <summary>
/// 异步任务
/// <para>One step of an AsyncTaskManager queue: its action runs when the step comes up, and the step
/// stays waiting until the queue is told it is done or failed.</para>
/// </summary>
public class AsyncTask
{
    public int id;

    private Action<AsyncTask> action;

    public AsyncTask(int id, Action<AsyncTask> action)
    {
        this.id = id;
        this.action = action;
    }

    public void Run()
    {
        action(this);
    }
}
