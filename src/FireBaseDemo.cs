/*
 * Logs the Firebase Realtime Database events it receives as an IFireBaseListener, with the raw
 * JSON only for value changes. It also holds test calls: a click sends a normal gift with fixed
 * arguments, and Start reads the UserInfo node of a fixed user id.
 */
using UnityEngine;

public class FireBaseDemo : MonoBehaviour, IFireBaseListener
{
    public void OnValueChanged(object sender, Firebase.Database.ValueChangedEventArgs e)
    {
        BetaLog.Log.Info("OnValueChanged" + e.Snapshot.GetRawJsonValue());
    }
    public void OnChildAdded(object sender, Firebase.Database.ChildChangedEventArgs e)
    {
        BetaLog.Log.Info("OnChildAdded");
    }
    public void OnChildChanged(object sender, Firebase.Database.ChildChangedEventArgs e)
    {
        BetaLog.Log.Info("OnChildChanged");
    }
    public void OnChildRemoved(object sender, Firebase.Database.ChildChangedEventArgs e)
    {
        BetaLog.Log.Info("OnChildRemoved");
    }
    public void OnChildMoved(object sender, Firebase.Database.ChildChangedEventArgs e)
    {
        BetaLog.Log.Info("OnChildMoved");
    }

    public void OnClick()
    {
        AppFacade.Instance.GetFireBaseManager().SendNormalGift("121", "1");
    }

    // Use this for initialization
    void Start()
    {
        callback("11111");
    }

    /// <summary>
    /// The lambda closes over result, so the tag passed in from Start is logged beside the JSON
    /// when GetJsonFormFirebaseData invokes it.
    /// </summary>
    private void callback(string result)
    {
        FireBaseGragh.GetJsonFormFirebaseData("UserInfo/100000000000001",(string obj)=> { 
            BetaLog.Log.Info(result+"-result:" + obj);
        });
    }
}
