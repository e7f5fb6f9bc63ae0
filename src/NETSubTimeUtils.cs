using UnityEngine;

/// <summary>
/// 启动耗时统计
/// <para>StopWatchRecord logs each step with the time since StopWatchStart.</para>
/// </summary>
public static class NETSubTimeUtils
{
    private static float startTime;

    public static void StopWatchStart()
    {
        startTime = Time.realtimeSinceStartup;
    }

    public static void StopWatchRecord(string step)
    {
        BetaLog.Log.Info(string.Format("{0} ({1:0.00}s)", step, Time.realtimeSinceStartup - startTime));
    }
}
