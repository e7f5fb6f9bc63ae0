/// <summary>
/// One inbox entry, kept as a JSON list under "androidGift/{FBUserID}". type "1" is a normal gift
/// and "2" an invite gift, both sent by a friend; "RewardCoinsInRank" is a weekly rank reward whose
/// coins are in RankRewardGifts.
/// </summary>
public class Gift
{
    public string type;
    public string fromfbid;
    public string fromfbName;
    public string fromfbPhotoUrl;
    public string count;
    public string RankRewardGifts;
}
