/*
 * Grants one normal hint when the dialog starts, after the base setup.
 */
using UnityEngine;

public class HintRewardDialog : Dialog
{
    protected override void Start () {
        base.Start ();
        AppFacade.Instance.GetDataManager ().SkillData.AddNormalHintCount (1);
    }
}
