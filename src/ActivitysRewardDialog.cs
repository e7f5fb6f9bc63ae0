/*
 * Shows an activity reward popup and fills the content container with gift items, one per frame.
 * Start picks one of two coroutines by RewardType. Start and Close bracket the dialog's life with
 * an ActivityPanelShow event, sent false on open and true on close. Close also runs the optional
 * ondialogclosed callback after the base close.
 */
using System.Collections;
using System.Collections.Generic;
using BetaLog;
using UnityEngine;
using UnityEngine.UI;

public class ActivitysRewardDialog : Dialog
{
    public Transform content;
    public Text TittleText;

    protected override void Start()
    {
        base.Start();
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ActivityPanelShow, false);
        Log.Error(dialogData.RewardType + "奖励dialog的类型");
        // RewardType 0 reads giftList; any other value reads the id-to-count dictionary in
        // RewarDictionary.
        if (dialogData.RewardType == 0)
        {
            Sound.instance.Play(Sound.Others.missionconpleted, 1);
            StartCoroutine(SetGift(dialogData.giftList));
            TittleText.text = dialogData.RewardDes;
            
        }
        else
        {
            Sound.instance.Play(Sound.Others.missionconpleted, 1);
            StartCoroutine(SetGift_Event(dialogData.RewarDictionary));
            TittleText.text = dialogData.RewardDes;
        }
        
    }

    /// <summary>
    /// Parses each key as a reward id and places its reward object under content, keeping its local
    /// layout. It then passes the same id and count to CUtils.ActivitysRewardGifts. A key that is
    /// not an integer throws and ends the coroutine, leaving earlier gifts in place.
    /// </summary>
    IEnumerator SetGift_Event (Dictionary<string, int> giftList) { 
        yield return null;
        GameObject gameObjectGift1 = null;

        foreach (string key in giftList.Keys)
        {
            gameObjectGift1 = RewardUtils.Instance.GetRewardObj(int.Parse(key),giftList[key]);
            // Yielding a plain object only resumes on the next frame, which spaces the gifts one
            // per frame.
            yield return gameObjectGift1;
            gameObjectGift1.transform.SetParent(content, false);
            CUtils.ActivitysRewardGifts(int.Parse(key),giftList[key]);
        }
    }
    /// <summary>
    /// Uses only the first ActivityGiftData entry, whose two slots each hold a type, a prefab and a
    /// count; a type of -1 leaves that slot out.
    /// </summary>
    IEnumerator SetGift(List<ActivityGiftData> giftList) { 
        yield return null;
        GameObject gameObjectGift1 = null;
        GameObject gameObjectGift2 = null;
        int giftsNum = 0;
        if (giftList == null)
        {
            yield break;
        }
        if (giftList[0].types[0] != -1)
        {
            gameObjectGift1 = Instantiate(giftList[0].GameObjects[0]);
            yield return gameObjectGift1;
            gameObjectGift1.GetComponent<GiftItem>().SetText(giftList[0].nums[0] + string.Empty);
            gameObjectGift1.transform.SetParent(content, false);
            giftsNum++;
        }
        if (giftList[0].types[1] != -1)
        {
            gameObjectGift2 = Instantiate(giftList[0].GameObjects[1]);
            yield return gameObjectGift2;
            gameObjectGift2.GetComponent<GiftItem>().SetText(giftList[0].nums[1] + string.Empty);
            gameObjectGift2.transform.SetParent(content, false);
            giftsNum++;
        }

        // Whether one or two gifts were made, each made gift gets local scale (1,1,0), since the
        // two-argument Vector3 leaves z at 0.
        if (giftsNum == 1)
        {
            if (gameObjectGift1 != null)
            {
                gameObjectGift1.transform.localScale = new Vector3(1,1);
            }

            if (gameObjectGift2 != null)
            {
                gameObjectGift2.transform.localScale = new Vector3(1,1);
            }
        }
        else if (giftsNum == 2)
        {
            if (gameObjectGift1 != null)
            {
                gameObjectGift1.transform.localScale = new Vector3(1,1);
            }
            if (gameObjectGift2 != null)
            {
                gameObjectGift2.transform.localScale = new Vector3(1,1);
            }
        }
        // Removes the used entry from the list passed in, which is dialogData.giftList itself, so
        // a later call reads the next entry.
        giftList.RemoveAt(0);
    }

    public override void Close()
    {
        base.Close();
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ActivityPanelShow, true);
        if (dialogData.ondialogclosed != null)
        {
            dialogData.ondialogclosed();
        }
    }
}
