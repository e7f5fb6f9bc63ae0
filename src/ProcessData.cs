/// <summary>
/// 本次运行的流程状态，不保存
/// </summary>
public class ProcessData : IData
{
    public void Initilize()
    {
        dailyGetStar = -1;
    }

    /// <summary>
    /// 启动后第一次进入 Login 场景（要做启动同步）
    /// </summary>
    public bool FirstLoadLoginScene { get; set; }

    /// <summary>
    /// 主配置、商业化配置、活动配置是否从服务器取到
    /// </summary>
    public bool GetMainConfig { get; set; }
    public bool GetBusinessConfig { get; set; }
    public bool GetActivityConfig { get; set; }

    /// <summary>
    /// 玩家点了商店里的商品（区分购买和恢复购买）
    /// </summary>
    public bool PlayerClickShopItem { get; set; }

    /// <summary>
    /// Facebook 登录后的弹板队列等回到 Login 再结束
    /// </summary>
    public bool DoFbLoginDialogShowQueueFinish { get; set; }

    /// <summary>
    /// 回到地图时打开每日挑战面板
    /// </summary>
    public bool IntoMapShowDailyPanel { get; set; }

    /// <summary>
    /// 刚赢下每日挑战得到的星数，-1 表示没有
    /// </summary>
    public int dailyGetStar { get; set; }

    /// <summary>
    /// 第13关引导已出现
    /// </summary>
    public bool Show13UserGuid { get; set; }

    /// <summary>
    /// 进入关卡的方式，控制台显示
    /// </summary>
    public int LevelTemp { get; set; }

    /// <summary>
    /// 资源包加载进度，控制台显示
    /// </summary>
    public float ABLoadProgress { get; set; }
}
