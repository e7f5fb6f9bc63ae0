using System.Collections.Generic;

/// <summary>
/// 常量
/// </summary>
public static class Const
{
    /// <summary>
    /// 要单独上报的 UAC 推广活动 id；这个版本没有配置
    /// </summary>
    public static readonly List<string> UAC_CampaignID = new List<string>();

    /// <summary>
    /// 活动任务类型
    /// </summary>
    public enum EventQuestType
    {
        BOUNS,
    }
}
