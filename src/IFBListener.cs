/// <summary>
/// Told by FacebookController.TriggerOnFriendSuccess each time friends have been added to the list.
/// </summary>
public interface IFBListener
{
    void OnFBFriendGetSuccess();
}
