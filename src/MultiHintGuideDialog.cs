/*
 * Looping demonstration of the multi-hint. After a 1 second pause, each cycle triggers the hint
 * icon animation. Half a second later it shows the click effect and plays hint animations on the
 * sample cells. It hides their answers after 2 seconds and resets the effects after 1 more second.
 * The text shown depends on whether the multi-hint is unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiHintGuideDialog :Dialog
{
    public Cell[] AnimateCellList;
    public Transform HintIconTransform;
    public GameObject hintClickEffect;
    public Animator ani;
    public GameObject lockText;
    public GameObject unlockText;

    /// <summary>
    /// Compared against 80 in CellFlyAnimation, so the cell visuals scale to 0.75.
    /// </summary>
    private float _cellSize = 60;

	protected override void Start () {
		base.Start ();
        CheckTextShow();
        StartCoroutine(AnimationCor());
	}

    void CheckTextShow()
    {
        if (AppFacade.Instance.GetDataManager().SkillData.MultiHintUnlock)
        {
            unlockText.SetActive(true);
            lockText.SetActive(false);
        }
        else {
            unlockText.SetActive(false);
            lockText.SetActive(true);
        }
    }

    public override void Show()
    {
        base.Show();

    }

    IEnumerator AnimationCor()
    {
        yield return new WaitForSeconds(1);
        // Each cycle takes 3.5 seconds and repeats for as long as the coroutine keeps running.
        while (true)
        {
            HintClickAnimation();
            yield return new WaitForSeconds(0.5f);
            hintClickEffect.SetActive(true);
            CellFlyAnimation();
            yield return new WaitForSeconds(2);
            CellAnimationReset();
            yield return new WaitForSeconds(1);
            CellStatusReset();
        }
    }

    void CellAnimationReset()
    {
        foreach(var item in AnimateCellList)
        {
            // Resetting Show first stops a pending Show trigger from firing after Hide.
            item.AnswerImageAni.ResetTrigger("Show");
            item.AnswerImageAni.SetTrigger("Hide");
            item.HideText();
        }
    }


    void CellStatusReset()
    {
        hintClickEffect.SetActive(false);
        foreach (var item in AnimateCellList)
        {
            item.multiDownEffect.SetActive(false);
        }
    }
    void HintClickAnimation()
    {
        ani.SetTrigger("show");
    }
    void CellFlyAnimation()
    {
        foreach (var item in AnimateCellList)
        {
            item.ShowHint(HintIconTransform, HintType.MultiHint);
            Transform multiDownTrans = item.multiDownEffect.transform;

            Vector3 scale = Vector3.one * (_cellSize / 80);
            item.letterText.transform.localScale = scale;
            item.specificEffect.transform.localScale = scale;

            item.specificSelectEffect.transform.localScale = scale;

            multiDownTrans.localScale = scale;
        }
    }

}
