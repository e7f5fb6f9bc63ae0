/*
 * Shows a daily gift with a Spine animation and a fade-in. Claim runs once: it closes the dialog,
 * saves the HintHalf flag with the claim time and reports the claim.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using Spine;

public class DailyRewardCostLessDialog : Dialog {

	public SkeletonGraphic SkeletonGraphic;
    public CanvasGroup CgCanvasGroup;

	bool geted = false;

    // Use this for initialization
    void Start()
    {
        base.Start();
		SkeletonGraphic.AnimationState.SetAnimation (1, "get"+DailyGiftButton.index, false);
		StartCoroutine (DoFadeIn());
    }
	IEnumerator DoFadeIn(){
		yield return new WaitForSeconds (0f);

		CgCanvasGroup.DOFade (1f, 0.3f);

	}
    public void Claim()
    {
		if (!geted)
			geted = true;
		else
			return;
        
		PlayButton ();
		Close ();
		CPlayerPrefs.SetBool ("HintHalf", true);
		System.DateTime time = System.DateTime.Now;
		// The time is saved with DateTime.ToString, so its format follows the device culture.
		CPlayerPrefs.SetString ("GetHintHalfTime", time.ToString ());

		ReportDataManager.DailyGiftGetSuccess (false);
    }
}
