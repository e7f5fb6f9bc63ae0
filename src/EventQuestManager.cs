using UnityEngine;

/// <summary>
/// 活动任务管理
/// <para>Counts the player's progress on each kind of event quest, kept in prefs
/// ("EventQuest_{type}").</para>
/// </summary>
public class EventQuestManager : MonoBehaviour
{
    public void AddItemNum(Const.EventQuestType type, int num)
    {
        string key = "EventQuest_" + type;
        CPlayerPrefs.SetInt(key, CPlayerPrefs.GetInt(key) + num);
    }

    /// <summary>
    /// Called after a data sync or a console unlock; the counts are read from the prefs each time,
    /// so there is nothing to reload.
    /// </summary>
    public void RefreshItem()
    {
    }
}
