/*
 * Shows the shop rewarded video for ShopVideo and the lack-coin video for any other type. It then
 * makes the given button non-interactable and closes the current dialog.
 */
using UnityEngine;
using AdsSDK;

public class RewardedButton : MonoBehaviour
{
    public GameObject rewardButton;
    public RewardVideoType buttonType;

    public void OnClick()
    {
        if (buttonType == RewardVideoType.ShopVideo)
            AppFacade.Instance.GetAdManager().ShowShopRewardVideo();
        else
            AppFacade.Instance.GetAdManager().ShowLackCoinRewardVideo();
        rewardButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        DialogController.instance.CloseCurrentDialog();
    }

    public enum RewardVideoType
    {
        ShopVideo,
        PromoteVideo
    }
}
