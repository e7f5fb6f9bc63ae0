/*
 * Runs start-of-level checks. It may show a rate dialog, then lets the email gather manager decide
 * whether to show its panel. FindExtraWord adds one to the bonus event quest count.
 */
using EventUtil;
using UnityEngine;

public class PerGameInitial
{
	public static void GameBeginningCheck()
	{
        CheckShowDialog();

        AppFacade.Instance.GetEmailGatherManager().CheckToShowPanel();
    }

    private static void CheckShowDialog()
    {
        UserConfigData config = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        // The rate dialog appears only at the two configured levels, once per level through a key
        // such as levelShowRate12 for level 12, and never after fiveRatedKey is set.
        // IsFilterComment picks the rate dialog; otherwise the old one is shown.
        if (config != null && config.ConfigRateDialog != null)
        {
            if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == config.ConfigRateDialog.FirstBeginLevel ||
                AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == config.ConfigRateDialog.SecondBeginLevel)
            {
                var key = "levelShowRate" + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel;
                var fiveRatedKey = "fiveRatedKey";
                bool flag = CPlayerPrefs.GetBool(key, false);
                bool rateFlag  = CPlayerPrefs.GetBool(fiveRatedKey, false);
                if (!rateFlag &&
                    !flag)
                {
                    if (config.ConfigRateDialog.IsFilterComment)
                    {
                        DialogController.instance.ShowDialog(DialogType.rate);
                    }
                    else
                    {
                        DialogController.instance.ShowDialog(DialogType.OldRateDialog);
                    }
                    // The per-level key is set only when a dialog was actually shown.
                    CPlayerPrefs.SetBool(key, true);
                }
                else
                {
                    BetaLog.Log.Info(" rateFlag " + rateFlag + " flag " + flag);
                }
            }
        }
    }

  
    public static void FindExtraWord()
    {
        AppFacade.Instance.GetEventQuestManager().AddItemNum(Const.EventQuestType.BOUNS, 1);
    }
}
