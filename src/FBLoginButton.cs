/*
 * Hides the Facebook login button once the player is logged in, and otherwise shows it with a
 * reward badge while the login gift is unclaimed. The state is rechecked at Start, on each
 * successful-login event and whenever the app regains focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBLoginButton : MonoBehaviour {
    public GameObject reward;

    private void Start()
    {
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogined);

        UpdateButton();
    }

    private void Update()
    {

    }

    void OnDestroy () {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogined);
    }

    void OnFBLogined(){
        UpdateButton();
    }
    void UpdateButton()
    {
        // Either the SDK session or the saved FbLogined flag counts as logged in.
        if (Facebook.Unity.FB.IsLoggedIn || AppFacade.Instance.GetDataManager().PlayerData.FbLogined)
        {
            gameObject.SetActive(false);
            enabled = false;
            return;
        }

        enabled = true;
        gameObject.SetActive(true);

        if (!CPlayerPrefs.GetBool("GetFacebookLoginGift", false))
        {
            reward.SetActive(true);
        }
        else {
            reward.SetActive(false);
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            UpdateButton();
        }
    }

    public void OnButtonClick(){
        AppFacade.Instance.GetFaceBookManager().OnLoginClick();
        Sound.instance.PlayButton(Sound.Button.Default);
    }
}
