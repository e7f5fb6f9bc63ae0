/// <summary>
/// 广告配置：插屏的门槛和次数，激励视频的总次数和各个位置的配置
/// </summary>
public class UserConfigADs
{
    public int InterstitialCompleteWaitTime;
    public int InterstitialMaxCount;
    public int InterstitialBeginLevel;
    public int InterstitialShopOpenTimes;
    public int BannerBeginLevel;

    /// <summary>
    /// 每个周期（小时）内所有位置共用的视频次数
    /// </summary>
    public int VideoMaxCount;
    /// <summary>
    /// The length of the cycle that VideoMaxCount is counted over, as a double so that fractional
    /// hours are possible.
    /// </summary>
    public double VideoCycleHours;

    public RewardVideoConfig ShopRewardVideoConfig;
    public RewardVideoConfig LackCoinRewardVideoConfig;
    public RewardVideoConfig BonusWordRewardVideoConfig;
    public RewardVideoConfig SubworldRewardVideoConfig;
    /// <summary>
    /// Typed as the subclass so that this position also carries WrongTimes; the other four
    /// positions have only the base fields.
    /// </summary>
    public GamePlayVideoConfig GamePlayRewardVideoConfig;

    /// <summary>
    /// 一个激励视频位置：是否显示，起始关卡，奖励（金币或提示），看完后的冷却秒数
    /// </summary>
    public class RewardVideoConfig
    {
        public bool IsShown;
        public int BeginLevel;
        public int RewardCoin;
        public bool RewardHint;
        public int VideoWaitTime;
    }

    /// <summary>
    /// 游戏内电视按钮：另有答错次数门槛
    /// </summary>
    public class GamePlayVideoConfig : RewardVideoConfig
    {
        public int WrongTimes;
    }
}
