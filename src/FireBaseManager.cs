/// <summary>
/// The live program's name for FireBaseController: AppSDK.InitFB adds it to AppFacade, and
/// FireBaseController.Instance finds it.
/// </summary>
public class FireBaseManager : FireBaseController
{
    /// <summary>
    /// Console command: has the gift server send this player a normal gift from the friend fbId.
    /// </summary>
    public void SendNormalGift_OtherToMe(string fbId)
    {
        SendInvitedGift(fbId, "1");
    }
}
