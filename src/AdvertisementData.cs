/// <summary>
/// 广告归因数据：AppsFlyer 回调原文、渠道名和渠道组
/// </summary>
public class AdvertisementData : IData
{
    /// <summary>
    /// Cached copies of three CPlayerPrefs entries; each setter writes the cache and the store
    /// together, so the two match after any set.
    /// </summary>
    private string m_AppsflyerAllData;
    private string m_ChannelConversion;
    private string m_ChannelGroupId;

    public void Initilize()
    {
        // Must run before the getters are read; until then each field is null.
        m_AppsflyerAllData = CPlayerPrefs.GetString("AppsflyerAllData");
        m_ChannelConversion = CPlayerPrefs.GetString("ChannelConversion");
        m_ChannelGroupId = CPlayerPrefs.GetString("ChannelGroupId");
    }

    /// <summary>
    /// 已保存过归因数据（老玩家）
    /// </summary>
    public bool IsHasConversionData
    {
        // Reads the stored key, not the cached field, so it is true once AppsflyerAllData has been
        // set in this or an earlier session.
        get { return CPlayerPrefs.HasKey("AppsflyerAllData"); }
    }

    public string AppsflyerAllData
    {
        get { return m_AppsflyerAllData; }
        set
        {
            m_AppsflyerAllData = value;
            // The value is written to storage on every set, even when it is unchanged.
            CPlayerPrefs.SetString("AppsflyerAllData", value);
        }
    }

    /// <summary>
    /// 推广活动名（campaign）
    /// </summary>
    public string ChannelConversion
    {
        get { return m_ChannelConversion; }
        set
        {
            m_ChannelConversion = value;
            CPlayerPrefs.SetString("ChannelConversion", value);
        }
    }

    /// <summary>
    /// 渠道组（af_status：Organic / Non-organic）
    /// </summary>
    public string ChannelGroupId
    {
        get { return m_ChannelGroupId; }
        set
        {
            m_ChannelGroupId = value;
            CPlayerPrefs.SetString("ChannelGroupId", value);
        }
    }
}
