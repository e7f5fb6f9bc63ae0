/*
 * A side settings panel whose content slides horizontally in and out with DOTween. Start
 * subscribes to scene loads and starts a coroutine that waits one frame, measures the content and
 * panel widths, and parks the content off to the left. ShowOrHide uses those widths for both slide
 * targets and broadcasts OnSettingSlideShow each time it is called. OnSceneWasLoaded sets the
 * bottom button's sprite per scene, and BottomButtonClick treats a null sprite as disabled. The
 * remaining click handlers open dialogs or hand off to app managers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class SettingPanel : BasePanel
{

    public GameObject RestoreButton;
    public Image bottomButtonFatherImage;
    public Image bottomButtonImage;
    public Sprite backSprite;
    public Sprite homeSprite;
    public Sprite logoSprite;
    public Button bottomButton;
    public GameObject close_Iphonex;
    public GameObject content;
    /// <summary>
    /// Current slide tween. ShowOrHide kills it while it is playing, so a new slide starts from
    /// wherever the content currently is.
    /// </summary>
    private Tweener moveTweener;
    /// <summary>
    /// Both widths are 0 until InitSettingPanel has run, so a ShowOrHide call before then computes
    /// its targets from zeros.
    /// </summary>
    private float childContentWidth;
    private float currentPanelWidth;
    public Image OverMask;
    public CanvasGroup canvasGroup;
    private bool isShowing;
    private bool isAnimPlaying;
    public GameObject ConsoleEntryGameObject;
    public Text VersionText;
    public GameObject EmailGift;
    public GameObject rateButton;
    public override void Start()
    {
        base.Start();

        // Only scene loads that happen after this subscription reach OnSceneWasLoaded. The bottom
        // button for the scene that is already open is left as authored.
        SceneManager.sceneLoaded += OnSceneWasLoaded;

        StartCoroutine(InitSettingPanel());



    }
    IEnumerator InitSettingPanel()
    {
        // RectTransform widths are read only after the first frame has been built, not during
        // Start.
        yield return new WaitForEndOfFrame();
        childContentWidth = content.GetComponent<RectTransform>().rect.width;
        currentPanelWidth = GetComponent<RectTransform>().rect.width;
        // Hidden x is (-content - panel) / 2. For a 600-wide content in a 1080-wide panel this is
        // -840, so with centred pivots the content's right edge sits on the panel's left edge
        // (-540).
        content.transform.localPosition = new Vector3((-childContentWidth - currentPanelWidth) / 2, content.transform.localPosition.y, content.transform.localPosition.z);
        isShowing = false;
        if (CUtils.IsIphoneX() && close_Iphonex)
        {
            close_Iphonex.SetActive(true);
        }
        UserConfigData data = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        // The rate button is hidden only when the config and its rate-dialog entry both exist and
        // IsShown is false. A missing config shows the button.
        if (data != null && data.ConfigRateDialog != null&& !data.ConfigRateDialog.IsShown)
           rateButton.SetActive(false);
        else
            rateButton.SetActive(true);
        CheckOpenConsole();
        SetVersion();
    }

    public bool IsShowing()
    {
        return isShowing;
    }

    public bool IsAnimPlaying()
    {
        return isAnimPlaying;
    }

    public void ClickSelectHowToPlay()
    {
        DialogController.instance.ShowDialog(DialogType.SelectHowToPlayDialog);
    }

    private void CheckOpenConsole()
    {
        // The console entry appears only when the app is not flagged as a release build.
        ConsoleEntryGameObject.SetActive(!ConsoleManager._instacne.AppIsRelease);
    }

    private void SetVersion()
    {
        // Also called at the end of every ShowOrHide, so the text is refreshed on each slide.
        VersionText.text = string.Format("version {0}", IronSourceAgent.GetVersionId());
    }

    void CheckButtonsStats()
    {

    }

    public void ClickCommondButton()
    {
        DialogController.instance.ShowDialog(DialogType.ConsoleDialog);
    }

    void OnSceneWasLoaded(Scene scene, LoadSceneMode mode)
    {
        // Uses the active scene's name rather than the scene argument. Login clears the sprite,
        // and BottomButtonClick reads that null sprite as "do nothing".
        switch (SceneManager.GetActiveScene().name)
        {
            case "Map":
                bottomButtonFatherImage.enabled = true;
                bottomButtonImage.SetColorAlpha(1);
                bottomButtonImage.sprite = homeSprite;
                break;
            case "Login":
                bottomButtonFatherImage.enabled = false;
                bottomButtonImage.SetColorAlpha(0);
                bottomButtonImage.sprite = null;
                break;
            default:
                bottomButtonFatherImage.enabled = true;
                bottomButtonImage.SetColorAlpha(1);
                bottomButtonImage.sprite = backSprite;
                break;
        }
    }

    public void ShowOrHide(bool showOrHide, bool immediate = false)
    {
        // Fires on every call, even when the panel's state does not change.
        EventUtil.EventDispatcher.TriggerEvent<bool>(GlobalEvents.OnSettingSlideShow, showOrHide);
        if (moveTweener != null && moveTweener.IsPlaying())
        {
            // Kill does not complete the tween, so the old slide's OnComplete never runs. The
            // flags it would have reset are left for the new tween.
            moveTweener.Kill();
        }
        // Shows only when not already showing. A show request while isShowing is true falls into
        // the else branch and hides the panel.
        if (showOrHide && !isShowing)
        {

            if (EmailGift!=null)
            {
                EmailGift.SetActive(AppFacade.Instance.GetEmailGatherManager().IsEnable());
            }
            if (immediate)
            {
                // Shown x is (content - panel) / 2. With 600 and 1080 this is -240, which puts the
                // content's left edge on the panel's left edge.
                content.transform.localPosition = new Vector3((childContentWidth - currentPanelWidth) / 2, content.transform.localPosition.y, content.transform.localPosition.z);
                isShowing = true;
            }
            else
            {
                isAnimPlaying = true;
                moveTweener = content.transform.DOLocalMoveX((childContentWidth - currentPanelWidth) / 2, 0.5f).OnComplete(() =>
                {
                    isAnimPlaying = false;
                });
                // isShowing becomes true as soon as the slide starts, not when it finishes.
                isShowing = true;
            }
            canvasGroup.alpha = 1;
            // OverMask receives raycasts only while the panel is shown.
            OverMask.raycastTarget = true;
            Sound.instance.Play(Sound.Others.PanelShow);
        }
        else
        {

            if (immediate)
            {
                // Same position as the initial hidden one: (600 - 1080) / 2 - 600 = -840.
                content.transform.localPosition = new Vector3((childContentWidth - currentPanelWidth) / 2 - childContentWidth, content.transform.localPosition.y, content.transform.localPosition.z);
                canvasGroup.alpha = 0;
                isShowing = false;
            }
            else
            {
                isAnimPlaying = true;
                // Alpha and isShowing are reset only when the 0.5 s slide completes, so the panel
                // stays visible while it slides out.
                moveTweener = content.transform.DOLocalMoveX((childContentWidth - currentPanelWidth) / 2 - childContentWidth, 0.5f).OnComplete(() =>
                {
                    isAnimPlaying = false;
                    isShowing = false;
                    canvasGroup.alpha = 0;
                });

            }
            OverMask.raycastTarget = false;
            Sound.instance.Play(Sound.Others.PanelClose);
        }

        SetVersion();
    }

    public void CloseSetting()
    {
        ShowOrHide(false);
    }

    public void SettingClose()
    {
        // Only broadcasts the closed state. The content is not moved here.
        EventUtil.EventDispatcher.TriggerEvent<bool>(GlobalEvents.OnSettingSlideShow, false);
    }

    //   shop button click
    public void OnClickShop()
    {
        EventUtil.EventDispatcher.TriggerEvent<bool>(GlobalEvents.OnSettingSlideShow, false);
        DialogController.instance.ShowDialog(DialogType.Shop, DialogShow.REPLACE_CURRENT);
    }
    //  email button click
    public void OnClickEmail()
    {
        // Opens an email with an empty subject and body.
        string subject = string.Empty;
        string body = string.Empty;
        string emailAddress = "support@mail.example";
        UnitySentEmail.Send(subject, body, emailAddress);
        EventUtil.EventDispatcher.TriggerEvent<bool>(GlobalEvents.OnSettingSlideShow, false);
    }
    //   facebook button click
    public void OnClickFaceBook()
    {
        AppFacade.Instance.GetFaceBookManager().OnLoginClick();
    }
    //   rate button click
    public void OnClickRate()
    {
        UserConfigData data = AppFacade.Instance.GetDataManager().BusinessData.ConfigData;
        if (data != null && data.ConfigRateDialog != null)
        {
            // IsFilterComment chooses the newer rate dialog. Both a false flag and a missing
            // config fall back to OldRateDialog.
            if (data.ConfigRateDialog.IsFilterComment)
                DialogController.instance.ShowDialog(DialogType.rate);
            else
                DialogController.instance.ShowDialog(DialogType.OldRateDialog);
        }
        else
        {
            DialogController.instance.ShowDialog(DialogType.OldRateDialog);
        }
        MonoSingleton<StaticUI>.Instance.ShowSetting(true);
    }

    //   RestoreButton click
    public void RestoreButtonClick()
    {
        ShowOrHide(false);

        // Clears PlayerClickShopItem before asking the purchaser manager to restore purchases.
        AppFacade.Instance.GetDataManager().ProcessData.PlayerClickShopItem = false;
        AppFacade.Instance.GetPurchaserManager().RestorePurchases();
    }

    //   bottomButton click
    public void BottomButtonClick()
    {
        // A null sprite is set only for the Login scene, which makes the button inert there.
        if (bottomButtonImage.sprite == null)
        {
            return;
        }
        MonoSingleton<StaticUI>.Instance.ShowSetting(false, true);
        // Map goes back to Login. PlayScene and DailyGameScene both return to Map and, in Daily
        // mode, set IntoMapShowDailyPanel first. Any other scene only closes the panel.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Map":
                AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Login");
                break;
            case "PlayScene":
                if (AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
                {
                    AppFacade.Instance.GetDataManager().ProcessData.IntoMapShowDailyPanel = true;
                }
                AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map");
                break;
            case "DailyGameScene":
                if (AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
                {
                    AppFacade.Instance.GetDataManager().ProcessData.IntoMapShowDailyPanel = true;
                }
                AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map");
                break;
        }
    }
    public void EmailGiftClick()
    {
        AppFacade.Instance.GetEmailGatherManager().ShowPanel();
    }
}
