/// <summary>
/// 消费审计：记录玩家用金币换取道具
/// </summary>
public static class AuditAnalys
{
    public static void PlayerConsume(string balance, string cost)
    {
        // Only logs the two strings as given; nothing is computed or checked.
        BetaLog.Log.Info("PlayerConsume balance:" + balance + " cost:" + cost);
    }
}
