/// <summary>
/// One gear (target) of an activity and its two rewards; a reward id of -1 marks an empty slot.
/// </summary>
public class ActivityItemGearData
{
    public int gearReward1;
    public int gearReward1Num;
    public int gearReward2;
    public int gearReward2Num;
}
