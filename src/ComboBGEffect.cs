/*
 * Drives two layered combo backgrounds. Start fits both to the screen's aspect ratio, records that
 * fitted scale, then parks both layers 20% oversized and hidden. Showing a layer activates it and
 * scales it down to the recorded scale over 0.8 seconds. Hiding scales it back up to 120% and
 * deactivates it when the tween completes. Above five correct answers the max layer comes in
 * first, and the base layer hides 0.8 seconds later; leaving the game canvas snaps both back to
 * the hidden state.
 */
using DG.Tweening;
using EventUtil;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComboBGEffect : MonoBehaviour
{
    public Transform BG_Combo; //背景-parent
    public Transform BG_Combo_max;//背景-child
    private float bannerHeight;
    private float baseScreenScale = 1.77f;

    //原始scale
    private Vector3 originLocalScale = Vector3.one;
    /// <summary>
    /// Stored so that a new show can cancel a base-layer hide that is still animating.
    /// </summary>
    private Tweener comboHideTween;

    // Use this for initialization
    void Start()
    {
        AdManager _adManager = AppFacade.Instance.GetAdManager();
        bannerHeight = _adManager.GetBannerHeight();

        // The ratio is height over width. At 1.5 (wider than the 1.77 base) the X scale becomes
        // -0.72*1.5+2.28 = 1.2. At 2.0 the Y scale becomes 0.565*2.0 = 1.13. At 1.77 both formulas
        // give about 1.
        var screenScale = Screen.height / (float)Screen.width;
        if (screenScale < baseScreenScale)
        {
            BG_Combo.SetLocalScaleX(-0.72f * screenScale + 2.28f);
            BG_Combo_max.SetLocalScaleX(-0.72f * screenScale + 2.28f);
        }
        else
        {
            BG_Combo.SetLocalScaleY(0.565f * screenScale);
            BG_Combo_max.SetLocalScaleY(0.565f * screenScale);
        }

        // Read after the aspect fit, so every later origin and origin*1.2 target includes it.
        originLocalScale = BG_Combo.localScale;

        BG_Combo_max.localScale = originLocalScale * 1.2f;
        BG_Combo.localScale = originLocalScale * 1.2f;
        EventDispatcher.AddEventListener(GlobalEvents.LeaveGameCanvas, OnLeaveGameCanvas);
        BG_Combo.gameObject.SetActive(false);
        BG_Combo_max.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveEventListener(GlobalEvents.LeaveGameCanvas, OnLeaveGameCanvas);
    }


    void OnShowComboBGEffect(bool isShow, int correctTimes)
    {
        if (isShow)
        {
            if (correctTimes > 5)
            {
                StartCoroutine(ChangeToHighCombo());
            }
            else
            {
                // A hide still running would deactivate the layer when it completes.
                comboHideTween.Kill();
                BG_Combo.gameObject.SetActive(true);
                BG_Combo.DOScale(originLocalScale, 0.8f);
            }
        }
        else
        {
            comboHideTween = BG_Combo.DOScale(originLocalScale * 1.2f, 0.8f).OnComplete(() => { BG_Combo.gameObject.SetActive(false); });
            BG_Combo_max.DOScale(originLocalScale * 1.2f, 0.8f).OnComplete(() => { BG_Combo_max.gameObject.SetActive(false); });
        }
    }

    public void ShowComboBGEffect(bool isShow, int correctTimes)
    {
        if (isShow)
        {
            // Above five correct answers the max layer takes over; at five or fewer only the base
            // layer is shown.
            if (correctTimes > 5)
            {
                StartCoroutine(ChangeToHighCombo());
            }
            else
            {
                // A hide still running would deactivate the layer when it completes.
                comboHideTween.Kill();
                BG_Combo.gameObject.SetActive(true);
                BG_Combo.DOScale(originLocalScale, 0.8f);
            }
        }
        else
        {
            comboHideTween = BG_Combo.DOScale(originLocalScale * 1.2f, 0.8f).OnComplete(() => { BG_Combo.gameObject.SetActive(false); });
            // The max layer is hidden the same way, but its tween is not stored, so no later show
            // cancels it.
            BG_Combo_max.DOScale(originLocalScale * 1.2f, 0.8f).OnComplete(() => { BG_Combo_max.gameObject.SetActive(false); });
        }
    }
    /// <summary>
    /// Sets the scales directly instead of tweening, so both layers are ready at once for the next
    /// show.
    /// </summary>
    private void OnLeaveGameCanvas()
    {
        BG_Combo.localScale = originLocalScale * 1.2f;
        BG_Combo_max.localScale = originLocalScale * 1.2f;
        BG_Combo.gameObject.SetActive(false);
        BG_Combo_max.gameObject.SetActive(false);
    }

    IEnumerator ChangeToHighCombo()
    {
        BG_Combo_max.gameObject.SetActive(true);
        BG_Combo_max.DOScale(originLocalScale, 0.8f);
        yield return new WaitForSeconds(0.8f);
        BG_Combo.DOScale(originLocalScale * 1.2f, 0.8f).OnComplete(() => { BG_Combo.gameObject.SetActive(false); });
    }
}
