/*
 * Holds static helpers with no shared state apart from the UTC Unix epoch: arc geometry, string
 * checks, Unix-second conversions, a server time request, splitting strings into typed lists and
 * weighted random picks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 通用工具
/// </summary>
public static class XUtils
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// 两点之间弧线的控制点：中点沿连线的垂直方向偏移 curve 倍的连线长度（负数偏向另一侧）
    /// </summary>
    public static Vector3 GetMiddlePoint(Vector3 begin, Vector3 end, float curve = 0.3f)
    {
        Vector3 line = end - begin;
        // (-y, x) is the chord turned a quarter to the left: from (0,0) to (2,0) with curve 0.3
        // the chord is (2,0), the midpoint (1,0), and the result (1,0.6).
        return (begin + end) / 2 + new Vector3(-line.y, line.x, 0) * curve;
    }

    public static bool IsValidInt32(string value)
    {
        int result;
        return int.TryParse(value, out result);
    }

    public static bool IsValidDate(string value)
    {
        DateTime result;
        return DateTime.TryParse(value, out result);
    }

    /// <summary>
    /// Unix 秒转本地时间
    /// </summary>
    public static DateTime GetDateTime(long unixTime)
    {
        // Seconds are counted from the UTC epoch, then converted to the device's zone.
        return Epoch.AddSeconds(unixTime).ToLocalTime();
    }

    /// <summary>
    /// 时间转 Unix 秒的字符串
    /// </summary>
    public static string ConvertTimeToTimeStamp(DateTime time)
    {
        // The cast to long drops any fraction of a second.
        return ((long)(time.ToUniversalTime() - Epoch).TotalSeconds).ToString();
    }

    /// <summary>
    /// 向游戏服务器取当前时间，不用设备时钟
    /// </summary>
    public static void GetWebDateTime(Action<DateTime> onTime, Action<string> onError)
    {
        AppFacade.Instance.GetDownloadManager().GetStringWithTimeOut("http://game.online.example/api/wordMania/checkCurTime", (text, responseHeaders) =>
        {
            ServerTimeData timeData = JsonConvert.DeserializeObject<ServerTimeData>(text);
            long time;
            // A missing payload or a time that is not a whole number goes to onError instead of
            // onTime.
            if (timeData == null || timeData.data == null || !long.TryParse(timeData.data.time, out time))
            {
                onError("server time error");
                return;
            }
            onTime(GetDateTime(time));
        }, error => onError(error), 3f);
    }

    /// <summary>
    /// 按分隔符拆开并转成 T，跳过空项。例如 "1,2,-1" 得到 1, 2, -1
    /// </summary>
    public static List<T> BuildListFromString<T>(string value, char separator)
    {
        List<T> list = new List<T>();
        foreach (string part in value.Split(separator))
        {
            if (part.Length > 0)
            {
                // Parses invariantly, so "1.5" means the same on every locale; a part that cannot
                // convert to T throws.
                list.Add((T)Convert.ChangeType(part, typeof(T), CultureInfo.InvariantCulture));
            }
        }
        return list;
    }

    /// <summary>
    /// 按权重随机取下标，例如 {50, 30, 20} 取到 0 的机会是一半
    /// </summary>
    public static int RandByPercent(int[] percents)
    {
        int total = 0;
        foreach (int percent in percents)
        {
            total += percent;
        }
        // Range with int bounds excludes the maximum: for {50, 30, 20} a value of 0..49 gives 0,
        // 50..79 gives 1 and 80..99 gives 2.
        int value = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < percents.Length; i++)
        {
            if (value < percents[i])
            {
                return i;
            }
            value -= percents[i];
        }
        // Reached when the weights sum to zero, so every weight being 0 yields index 0.
        return 0;
    }
}
