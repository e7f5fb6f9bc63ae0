/// <summary>
/// 旧版日志工具，转给 BetaLog.Log
/// </summary>
public static class LoggerHelper
{
    /// <summary>
    /// Writes at BetaLog's info level.
    /// </summary>
    public static void Debug(object message)
    {
        BetaLog.Log.Info(message);
    }

    /// <summary>
    /// Writes at BetaLog's error level.
    /// </summary>
    public static void Error(object message)
    {
        BetaLog.Log.Error(message);
    }
}
