/// <summary>
/// 初始化设置
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// StartApp calls this first, before the managers are added; nothing needs setting yet.
    /// </summary>
    public static void Init()
    {
    }
}
