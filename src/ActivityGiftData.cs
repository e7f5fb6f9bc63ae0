using UnityEngine;

/// <summary>
/// One entry of an activity reward: two slots, each a reward type (-1 for an empty slot), its count
/// and the prefab that shows it.
/// </summary>
public class ActivityGiftData
{
    public int[] types;
    public int[] nums;
    public GameObject[] GameObjects;
}
