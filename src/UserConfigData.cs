/*
 * Wraps the loaded config and picks the current tier's UserConfig again on every access, so a
 * change of PlayerTag takes effect without reloading. The IapStore, ADsConfig,
 * LevelDifficultyConfig and ConfigRateDialog properties return that tier's part, or null when no
 * tier is loaded. GetAllIapItems groups the item rows of every tier by product id.
 */
using System.Collections.Generic;

/// <summary>
/// 当前使用的商业化配置（BusinessData.ConfigData）。配置文件内容放在 UserLevelConfigData，
/// 其余成员取玩家当前分层那一份
/// </summary>
public class UserConfigData
{
    public UserLevelConfigData UserLevelConfigData { get; set; }

    /// <summary>
    /// 1.6.4新增：当前配置来自服务器
    /// </summary>
    public bool isOnlineConfig;

    /// <summary>
    /// 商品 id 到所有同 id 配置行，商店初始化时由 GetAllIapItems 填入
    /// </summary>
    public Dictionary<string, List<IapItem>> AllIapItems { get; set; }

    /// <summary>
    /// ConfigName 等于玩家标签的那一份，没有时用第一份；没有配置时为 null
    /// </summary>
    public UserLevelConfigData.UserConfig GetCurrentUserConfig()
    {
        if (UserLevelConfigData == null || UserLevelConfigData.UserConfigs == null || UserLevelConfigData.UserConfigs.Count == 0)
        {
            return null;
        }
        string playerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
        // Find returns the first tier whose name matches exactly, so a later tier with the same
        // name is never chosen.
        UserLevelConfigData.UserConfig config = UserLevelConfigData.UserConfigs.Find(x => x.ConfigName == playerTag);
        return config ?? UserLevelConfigData.UserConfigs[0];
    }

    public IapStore IapStore
    {
        get
        {
            // Each property repeats the whole lookup, including reading the player tag.
            UserLevelConfigData.UserConfig config = GetCurrentUserConfig();
            return config == null ? null : config.IapStore;
        }
    }

    public UserConfigADs ADsConfig
    {
        get
        {
            UserLevelConfigData.UserConfig config = GetCurrentUserConfig();
            return config == null ? null : config.ADsConfig;
        }
    }

    public UserLevelConfigData.LevelDifficulty LevelDifficultyConfig
    {
        get
        {
            UserLevelConfigData.UserConfig config = GetCurrentUserConfig();
            return config == null ? null : config.LevelDifficultyConfig;
        }
    }

    public UserLevelConfigData.RateDialog ConfigRateDialog
    {
        get
        {
            UserLevelConfigData.UserConfig config = GetCurrentUserConfig();
            return config == null ? null : config.ConfigRateDialog;
        }
    }

    /// <summary>
    /// 所有分层、所有商店组里的商品行，按商品 id 归在一起
    /// </summary>
    public Dictionary<string, List<IapItem>> GetAllIapItems()
    {
        Dictionary<string, List<IapItem>> items = new Dictionary<string, List<IapItem>>();
        if (UserLevelConfigData == null)
        {
            // With no config loaded, the caller gets an empty dictionary rather than null.
            return items;
        }
        foreach (UserLevelConfigData.UserConfig config in UserLevelConfigData.UserConfigs)
        {
            if (config.IapStore == null)
            {
                continue;
            }
            foreach (IapStore.IapItemList list in config.IapStore.IapItemLists)
            {
                foreach (IapItem item in list.AllItems())
                {
                    // Example: one product id in two tiers' stores gives one key holding both
                    // rows, in config order.
                    if (!items.ContainsKey(item.productId))
                    {
                        items.Add(item.productId, new List<IapItem>());
                    }
                    items[item.productId].Add(item);
                }
            }
        }
        return items;
    }
}
