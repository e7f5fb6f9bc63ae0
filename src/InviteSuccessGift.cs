/*
 * Shows the five invite-milestone rewards. Start parses comma-separated invite thresholds and coin
 * rewards from the loaded source data and labels each button. It then locks buttons based on the
 * Firebase manager's invitedSuccessCount and the claims stored in Prefs. A click shows a gift
 * dialog for that reward and records the claim, so the button stays locked from then on.
 */
using UIInteractions;
using UnityEngine;
using UnityEngine.UI;
using ZKWCryptoPlayerPrefs;

public class InviteSuccessGift : MonoBehaviour
{
    public int[] inviteCount;
    public int[] coinCount;

    public Button[] buttons;
    public Text[] buttonValue;
    public Text[] buttonDes;
    public GameObject[] check;
    public Text value;

    void Start()
    {
        try
        {

            // Without source data or facebook score data, every button is locked with no check
            // mark and the current-count label is not set.
            if (AppFacade.Instance.GetDataManager().SourceData == null)
            {
                BetaLog.Log.Info("SourceData is null");
                SetAllbuttonGray();
                return;
            }
            if (AppFacade.Instance.GetDataManager().SourceData.facebookScoreData == null)
            {
                BetaLog.Log.Info("facebookScoreData is null");
                SetAllbuttonGray();
                return;
            }
            if (AppFacade.Instance.GetDataManager().SourceData.facebookScoreData != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Each list needs at least five entries. On an exception it is logged and
                    // reported, and the entries not yet parsed keep the values the arrays already
                    // held.
                    inviteCount[i] = int.Parse(AppFacade.Instance.GetDataManager().SourceData.facebookScoreData.InviteFriendCount.Split(',')[i]);
                    coinCount[i] = int.Parse(AppFacade.Instance.GetDataManager().SourceData.facebookScoreData.InviteFriendReward.Split(',')[i]);
                    buttonValue[i].text = coinCount[i].ToString();

                    buttonDes[i].text = string.Format(Language.Get("Invite_count"), inviteCount[i].ToString());
                }
            }
            
        }
        catch (System.Exception e)
        {
            BetaLog.Log.Error(e.StackTrace);
            ReportDataManager.PostUseExceptoin_new("InviteSuccessGift", e.StackTrace);
        }
        // Wraps the count in a rich-text color tag and inserts it into the localized template.
        value.text = string.Format(Language.Get("Invite_count_current"), "<color=#CE4949FF>" + AppFacade.Instance.GetFireBaseManager().invitedSuccessCount.ToString() + "</color>");
        for (int i = 0; i < buttons.Length; i++)
        {
            // Reached and claimed: locked with a check. Reached but unclaimed: left as it is, so
            // it can be clicked. Not reached: locked without a check. With count 7 and thresholds
            // 5 and 10, the first is claimable unless already claimed and the second is locked.
            if (AppFacade.Instance.GetFireBaseManager().invitedSuccessCount >= inviteCount[i])
            {
                if (Prefs.GetInviteComplete(i))
                {
                    SetGray(i, true);
                }
            }
            else
            {
                SetGray(i, false);
            }
        }
    }

    private void SetAllbuttonGray()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            SetGray(i, false);
        }
    }

    public void OnClickRewardButton(int index)
    {
        DialogController.instance.ShowDialog(DialogType.Gift, DialogShow.REPLACE_CURRENT, new DialogData(coinCount[index], null), null);
        Sound.instance.Play(Sound.Others.GetCoin, 1f);
        SetGray(index, true);
        ReportDataManager.FBTotalGift(inviteCount[index].ToString());
        Prefs.SetInviteComplete(index);
    }

    private void SetGray(int index, bool complete)
    {
        // Every call disables and grays the button; complete only decides whether the check mark
        // shows.
        buttons[index].interactable = false;
        buttons[index].image.color = Color.gray;
        check[index].SetActive(complete);
    }
}
