using UnityEngine;

/// <summary>
/// 激励视频种类
/// </summary>
public enum RewardVideoType
{
    /// <summary>
    /// Explicit values; keep them stable if stored or sent elsewhere.
    /// </summary>
    ShopVideo=0,          //在购物界面
    GameVideo=1,          //小游戏里像人们购买工具
    WinVideo=2,
    ExtraWordVideo=3      //额外的词汇
}
