/// <summary>
/// 玩家分层标签，BusinessData.PlayerTag 保存其字符串，商业化配置按它选取 ConfigName
/// </summary>
public enum PlayerTagEnum
{
    user_free,
    user_pay,
}
