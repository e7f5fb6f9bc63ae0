/// <summary>
/// One inbox entry. Friends' gifts come as a JSON list under "androidGift/{FBUserID}": type "1" is a
/// normal gift and "2" an invite gift. "RewardCoinsInRank" is a weekly rank reward, kept on the
/// device, whose coins are in RankRewardGifts.
/// </summary>
public class Gift
{
    public string type;
    public string fromfbid;
    public string fromfbName;
    public string fromfbPhotoUrl;
    public string RankRewardGifts;
}
