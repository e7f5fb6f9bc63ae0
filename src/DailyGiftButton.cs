/*
 * Handles a tap on a daily gift. It hides the parent object by scaling it to zero and stores this
 * button's flower index in the shared static index. It then opens one of two reward dialogs,
 * chosen at random, records the tap time and sends a notification.
 */
using Assets;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyGiftButton : MonoBehaviour
{
    private Button button;
    public int index_flower;
    public static int index = 1;
    public GameObject FatGameObject = null;

    void Start()
    {
        button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnButtonClick);
        }
    }

    public void OnButtonClick()
    {
        FatGameObject.gameObject.transform.localScale = Vector3.zero;
        index = index_flower;
        if (RewardHintHalf())
        {
            DialogController.instance.ShowDialog(DialogType.DailyRewardCostLessDialog);
        }
        else
            DialogController.instance.ShowDialog(DialogType.DailyRewardCoinDialog);
        DateTime currentTime = System.DateTime.Now;
        // DateTime.ToString uses the current culture, so the stored format depends on device
        // settings.
        CPlayerPrefs.SetString("DailyRewardTime", currentTime.ToString());
        AppFacade.Instance.GetLocalNotificationManager().SendAnswerNotification();
    }

    private bool RewardHintHalf()
    {
        // Rate_HintHalf is a whole percentage; a non-numeric value makes int.Parse throw.
        int rate = int.Parse(AppFacade.Instance.GetDataManager().SourceData.dailyRewardData.Rate_HintHalf);
        int random = UnityEngine.Random.Range(0, 100);
        // Range(0, 100) yields 0 to 99, so a rate of 30 picks the half-cost dialog on rolls 0 to
        // 29, about 30% of taps.
        return random % 100 < rate;
    }

}
