/*
 * On regaining focus, asks GameController to handle a notification launch with the dialog shown at
 * once and to reschedule the answer hints. On IronSource's screen-open event it shows the
 * back_to_game interstitial unless the player bought or removed ads. The handler is subscribed in
 * Start and removed in OnDestroy.
 */
using UnityEngine;

public class MessageController : MonoBehaviour {
    void Start()
    {
        
        IronSourceEvents.onScreenOpenEvent += OnScreenOpen;
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            if (GameController.Instance != null)
            {
                GameController.Instance.GetFrom(true);
                GameController.Instance.SendAnswerNotification();
            }
        }

    }

    void OnScreenOpen()
    {
        if (MonoSingleton<DataManager>.Instance.PlayerData.IsBuy) //广告移除
            return;
        if (MonoSingleton<DataManager>.Instance.PlayerData.IsRemoveAd) //广告移除
            return;
        IronSourceAgent.ShowInterstitial("back_to_game");
    }


    void OnDestroy()
    {
        IronSourceEvents.onScreenOpenEvent -= OnScreenOpen;
    }

}
