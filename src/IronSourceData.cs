/// <summary>
/// 服务器主配置（initConfig 的 data，或本地 config/serverconfig 的 data）。开关类字段是 "true"/"false"
/// 字符串，数量类字段是数字字符串或逗号、竖线分隔的列表
/// </summary>
public class IronSourceData
{
    public FileInitData FileInit;
    public DailyRewardData dailyRewardData;
    public LuckyWheelData luckyWheelData;
    public ExtraWordData extraWordData;
    public FacebookScoreData facebookScoreData;

    /// <summary>
    /// 排行奖励，8 档 "类型:数量"，以 | 分隔：第1、2、3名，4-10，11-100，101-500，501-1000，其余
    /// </summary>
    public string RankRewardCoins;

    /// <summary>
    /// 评价后是否送金币
    /// </summary>
    public string IsRateGiveCoins;

    /// <summary>
    /// 旧版：桌面图是否裁成圆形
    /// </summary>
    public string DeskImageCircle;

    /// <summary>
    /// 旧版：推荐按钮是否显示及其地址
    /// </summary>
    public string ShowRecommendation;
    public string RecommendationURL;

    /// <summary>
    /// 上报开关、词库版本等
    /// </summary>
    public class FileInitData
    {
        /// <summary>
        /// "build,version"
        /// </summary>
        public string updateversion;

        /// <summary>
        /// 各语言词库 "build:version;build:version"
        /// </summary>
        public string ENWordLibConfig;
        public string DEWordLibConfig;
        public string FRWordLibConfig;

        public string HinkClick;
        public string PassLevel;
        public string PlayerPay;
        public string UserLogin;

        /// <summary>
        /// 好友每份礼物的金币数
        /// </summary>
        public string FaceBookSendCoin;
    }

    /// <summary>
    /// 旧版每日礼物
    /// </summary>
    public class DailyRewardData
    {
        public string Coin1_value;
        public string Coin2_value;
        public string Coin3_value;

        /// <summary>
        /// 出半价提示的百分比
        /// </summary>
        public string Rate_HintHalf;
    }

    /// <summary>
    /// 额外单词（bonus word）的目标与奖励：第一、二、三次，之后每次
    /// </summary>
    public class ExtraWordData
    {
        public int FirstTargetCount;
        public int SecondTargetCount;
        public int ThirdTargetCount;
        public int NormalTargetCount;
        public int FirstReward;
        public int SecondReward;
        public int ThirdReward;
        public int NormalReward;
    }

    /// <summary>
    /// 邀请好友奖励，5 档，逗号分隔
    /// </summary>
    public class FacebookScoreData
    {
        public string InviteFriendCount;
        public string InviteFriendReward;
    }
}
