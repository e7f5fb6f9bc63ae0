/*
 * Hides the Facebook button in settings once the player is logged in, checking at the end of the
 * first frame after Start and again on each successful-login event.
 */
using UnityEngine;
using Facebook.Unity;

public class SettingButtons : MonoBehaviour
{
    public GameObject fbButton;

    void Start(){
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogineSuccessful);
        StartCoroutine(CheckFBbuttonState());
    }

    void OnDestroy() {
		EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogineSuccessful);
    }

    System.Collections.IEnumerator CheckFBbuttonState(){

        yield return new WaitForEndOfFrame();

        if (FB.IsLoggedIn || AppFacade.Instance.GetDataManager().PlayerData.FbLogined){
            OnFBLogined();
        }  
    }

    void OnFBLogined(){
        fbButton.SetActive(false);
    }

    void OnFBLogineSuccessful(){
        // On the event the button follows only FB.IsLoggedIn, unlike the start check, which also
        // accepts the saved FbLogined flag.
        fbButton.SetActive(!FB.IsLoggedIn);
    }
}
