using UnityEngine;

/// <summary>
/// Makes the icon object of a reward from its prefab, Resources/Rewards/Reward_{id}, showing the
/// count.
/// </summary>
public class RewardUtils
{
    private static RewardUtils _instance;
    public static RewardUtils Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RewardUtils();
            }
            return _instance;
        }
    }

    public GameObject GetRewardObj(int id, int num)
    {
        GameObject obj = Object.Instantiate(Resources.Load<GameObject>("Rewards/Reward_" + id));
        obj.GetComponent<GiftItem>().SetText(num.ToString());
        return obj;
    }
}
