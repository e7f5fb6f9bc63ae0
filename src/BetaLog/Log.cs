/*
 * Routes the game's info, error and exception messages to Unity's Debug console; the context
 * overload passes a UnityEngine.Object so that selecting the log entry highlights that object in
 * the editor.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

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

        public static void Info(object message, Object context)
        {
            Debug.Log(message, context);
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
