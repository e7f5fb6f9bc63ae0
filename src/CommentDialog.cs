/*
 * Collects a written review after a star rating and posts it with device details as one JSON row.
 * It may then swap itself for a coin-gift dialog. Show reads the star count and the reward switch
 * before the base Show, so both are set when the button is pressed.
 */
using System.Collections.Generic;
using BetaLog;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;


public class CommentDialog : Dialog
{
    public InputField input;
    private string comment = "app is bad, too much ad";
    private int starCount;
    private bool GiveCoin;

    public override void Show()
    {
        starCount = dialogParams.getExtraInt("rateStarCount");

        // GiveCoin is true only when SourceData exists and IsRateGiveCoins is exactly "true".
        if(AppFacade.Instance.GetDataManager().SourceData != null)
        GiveCoin = AppFacade.Instance.GetDataManager().SourceData.IsRateGiveCoins.Equals("true");

        base.Show();
    }

    public void OnClickComment()
    {
        string platform = string.Empty;
        string appVersion = IronSourceAgent.GetVersionId();
        string model = SystemInfo.deviceType.ToString(); 
        string osVersion = SystemInfo.operatingSystem;
        comment = input.text;

        platform = "android";

        Log.Info(">>>> " + model + "-- " + osVersion + "-- " + starCount + "-- " + appVersion + "platform " + platform + "-- " + comment);

        JObject row = new JObject(
                new JProperty("appVersion", appVersion),
                new JProperty("model", model),
                new JProperty("osVersion", osVersion),
                new JProperty("platform", platform),
                new JProperty("rate", starCount.ToString()),
                new JProperty("comment", comment)
            );

        WWWForm form = new WWWForm();
        form.AddField("row", row.ToString());
        // The post is not awaited: its callbacks only log, and the reward check below runs at
        // once.
        AppFacade.Instance.GetDownloadManager().PostForm("http://comments.example/words/insert/comment", form, delegate (string text, System.Collections.Generic.Dictionary<string, string> responseHeaders)
        {
            Log.Info(text + " ==>>>>=== " + responseHeaders);
        }, delegate (string error)
        {
            Log.Info("==>>>>===" + error);
        });
        Log.Info("give coin >>>> " + GiveCoin);
        // Sets the rateGiveCoin flag when the gift is shown, so this path shows it at most once,
        // and never for ratings below OldRateDialog.goodCount.
        if (GiveCoin && !CPlayerPrefs.GetBool("rateGiveCoin",false) && starCount >= OldRateDialog.goodCount)
        {
            //reward
            DialogController.instance.ShowDialog(DialogType.RateGiftDialog, DialogShow.REPLACE_CURRENT, new DialogData(25, null), null);
			CPlayerPrefs.SetBool ("rateGiveCoin", true);
        }
        else
        {
            Close();
        }
    }
}
