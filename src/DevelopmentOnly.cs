/// <summary>
/// 开发用开关，发布版都为 false
/// </summary>
public static class DevelopmentOnly
{
    /// <summary>
    /// 旧版：用测试服务器地址
    /// </summary>
    public static bool isTestURL = false;

    /// <summary>
    /// 在格子上直接显示答案字母
    /// </summary>
    public static bool lettershown = false;
}
