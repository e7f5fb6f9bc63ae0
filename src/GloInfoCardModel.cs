/// <summary>
/// One player row of the weekly ranking as the rank server sends it. score is the week's score as
/// text; fbName is empty for a player not signed in to Facebook, who shows tempName instead.
/// </summary>
public class GloInfoCardModel
{
    public string deviceId;
    public string fbId;
    public string fbName;
    public string headUrl;
    public string tempName;
    public string score;
}
