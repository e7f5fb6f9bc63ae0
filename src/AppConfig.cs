/// <summary>
/// 初始化设置
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// StartApp calls this first. The Android build sets nothing here.
    /// </summary>
    public static void Init()
    {
    }
}
