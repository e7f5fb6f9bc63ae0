/*
 * Slides a daily-challenge panel in and out horizontally over the map, hiding the map and its
 * level view while the panel is open and restoring them on close. On Start, coroutines wait for
 * end of frame so RectTransform sizes are laid out, park the content off-panel, and open the panel
 * when process data asks for it. Opening and closing both go through DoMoveShowOrDisable, which
 * keeps one slide tween alive and tracks isAnimPlaying. Update uses the static isMapDailyShowing
 * flag to close the panel on Escape. Opening is refused with a toast below unlock level 22.
 */
using BetaLog;
using DG.Tweening;
using EventUtil;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapDailySlider : MonoBehaviour
{
    public Transform content;
    public MapView mapView;
    public MapWorld MapWorld;
    float childContentWidth;
    float currentPanelWidth;
    /// <summary>
    /// Hidden X position, computed once in InitDailyPanelPosition and used as the slide-out target.
    /// </summary>
    float targetMovePositionX;
    Tweener MoveInOutTweener;

    public GameObject MapDailyGuid;

    /// <summary>
    /// True while a slide tween runs, so Update ignores Escape mid-animation.
    /// </summary>
    bool isAnimPlaying = false;

    IEnumerator InitDailyPanelPosition()
    {
        // Rect sizes are only reliable after layout, hence the end-of-frame wait before reading
        // them.
        yield return new WaitForEndOfFrame();

        this.childContentWidth = content.GetComponent<RectTransform>().rect.width;
        this.currentPanelWidth = this.GetComponent<RectTransform>().rect.width;

        // With centered pivots, e.g. content 800 and panel 600 give (800+600)/2 = 700, so the
        // content's left edge (700-400 = 300) meets the panel's right edge (+300).
        this.targetMovePositionX = (this.childContentWidth + this.currentPanelWidth) / 2.0f;
        content.localPosition = new Vector3(this.targetMovePositionX, content.localPosition.y, content.localPosition.z);
    }

    void DoMoveShowOrDisable(bool showOrDisable)
    {
        if (this.MoveInOutTweener != null)
        {
            // Killing the previous tween stops two tweens from driving localPosition at once when
            // show and close come in quick succession.
            this.MoveInOutTweener.Kill();
        }
        isAnimPlaying = true;

        if (showOrDisable)
        {
            // The flag is set as the slide-in starts, but on close it is cleared only when the
            // slide-out finishes.
            StaticUI.Instance.isMapDailyShowing = true;
            content.gameObject.SetActive(true);
            this.MoveInOutTweener = content.DOLocalMoveX(0, 0.8f).OnComplete(() =>
            {
                isAnimPlaying = false;
            });
        }
        else
        {
            // Deactivation and clearing the flag wait for OnComplete, so the panel stays visible
            // while it slides out.
            this.MoveInOutTweener = content.DOLocalMoveX(this.targetMovePositionX, 0.8f).OnComplete(() =>
            {
                isAnimPlaying = false;
                StaticUI.Instance.isMapDailyShowing = false;
                content.gameObject.SetActive(false);
            });
        }
    }

    public void ShowDailyPanel()
    {
        // Same level threshold (22) as CheckMapDailyGuid.
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < 22)
        {
            Toast.instance.ShowMessage(Language.Get("Guide_DailyUnlock"), 2.5f, ToastPositionEnum.high, 32);
            return;
        }

        this.DoMoveShowOrDisable(true);
        this.mapView.HandleShouldHide(false, 0);
        MapWorld.ShowOrHidenMap(false);

        Sound.instance.Play(Sound.Others.PanelShow);

        StartCoroutine(hideBanner());
    }

    IEnumerator hideBanner()
    {
        // HideBanner fires after a 0.01 s wait, while ShowBanner on close fires at once.
        yield return new WaitForSeconds(0.01f);
        EventDispatcher.TriggerEvent(GlobalEvents.HideBanner);
    }
    public void CloseDailyPanel()
    {
        Log.Info("CloseDailyPanel");
        this.DoMoveShowOrDisable(false);
        this.mapView.HandleShouldHide(true, 0);
        MapWorld.ShowOrHidenMap(true);

        Sound.instance.Play(Sound.Others.PanelShow);

        EventDispatcher.TriggerEvent(GlobalEvents.ShowBanner);
    }

    void Start()
    {
        // DoFlyStarAnim runs its switch immediately inside StartCoroutine, before the end-of-frame
        // waits in the other two coroutines.
        StartCoroutine(InitDailyPanelPosition());

        StartCoroutine(DoFlyStarAnim());

        StartCoroutine(IntoMapShowDailyPanel());

        CheckMapDailyGuid();
    }

    IEnumerator IntoMapShowDailyPanel()
    {
        yield return new WaitForEndOfFrame();
        if (AppFacade.Instance.GetDataManager().ProcessData.IntoMapShowDailyPanel)
        {
            // Cleared before showing so the request is honoured once.
            AppFacade.Instance.GetDataManager().ProcessData.IntoMapShowDailyPanel = false;

            ShowDailyPanel();
        }
    }

    IEnumerator DoFlyStarAnim()
    {
        // -1 does nothing, 0 just opens the panel, 1 to 3 play the star effect with that count and
        // then open it; any other value does nothing.
        switch (AppFacade.Instance.GetDataManager().ProcessData.dailyGetStar)
        {
            case -1:
                break;
            case 0:
                ShowDailyPanel();
                break;
            case 1:
            case 2:
            case 3:
                DailySelectController.instance.DoGetStarEffect(AppFacade.Instance.GetDataManager().ProcessData.dailyGetStar);
                ShowDailyPanel();
                break;
        }
        yield return new WaitForEndOfFrame();
        // Reset after the frame so the star handling runs once per request.
        AppFacade.Instance.GetDataManager().ProcessData.dailyGetStar = -1;
    }

    private void CheckMapDailyGuid()
    {
        // The guide needs all three: not yet marked shown, level at least 22, and language code
        // "EN"; this method does not set MapDailyGuidIsShowed itself.
        if (!AppFacade.Instance.GetDataManager().PlayerData.MapDailyGuidIsShowed &&
            AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel >= 22 &&
            Language.settings.defaultLangCode == "EN")
        {
            this.MapDailyGuid.SetActive(true);
            EventDispatcher.TriggerEvent<bool>(GlobalEvents.MapSceneDailyShow, true);
            StaticUI.Instance.isUserGuideShowing = true;
        }
    }

    void Update()
    {
        if (StaticUI.Instance.isMapDailyShowing)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape closes only when no slide is running and no dialog is open.
                if (!isAnimPlaying && !DialogController.instance.IsDialogShowing())
                {
                    this.CloseDailyPanel();
                }
            }
        }
    }

    public void ClickHelp()
    {
        DialogController.instance.ShowDialog(DialogType.SpecialLevelDialog);
    }
}
