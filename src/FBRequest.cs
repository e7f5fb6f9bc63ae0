using System.Collections.Generic;
using Facebook.Unity;
using Newtonsoft.Json;

/// <summary>
/// Requests friends sent to the signed-in player.
/// </summary>
public static class FBRequest
{
    /// <summary>
    /// Loads the gifts friends sent the player (the list under "androidGift/{id}", which the gift
    /// server appends to) into the inbox list. The id comes from the login itself, as the player's
    /// profile may not have arrived yet.
    /// </summary>
    public static void GetMyAppRequest()
    {
        string path = string.Format("{0}/{1}", "androidGift", AccessToken.CurrentAccessToken.UserId);
        FireBaseGragh.GetJsonFormFirebaseData(path, json =>
        {
            List<Gift> gifts = json == null ? new List<Gift>() : JsonConvert.DeserializeObject<List<Gift>>(json);
            gifts.RemoveAll(x => x == null);
            AppFacade.Instance.GetDataManager().FireBaseData.Gifts = gifts;
        });
    }
}
