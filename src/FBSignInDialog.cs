/*
 * A Facebook sign-in prompt that counts how often it is opened in the Firebase data and, on Login,
 * starts the login and closes itself.
 */
using Facebook.Unity;
using UIInteractions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FBSignInDialog : Dialog
{
    public Text value;
    protected override void Start()
    {
        base.Start();
        AppFacade.Instance.GetDataManager().FireBaseData.FacebookPanelShowTimes += 1;
    }
    public void Login()
    {
        AppFacade.Instance.GetFaceBookManager().OnLoginClick();
        this.Close();
    }
}
