/*
 * Shows one inbox row for a gift and pays it out when claimed. Rank gifts get a generic label and
 * are removed from a locally saved list. Other gifts show the sender, taken from the friend list
 * when the sender is a friend and from the gift's own fields otherwise, and are cleared through
 * the Firebase manager. The update callback only sets claimDone or getFailed, and Update acts on
 * them on a later frame. A successful claim closes the host panel, waits a frame, shows the coin
 * dialog and destroys the row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class InBoxItem : MonoBehaviour
{
    public Text NameText;
    private Gift gift;
    public Photo ImagePhoto;
    public Text DesText;
    public Button buton;
    Action hidePanel;
    bool isRank = false;
    /// <summary>
    /// Multiplier for the per-gift coin amount, set by SetInfo.
    /// </summary>
    int times = 1;
    public void SetInfo(Gift gift, Action<string> action, int times, Action hidePanel)
    {
        this.gift = gift;
        this.times = times;
        this.hidePanel = hidePanel;
        if (gift.type == "RewardCoinsInRank")
        {
            RankGift(gift, action, times, hidePanel);
            isRank = true;
        }
        else
        {

            // A friend-list match takes priority for the name and photo; gift type "2" adds a
            // "(GIFT)" prefix in either branch.
            var info = FaceBookManager.GetFriendList().Find(x => x.id == gift.fromfbid);
            if (info == null)
            {
                if (gift.type == "2")
                {
                    if (NameText)
                    {
                        NameText.text = "(GIFT)" + gift.fromfbName;
                    }
                }
                else
                {
                    if (NameText)
                    {
                        NameText.text = gift.fromfbName;
                    }
                }
                if (ImagePhoto)
                {
                    ImagePhoto.url = gift.fromfbPhotoUrl;
                }
                if (ImagePhoto)
                {
                    ImagePhoto.Load();
                }


            }
            else
            {
                if (gift.type == "2")
                {
                    if (NameText)
                        NameText.text = "(GIFT)" + info.name;
                }
                else
                {
                    if (NameText)
                        NameText.text = info.name;
                }
                ImagePhoto.url = info.photoUrl;
                ImagePhoto.Load();
            }
            if (DesText)
            {
                // The amount is the configured per-gift coins times times; for example, 100 and 3
                // give "Sent you 300".
                DesText.text = string.Format("Sent you {0}", int.Parse(AppFacade.Instance.GetDataManager().SourceData.FileInit.FaceBookSendCoin) * times);

            }

        }

    }

    void RankGift(Gift gift, Action<string> action, int times, Action hidePanel)
    {
        NameText.text = "Rank Gift";
        DesText.text = string.Format("Sent you {0}", gift.RankRewardGifts);
        ImagePhoto.url = AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl;
        ImagePhoto.Load();

    }

    void OnDestroy()
    {
    }

    public void ClickClaim()
    {
        // Disabled at once so a second tap can't start another claim; for non-rank gifts, Update
        // turns it back on after the server reply.
        buton.interactable = false;
        // A rank reward is kept on this device: it leaves the saved queue and pays its own amount.
        if (isRank)
        {
            AppFacade.Instance.GetDataManager().FireBaseData.giftList.Remove(gift);
            AppFacade.Instance.GetDataManager().FireBaseData.SaveGiftList();
            StartCoroutine(GetCoinDialogRank());
            return;
        }
        // All of this sender's gifts are removed locally before UpdateGifts is sent, so one claim
        // clears all of them.
        List<Gift> senderGifts = AppFacade.Instance.GetDataManager().FireBaseData.Gifts.FindAll(x => x.fromfbid == gift.fromfbid);
        for (int i = 0; i < senderGifts.Count; i++)
        {
            AppFacade.Instance.GetDataManager().FireBaseData.Gifts.Remove(senderGifts[i]);
        }
        // The callback only records the result; Update picks it up on its next frame.
        AppFacade.Instance.GetFireBaseManager().UpdateGifts(success =>
        {
            if (success)
            {
                claimDone = true;

            }
            else
            {
                getFailed = true;
            }
        });
        ReportDataManager.FBCollectGift("1");
    }


    /// <summary>
    /// 懒得写独立层，用了UPDate
    /// </summary>
    void Update()
    {
        if (claimDone)
        {
            claimDone = false;
            StartCoroutine(GetCoinDialog());
            buton.interactable = true;
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.FaceBookNeedRefreshGift);
            EventUtil.EventDispatcher.TriggerEvent<bool, bool>(GlobalEvents.RubyBalanceSet, true, true);
            EventUtil.EventDispatcher.TriggerEvent("PlayerClaimItem");
        }

        if (getFailed)
        {
            Toast.instance.ShowMessage(Language.Get("CHECK_CONNECTION"), 1.5f, ToastPositionEnum.low, 35);
            getFailed = false;
            buton.interactable = true;
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.FaceBookNeedRefreshGift);
        }
    }
    bool claimDone = false;
    bool getFailed = false;

    IEnumerator GetCoinDialog()
    {
        if (hidePanel != null)
        {
            hidePanel.Invoke();
        }
        yield return null; //必须等上层关闭完成
        // Pays the same amount the row showed: the configured per-gift coins times times.
        DialogController.instance.ShowDialog(DialogType.Gift, DialogShow.STACK, new DialogData(int.Parse(AppFacade.Instance.GetDataManager().SourceData.FileInit.FaceBookSendCoin) * times, null), null);
        ReportDataManager.PlayerGetGiftCoin();
        Destroy(this.gameObject);
    }

    IEnumerator GetCoinDialogRank()
    {
        if (hidePanel != null)
        {
            hidePanel.Invoke();
        }
        yield return null;//必须等上层关闭完成
        // The amount comes from the gift's RankRewardGifts string; int.Parse throws if it is not a
        // whole number.
        DialogController.instance.ShowDialog(DialogType.Gift, DialogShow.STACK, new DialogData(int.Parse(gift.RankRewardGifts), null), null);
        ReportDataManager.PlayerGetGiftCoin();
        Destroy(this.gameObject);
    }
}
