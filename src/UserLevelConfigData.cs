/*
 * Holds the business config as one UserConfig per player tier, with nested classes for each tier's
 * difficulty and rate-dialog settings. UserConfigData chooses the tier by ConfigName.
 */
using System.Collections.Generic;

/// <summary>
/// 商业化配置文件的内容（config/businessconfig_android 或在线配置）：每个玩家分层一份配置，
/// ConfigName 对应 BusinessData.PlayerTag
/// </summary>
public class UserLevelConfigData
{
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<UserConfig> UserConfigs = new List<UserConfig>();

    /// <summary>
    /// 一个分层的配置：商店、广告、动态难度、评价弹板
    /// </summary>
    public class UserConfig
    {
        /// <summary>
        /// UserConfigData matches this against PlayerTag with an exact, case-sensitive string
        /// comparison.
        /// </summary>
        public string ConfigName;
        public IapStore IapStore;
        public UserConfigADs ADsConfig;
        public LevelDifficulty LevelDifficultyConfig;
        public RateDialog ConfigRateDialog;
    }

    /// <summary>
    /// 金币不少于 LevelDifficultyAdjustCoins 且距上次动态关卡至少 LevelDifficultyAdjustIndex 关时进入难关
    /// </summary>
    public class LevelDifficulty
    {
        public int LevelDifficultyAdjustCoins;
        public int LevelDifficultyAdjustIndex;
    }

    /// <summary>
    /// 评价弹板：在两个关卡弹出，设置里的评价按钮是否显示，是否先过滤差评，评价奖励
    /// </summary>
    public class RateDialog
    {
        public int FirstBeginLevel;
        public int SecondBeginLevel;
        public bool IsShown;
        public bool IsFilterComment;
        public int RewardCoin;
    }
}
