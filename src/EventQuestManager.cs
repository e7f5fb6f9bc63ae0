using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动任务管理
/// <para>Counts the player's progress on each kind of event quest, kept in prefs
/// ("EventQuest_{type}").</para>
/// </summary>
public class EventQuestManager : MonoBehaviour
{
    private Dictionary<Const.EventQuestType, int> itemNums = new Dictionary<Const.EventQuestType, int>();

    public void AddItemNum(Const.EventQuestType type, int num)
    {
        int count = GetItemNum(type) + num;
        itemNums[type] = count;
        CPlayerPrefs.SetInt("EventQuest_" + type, count);
    }

    /// <summary>
    /// Reads the counts again, after the prefs changed under the manager (a data sync, a console
    /// unlock).
    /// </summary>
    public void RefreshItem()
    {
        itemNums.Clear();
    }

    private int GetItemNum(Const.EventQuestType type)
    {
        int count;
        if (!itemNums.TryGetValue(type, out count))
        {
            count = CPlayerPrefs.GetInt("EventQuest_" + type, 0);
            itemNums[type] = count;
        }
        return count;
    }
}
