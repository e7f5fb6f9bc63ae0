/*
 * Controls the shared overlay: the setting button, the ruby balance panel and the score panel. A
 * static instance is set in Awake, and the controller reacts to three global events. It slides the
 * ruby balance between local x 0 (shown) and 220 (hidden) and moves the score panel to x 220.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EventUtil;

public class TogetherCanvasController : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so the most recently woken instance wins.
    /// </summary>
    public static TogetherCanvasController instance = null;

    public Transform rubyBalanceTrans;
    public Transform scoreTrans;
    public Vector3 rubyPosition;

    void Awake()
    {
        instance = this;
    }

    public GameObject ButtonSetting;
    public void ShowSettingButton()
    {
        // Shown and hidden by scale, so the button stays active while it is hidden.
        ButtonSetting.transform.localScale = Vector3.one;
    }
    public void HideSettingButton()
    {
        ButtonSetting.transform.localScale = Vector3.zero;
    }
    void Start()
    {
        // Each listener added here is removed in OnDestroy with the same type arguments, so the
        // two lists must stay paired.
        EventDispatcher.AddEventListener<float>(GlobalEvents.MapAlphaChange, OnMapAlphaChange);
        EventDispatcher.AddEventListener<bool, bool>(GlobalEvents.RubyBalanceSet, OnSetRubyBalance);
        EventDispatcher.AddEventListener(GlobalEvents.OnHideScoreSlide, OnHideScoreSlide);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<float>(GlobalEvents.MapAlphaChange, OnMapAlphaChange);
        EventDispatcher.RemoveEventListener<bool, bool>(GlobalEvents.RubyBalanceSet, OnSetRubyBalance);
        EventDispatcher.RemoveEventListener(GlobalEvents.OnHideScoreSlide, OnHideScoreSlide);
    }

    void OnMapAlphaChange(float alpha)
    {
        // Only an alpha of exactly 0 hides the balance; any other value, even 0.01, shows it with
        // animation.
        if (alpha == 0)
        {
            OnSetRubyBalance(false);
        }
        else
        {
            OnSetRubyBalance(true);
        }
    }

    public GameObject settingBtn;
    public GameObject scorePart;

    public void OnHideScoreSlide()
    {
        scoreTrans.SetLocalX(220);
    }

    /// <summary>
    /// Showing slides in over 0.5 s and hiding slides out over 0.3 s; atOnce jumps to the position
    /// without a tween.
    /// </summary>
    public void OnSetRubyBalance(bool show, bool atOnce = false)
    {
        if (show)
        {
            if (atOnce)
            {
                rubyBalanceTrans.SetLocalX(0);
            }
            else
            {
                rubyBalanceTrans.DOLocalMoveX(0, 0.5f);
            }
        }
        else
        {

            if (atOnce)
            {
                rubyBalanceTrans.SetLocalX(220);
            }
            else
            {
                rubyBalanceTrans.DOLocalMoveX(220, 0.3f);
            }
        }
    }
}
