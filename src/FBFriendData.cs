/// <summary>
/// Friend data holder that FacebookController keeps a field of. Nothing in the game reads it.
/// </summary>
public class FBFriendData
{
}
