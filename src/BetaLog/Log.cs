using System;
using UnityEngine;

namespace BetaLog
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public static class Log
    {
        public static void Info(object message)
        {
            Debug.Log(message);
        }

        public static void Error(object message)
        {
            Debug.LogError(message);
        }

        public static void Exception(Exception exception)
        {
            Debug.LogException(exception);
        }
    }
}

namespace BetaLog.Enum
{
}
