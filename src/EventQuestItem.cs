/// <summary>
/// 活动任务项
/// </summary>
public class EventQuestItem
{
    public enum DifficultyDegree
    {
        Normal,
        Special
    }
}
