/// <summary>
/// A friend's picture on a world card of the worlds panel.
/// </summary>
public class ButtonFbFriend : Photo
{
    public void Initialized(FBFriendItem friend, int width, int height)
    {
        url = friend.photoUrl;
        SetSize(width, height);
        Load();
    }
}
