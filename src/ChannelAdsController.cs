/// <summary>
/// 渠道广告管理 (the older name of AdManager)
/// <para>The ad manager AppSDK adds, under the name the older screens use. Its wait time and
/// channel key come from the live ads config and player tag.</para>
/// </summary>
public class ChannelAdsController : AdManager
{
    public class RewardVideoData
    {
        public string GameRewardVideoWaitTime;
    }

    public class ChannelAdsData
    {
        public RewardVideoData rewardVideoData = new RewardVideoData();
    }

    public static ChannelAdsController instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The game video's cooldown from the ads config.
    /// </summary>
    public ChannelAdsData channelAdsData
    {
        get
        {
            ChannelAdsData data = new ChannelAdsData();
            data.rewardVideoData.GameRewardVideoWaitTime = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.GamePlayRewardVideoConfig.VideoWaitTime.ToString();
            return data;
        }
    }

    /// <summary>
    /// The ad channel reported as "adclass": the player's tag.
    /// </summary>
    public string GetChannelKey()
    {
        return AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
    }

    public void ShowRewardBasedVideo()
    {
        ShowRewardVideo();
    }

    /// <summary>
    /// The game video's checks, which read the shown count themselves.
    /// </summary>
    public bool GameVideoIsAvailable(int videoShowTimes, string placement)
    {
        return GameVideoIsAvailable();
    }
}
