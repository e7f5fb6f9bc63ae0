/// <summary>
/// 词库分组：自然量玩家分在 A、B 组，推广来的玩家分在 A、B、C 组
/// </summary>
public static class WordStockUtils
{
    /// <summary>
    /// 自然量玩家（没有归因渠道或 af_status 为 Organic）
    /// </summary>
    public static bool CheckPlayerIsOrganic()
    {
        string groupId = AppFacade.Instance.GetDataManager().AdData.ChannelGroupId;
        // An empty or missing group id, or exactly "Organic" (case-sensitive), counts as organic.
        return string.IsNullOrEmpty(groupId) || groupId == "Organic";
    }

    /// <summary>
    /// 还没分组的玩家随机分一个词库组，上报并重新载入词库
    /// </summary>
    public static void HandlePlayerWordGroup()
    {
        PlayerData playerData = AppFacade.Instance.GetDataManager().PlayerData;
        // A player keeps the first group drawn, so later calls do nothing.
        if (!string.IsNullOrEmpty(playerData.PlayerWordGroup))
        {
            return;
        }
        bool organic = CheckPlayerIsOrganic();
        string groups = organic ? "AB" : "ABC";
        // Range with int bounds excludes the maximum, so the index is 0..Length-1: organic players
        // get A or B, others A, B or C, each equally likely.
        playerData.PlayerWordGroup = groups[UnityEngine.Random.Range(0, groups.Length)].ToString();
        ReportDataManager.PlayerWordGroup(organic, playerData.PlayerWordGroup);
        LoadWordLib();
    }

    /// <summary>
    /// 重新载入词库；只有一套词库，各组载入的相同
    /// </summary>
    public static void LoadWordLib()
    {
        // Reloads both libraries from WordBankManager, whatever group was drawn.
        AppFacade.Instance.GetDataManager().WordData.Initilize();
    }
}
