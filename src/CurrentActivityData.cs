/// <summary>
/// 当前活动的进度，每种活动目标一个计数，保存在 "activity_progress_{目标}"
/// </summary>
public class CurrentActivityData : IData
{
    public void Initilize()
    {
    }

    /// <summary>
    /// 增加活动进度，不是正数时不变
    /// </summary>
    public void PlayerIncreaseActivityProgress(ActivityEnum type, int value)
    {
        if (value > 0)
        {
            // The key ends in the enum member's name, and the read, add, write steps keep a
            // running total for each target, starting from 0.
            string key = "activity_progress_" + type;
            CPlayerPrefs.SetInt(key, CPlayerPrefs.GetInt(key) + value);
        }
    }
}
