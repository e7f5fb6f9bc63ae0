/// <summary>
/// 渠道广告管理 (the FSM start's name of the ad manager; ChannelAdsManager.instance is
/// ChannelAdsController.instance)
/// </summary>
public class ChannelAdsManager : ChannelAdsController
{
}
