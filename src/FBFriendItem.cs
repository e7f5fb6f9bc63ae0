/// <summary>
/// One Facebook friend (or the player) as stored under "androidUserInfo/{id}": every field is text,
/// as FireBaseController.UploadMyData writes it. world, subWorld and level are the friend's unlocked
/// place on the map.
/// </summary>
public class FBFriendItem
{
    public string id;
    public string name;
    public string photoUrl;
    public string score;
    public string world;
    public string subWorld;
    public string level;

    /// <summary>
    /// The total score as a number; text that is no number counts as 0.
    /// </summary>
    public int GetScore()
    {
        int value;
        int.TryParse(score, out value);
        return value;
    }
}
