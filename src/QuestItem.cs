/// <summary>
/// 任务数据
/// <para>A quest the player can claim: its id and how hard it is.</para>
/// </summary>
public class QuestItem
{
    public string itemID;
    public EventQuestItem.DifficultyDegree DifficultDegree;
}
