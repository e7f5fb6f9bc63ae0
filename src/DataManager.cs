/*
 * Keeps the game's shared data objects behind lazily created properties: each getter builds and
 * initializes its object on first read and returns the same instance afterwards. The Init
 * coroutine creates a fixed set of these objects in order and yields a CUtils.SetLoadText step
 * between creations, which spreads the startup work over frames. GetGameLevel chooses between the
 * fixed word levels and the downloaded dynamic ones, using the business config, the currency
 * balance and the level progress. GetMaxPriceIapItem finds the priciest purchased product. Player
 * prefs are saved on destroy and on every focus change.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Pairs a response code with the user-level config data.
/// </summary>
public class UserLevelConfigResponse
{
    public int code;
    public UserLevelConfigData data;
}

public class DataManager : MonoSingleton<DataManager>
{
    public WordData WordData
    {
        get
        {
            // Created and initialized on first read; later reads return the same object.
            if (m_WordData == null)
            {
                m_WordData = new WordData();
                m_WordData.Initilize();
            }
            return m_WordData;
        }
    }

    public CurrentActivityData CurrentActivityData
    {
        get {
            if (m_CurrentActivityData == null)
            {
                m_CurrentActivityData = new CurrentActivityData();
                m_CurrentActivityData.Initilize();
            }
            return m_CurrentActivityData;
        }
    }

    public GatherData GatherData
    {
        get {
            if (m_GatherData == null) {
                m_GatherData = new GatherData();
                // GatherData and RankData are set up with Init rather than Initilize.
                m_GatherData.Init();
            }
            return m_GatherData;
        }
    }

    public RankData RankData
    {
        get {
            if (m_RankData == null) {
                m_RankData = new RankData();
                m_RankData.Init();
            }
            return m_RankData;
        }
    }

    /// <summary>
    /// Has no lazy creation and stays null until something assigns it.
    /// </summary>
    public IronSourceData SourceData
    {
        set;
        get;
    }

    public ReportWordData ReportWordData 
    {
        get {
            // Unlike most properties here, it is not initialized after creation, and its setter
            // allows replacing it.
            if (_reportWordData == null)
            {
                _reportWordData = new ReportWordData();
            }
            return _reportWordData;
        }
        set { _reportWordData = value; }
    }

    /// <summary>
    /// Assigned elsewhere; BusinessConfigManager reads NetData.data.initUrl from it.
    /// </summary>
    public NetSuperData NetData { get; set; }

    public OnlineBackgroundList ListBackgroundData { get; set; }
    public LocalBackgroundEffectList ListBackgroundEffectData { get; set; }

    #region 共享数据

    public PurchaseData ShopData
    {
        get {
            if (m_PurchaseData == null)
            {
                m_PurchaseData = new PurchaseData();
                m_PurchaseData.Initilize();
            }
            return m_PurchaseData;
        }
    }

    public PlayerData PlayerData
    {
        get {
            if (m_PlayerData == null)
            {
                m_PlayerData = new PlayerData();
                m_PlayerData.Initilize();
            }
            return m_PlayerData;
        }
    }

    public BusinessData BusinessData
    {
        get {
            if (m_BusinessData == null)
            {
                m_BusinessData = new BusinessData();
                m_BusinessData.Initilize();
            }
            return m_BusinessData;
        }
    }

    public LevelData LevelData {
        get {
            if (m_LevelData == null)
            {
                m_LevelData = new LevelData();
                m_LevelData.Initilize();
            }
            return m_LevelData;
        }
    }

    public SkillData SkillData {
        get {
            if (m_SkillData == null)
            {
                m_SkillData = new SkillData();
                m_SkillData.Initilize();
            }
            return m_SkillData;
        }
    }

    public AdvertisementData AdData {
        get {
            if (m_AdData == null)
            {
                m_AdData = new AdvertisementData();
                m_AdData.Initilize();
            }
            return m_AdData;
        }
    }

    public CurrencyData CurrencyData {
        get {
            if (m_CurrencyData == null)
            {
                m_CurrencyData = new CurrencyData();
                m_CurrencyData.Initilize();
            }
            return m_CurrencyData;
        }
    }

    public ProcessData ProcessData
    {
        get
        {
            if (m_processdata == null)
            {
                m_processdata = new ProcessData();
                m_processdata.Initilize();
            }
            return m_processdata;
        }
    }

    public FireBaseData FireBaseData
    {
        get
        {
            if (m_firebasedata == null)
            {
                m_firebasedata = new FireBaseData();
                m_firebasedata.Initilize();
            }
            return m_firebasedata;
        }
    }

    public PiggyBankData PiggyBankData
    {
        get
        {
            if (m_PiggyBankData == null)
            {
                m_PiggyBankData = new PiggyBankData();
                m_PiggyBankData.Initilize();
            }
            return m_PiggyBankData;
        }
    }

    #endregion

    #region 方法

    #region 关卡初始化配置

    /// <summary>
    /// 获取游戏关卡，已经处理动态关卡和固定关卡逻辑
    /// </summary>
    /// <param name="worldIndex"></param>
    /// <param name="subWorldIndex"></param>
    /// <param name="levelIndex"></param>
    /// <returns></returns>
    public GameLevel GetGameLevel(int worldIndex, int subWorldIndex, int levelIndex) 
    {
        // Cleared on every call and set to true only when a dynamic level is returned.
        AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = false;
        //安全处理，如果本地配置是新配置而不是动态关卡，还是走老配置
        if (BusinessData.ConfigData == null
            || BusinessData.ConfigData.GetCurrentUserConfig() == null
            || BusinessData.ConfigData.LevelDifficultyConfig == null)
        {
            // A missing config falls back to the fixed levels and marks the player Easy.
            BetaLog.Log.Info("用户分层数据空，加载默认关卡");
            LevelData.CurrentLevelType = LevelData.LevelType.Easy;
            return WordData.WordInfo.GetGameLevel(worldIndex, subWorldIndex, levelIndex);
        }
        //下载的动态关卡可能为null，也可能为空
        if (WordData.AttatchWordInfo == null)
        {
            // A null dynamic set also forces Easy; a set that lacks the requested level is caught
            // by the null checks on the returned level below.
            BetaLog.Log.Info("动态关卡数据空，加载默认关卡");
            LevelData.CurrentLevelType = LevelData.LevelType.Easy;
            return WordData.WordInfo.GetGameLevel(worldIndex, subWorldIndex, levelIndex);
        }
        switch (LevelData.CurrentLevelType)
        {
            // Entry needs both checks to pass. With LevelDifficultyAdjustCoins 500 and
            // LevelDifficultyAdjustIndex 10, a balance of 600, CurrentAbsUnlockLevel 25 and
            // DynamicLevel 12 (a gap of 13) qualifies; a balance of 400 does not.
            case LevelData.LevelType.Default:
                //第一次进入动态关卡
                if (CurrencyData.CurrentBalance >= BusinessData.ConfigData.LevelDifficultyConfig.LevelDifficultyAdjustCoins
                    && LevelData.CurrentAbsUnlockLevel - LevelData.DynamicLevel >= BusinessData.ConfigData.LevelDifficultyConfig.LevelDifficultyAdjustIndex)
                {
                    // Even when both checks pass, a missing dynamic level for these indices falls
                    // through to Easy.
                    GameLevel curGameLevel = WordData.AttatchWordInfo.GetGameLevel(worldIndex, subWorldIndex, levelIndex);
                    if (curGameLevel != null)
                    {
                        BetaLog.Log.Info("第一次进入动态关卡");
                        // DynamicLevel records where the player entered dynamic levels, and the
                        // gap check above is measured from it.
                        LevelData.DynamicLevel = LevelData.CurrentAbsUnlockLevel;
                        LevelData.CurrentLevelType = LevelData.LevelType.Hard;
                        AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = true;
                        return curGameLevel;
                    }
                }
                // Leaving Default reaches the code below, which sets Easy, so a player who misses
                // the thresholds once is served fixed levels by the Easy case from then on.
                break;
            case LevelData.LevelType.Easy:
                //一直是简单关
                return WordData.WordInfo.GetGameLevel(worldIndex, subWorldIndex, levelIndex);
            case LevelData.LevelType.Hard:
                // A Hard player stays Hard as long as a dynamic level exists for the requested
                // indices, and DynamicLevel advances to the current unlock level each time.
                GameLevel hardGameLevel = WordData.AttatchWordInfo.GetGameLevel(worldIndex, subWorldIndex, levelIndex);
                if (hardGameLevel != null)
                {
                    BetaLog.Log.Info("再次进入动态关卡");
                    LevelData.DynamicLevel = LevelData.CurrentAbsUnlockLevel;
                    LevelData.CurrentLevelType = LevelData.LevelType.Hard;
                    AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = true;
                    return hardGameLevel;
                }
                break;
            default:
                break;
        }
        // Reached from Default or Hard when no dynamic level was returned.
        LevelData.CurrentLevelType = LevelData.LevelType.Easy;
        return WordData.WordInfo.GetGameLevel(worldIndex, subWorldIndex, levelIndex);
    }

    /// <summary>
    /// 获取购买过的商品中价格最高的
    /// </summary>
    public IapItem GetMaxPriceIapItem() 
    {
        // Returns null when the config is missing, when AllIapItems is null, or when no purchased
        // key appears in it.
        if (BusinessData.ConfigData == null
            || BusinessData.ConfigData.GetCurrentUserConfig() == null)
        {
            return null;
        }
        var configValue = BusinessData.ConfigData.AllIapItems;
        if (configValue == null)
        {
            return null;
        }
        IapItem maxMetadataIapItem = null;
        // Only the first item of each matching list takes part in the comparison.
        foreach (string key in ShopData.PurchasedItems.Keys)
        {
            if (configValue.ContainsKey(key))
            {
                var iapItemList = configValue[key];
                if (iapItemList.Count > 0)
                {
                    if (maxMetadataIapItem == null)
                    {
                        maxMetadataIapItem = iapItemList[0];
                    }
                    else 
                    {
                        // A candidate replaces the current maximum only when it is strictly
                        // pricier and both products are non-null, so on a tie the earlier key is
                        // kept.
                        if (iapItemList[0].product != null
                        && maxMetadataIapItem.product != null
                        && iapItemList[0].product.metadata.localizedPrice > maxMetadataIapItem.product.metadata.localizedPrice)
                        {
                            maxMetadataIapItem = iapItemList[0];
                        }
                    }
                }
            }
        }
        return maxMetadataIapItem;
    }
    #endregion

    #endregion

    public IapEncryptData IapEncryptData
    {
        get {
            if (m_IapEncryptData == null)
            {
                // Never null when read: an empty instance stands in until BusinessConfigManager
                // assigns loaded data.
                m_IapEncryptData = new IapEncryptData();
            }
            return m_IapEncryptData;
        }
        set { m_IapEncryptData = value; }
    }

    public NetSuperData IapNetData { get; set; }

    /// <summary>
    /// Creates the data objects in this order and skips any that a getter has already built;
    /// objects not created here are still built lazily on first read.
    /// </summary>
    public IEnumerator Init()
    {
        // Mirrors the lazy getters but bypasses them so that each creation can be followed by a
        // yield.
        if (m_PurchaseData == null) {
            m_PurchaseData = new PurchaseData();
            m_PurchaseData.Initilize();
        }
        yield return CUtils.SetLoadText(8);
        if (m_PlayerData == null) {
            m_PlayerData = new PlayerData();
            m_PlayerData.Initilize();
        }
        yield return CUtils.SetLoadText(13);
        if (m_SkillData == null) {
            m_SkillData = new SkillData();
            m_SkillData.Initilize();
        }
        yield return CUtils.SetLoadText(20);
        if (m_LevelData == null) {
            m_LevelData = new LevelData();
            m_LevelData.Initilize();
        }
        yield return CUtils.SetLoadText(25);
        if (m_AdData == null) {
            m_AdData = new AdvertisementData();
            m_AdData.Initilize();
        }
        yield return CUtils.SetLoadText(30);
        if (m_CurrencyData == null) {
            m_CurrencyData = new CurrencyData();
            m_CurrencyData.Initilize();
        }
        yield return CUtils.SetLoadText(35);
        if (m_PiggyBankData == null)
        {
            m_PiggyBankData = new PiggyBankData();
            m_PiggyBankData.Initilize();
        }
        yield return CUtils.SetLoadText(38);

        // GatherData and RankData are created last, with no SetLoadText step after them.
        if (m_GatherData == null) {
            m_GatherData = new GatherData();
            m_GatherData.Init();
        }
        if (m_RankData == null) {
            m_RankData = new RankData();
            m_RankData.Init();
        }
    }
    void OnDestroy()
    {
        // Prefs are flushed here and on every focus change, whether focus is gained or lost, so
        // stored values are written before the app is left.
        CPlayerPrefs.Save();
    }
    void OnApplicationFocus(bool focus)
    {
        CPlayerPrefs.Save();
    }

    /// <summary>
    /// Backing fields stay null until a getter, Init or a setter fills them.
    /// </summary>
    private WordData m_WordData;
    private CurrentActivityData m_CurrentActivityData;
    private GatherData m_GatherData;
    private RankData m_RankData;
    private ReportWordData _reportWordData;
    private PurchaseData m_PurchaseData;
    private PlayerData m_PlayerData;
    private BusinessData m_BusinessData;
    private LevelData m_LevelData;
    private SkillData m_SkillData;
    private AdvertisementData m_AdData;
    private CurrencyData m_CurrencyData;
    private ProcessData m_processdata;
    private FireBaseData m_firebasedata;
    private PiggyBankData m_PiggyBankData;
    private IapEncryptData m_IapEncryptData;
}
