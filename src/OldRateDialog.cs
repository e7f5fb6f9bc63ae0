/*
 * Rate prompt that Escape cannot close. It can offer a coin reward only if the config gives a
 * positive amount and the reward was never granted. Rating opens the store URL, shows the reward
 * dialog the first time, marks the game as rated, reports the event and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class OldRateDialog : Dialog {
    public Text rateNumber;
    public GameObject rewardCoins;
    bool GiveCoin;
    int GiveCoinNumber;
    /// <summary>
    /// -1 means no toggle is selected.
    /// </summary>
    const int toggleNoselectState = -1;
    public const int goodCount = 4;
    private int starCount;
    public Toggle[] toggles;

    int CurrentToggleIndex = toggleNoselectState;
    // Use this for initialization
    protected override void Start () {
        // Set before base.Start so the Escape handling in Update never closes this dialog.
        canClose = false;
        base.Start ();

        UserConfigData configData = AppFacade.Instance.GetDataManager ().BusinessData.ConfigData;
        if (configData != null && configData.ConfigRateDialog != null) {

            GiveCoinNumber = configData.ConfigRateDialog.RewardCoin;
            // The reward is enabled only for a positive configured amount. Missing config leaves
            // it off.
            GiveCoin = GiveCoinNumber > 0;
        }
        if (GiveCoin && !CPlayerPrefs.GetBool ("rateGiveCoin", false)) {
            rewardCoins.SetActive (true);
            rateNumber.text = string.Format ("x{0}", GiveCoinNumber);
        } else {
            rewardCoins.SetActive (false);
        }
        ReportDataManager.RateDialogOut ();
    }

    public void OnClickRate () {
        Application.OpenURL (Language.Get ("Market_URL_ansroid"));

        //Give coin
        if (GiveCoin && !CPlayerPrefs.GetBool ("rateGiveCoin", false)) {
            // The flag is set right after the reward dialog is shown, so the reward is offered at
            // most once while the flag stays stored.
            DialogController.instance.ShowDialog (DialogType.RateGiftDialog, DialogShow.REPLACE_CURRENT, new DialogData (GiveCoinNumber));
            CPlayerPrefs.SetBool ("rateGiveCoin", true);
        }

        //Analytivs Rate
        AppFacade.Instance.GetDataManager ().PlayerData.RateGame = true;
        ReportDataManager.PlayerClickRate ();

        PlayButton ();
        Close ();
        ReportDataManager.Ratepopup_close ();
    }
}
