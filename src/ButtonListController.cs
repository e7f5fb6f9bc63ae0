/*
 * Drives the bottom button bar, where each button opens or closes one slide-out panel and an inbox
 * marker shows whether the signed-in player has gifts. Gift data comes from Firebase.
 * OnValueChanged or the refresh event fetches JSON from androidGift/{FBUserID}. SetGiftData then
 * replaces FacebookController.Gifts and records whether the marker should show, and Update applies
 * that flag at most once a second. ShowPanel and HidePanel share currentPanel and lastCaseIndex,
 * and they keep the HidePanel subscription on FirstSceneController in step with the open panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Overlay;
using Firebase.Database;
using Facebook.Unity;
using EventUtil;
using Newtonsoft.Json;
using Database;
using Database.Data;
using System.Collections.Generic;

public enum DeskAniType
{
    None,
    HasAni
}

/// <summary>
/// 点击按钮底部会弹出的各种控制器的ButtonList的控制器
/// </summary>
public class ButtonListController : MonoBehaviour, IFireBaseListener
{
    public Animator ani;//底部
    public AnimationClip hideAniClip;
    /// <summary>
    /// Animators stepped through by MapButtonAnimationFunc, one every buttonAniInterval seconds.
    /// </summary>
    public Animator[] buttonAnimationList;
    public float buttonAniInterval;
    /// <summary>
    /// HidePanel waits for this clip's length, less 0.1 s, before destroying the panel. The length
    /// of hideAniClip is sent with DialogOverlayHide instead.
    /// </summary>
    public AnimationClip hideAnimation;
    public SlideCaseButton[] slideCaseButtonList;
    public Transform SlideCase;
    /// <summary>
    /// Indexed by button number. When the player is not logged in to Facebook, any button except 0
    /// opens entry 4, which must hold an FBLoginPanel.
    /// </summary>
    public GameObject[] panelPrefabList;
    public GameObject settingPanelPrefab;
    public GameObject settingButton;

    private GameObject currentPanel;
    /// <summary>
    /// Holds the panel that HidePanel destroys after its delay, so that a panel later stored in
    /// currentPanel by ShowPanel is not the one removed.
    /// </summary>
    private GameObject tempPanel;
    private GameObject settingPanel;
    /// <summary>
    /// -1 means no panel is open; otherwise it is the index of the button whose panel is showing.
    /// </summary>
    private int lastCaseIndex = -1;
    public GameObject[] FacebookNotLoginTips;
    public GameObject InboxGameObject;

    /// <summary>
    /// Written by SetInboxTips and applied to InboxGameObject only in Update.
    /// </summary>
    private bool red_dot_open = false;
    /// <summary>
    /// A value change at the gift path triggers a full refetch from androidGift/{FBUserID} instead
    /// of reading e, and the result ends in SetGiftData.
    /// </summary>
    public void OnValueChanged(object sender, ValueChangedEventArgs e)
    {
        FireBaseGragh.GetJsonFormFirebaseData(
            $"androidGift/{FacebookController.FBUserID}"
            , SetGiftData);
    }

    public void OnChildAdded(object sender, ChildChangedEventArgs e)
    {
    }

    public void OnChildChanged(object sender, ChildChangedEventArgs e)
    {
    }

    public void OnChildRemoved(object sender, ChildChangedEventArgs e)
    {
    }

    public void OnChildMoved(object sender, ChildChangedEventArgs e)
    {
    }


    private void OnEnable()
    {
        EventDispatcher.AddEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogined);
        EventDispatcher.AddEventListener(GlobalEvents.FaceBookNeedRefreshGift, GetGiftData);

        OnFBLogined();

        // Reads Gifts.Count directly, so FacebookController.Gifts must already be non-null when
        // the component is enabled.
        SetInboxTips(FacebookController.Gifts.Count);

        if (FireBaseController.Instance == null)
            return;
        // Registers when logged in now or earlier; OnDisable removes it under the same test.
        if (FB.IsLoggedIn || CUtils.GetPlayerFBLogined())
        {
            FireBaseGragh.RegisterListener(this, FireBaseController.Instance.GetGiftPath());
        }
    }

    private void OnDisable()
    {
        EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogined);
        EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookNeedRefreshGift, GetGiftData);

        if (FireBaseController.Instance == null)
            return;
        if (FB.IsLoggedIn || CUtils.GetPlayerFBLogined())
        {
            FireBaseGragh.RemoveListener(this, FireBaseController.Instance.GetGiftPath());
        }
    }
    void GetGiftData()
    {
        FireBaseGragh.GetJsonFormFirebaseData(
            $"androidGift/{FacebookController.FBUserID}"
            , SetGiftData);
    }
    /// <summary>
    /// Replaces the whole gift list. A null or empty result stores an empty list, so the count
    /// becomes 0 and the marker turns off on the next Update tick.
    /// </summary>
    void SetGiftData(string result)
    {
        if (result != null && result != string.Empty)
        {
            var gifts = JsonConvert.DeserializeObject<List<Gift>>(result);
            FacebookController.Gifts = gifts;
            SetInboxTips(FacebookController.Gifts.Count);
        }
        else
        {
            var gifts = new List<Gift>();
            FacebookController.Gifts = gifts;
            SetInboxTips(FacebookController.Gifts.Count);
        }
    }
    /// <summary>
    /// Runs on enable and on the login event. When logged in, it refreshes the marker flag,
    /// subscribes to the gift path and hides every not-logged-in tip; otherwise it hides the inbox
    /// object.
    /// </summary>
    void OnFBLogined()
    {
        if (FB.IsLoggedIn || CUtils.GetPlayerFBLogined())
        {
            SetInboxTips(FacebookController.Gifts.Count);
        }
        else
        {
            InboxGameObject.SetActive(false);
        }

        if (FB.IsLoggedIn || CUtils.GetPlayerFBLogined())
        {
            if (FireBaseController.Instance != null)
            {
                FireBaseGragh.RegisterListener(this, FireBaseController.Instance.GetGiftPath());
            }

            for (int i = 0; i < FacebookNotLoginTips.Length; i++)
            {
                FacebookNotLoginTips[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only records the flag; the visible change waits for Update, up to about one second later.
    /// </summary>
    private void SetInboxTips(int num)
    {
        if (num > 0)
        {
            red_dot_open = true;
        }
        else
        {
            red_dot_open = false;
        }
    }
    float timecd = 0f;

    /// <summary>
    /// Example with 0.4 s frames: timecd goes 0.4, 0.8, 1.2, then the inbox is synced and timecd
    /// resets to 0, which drops the extra 0.2 s.
    /// </summary>
    private void Update()
    {
        timecd += Time.deltaTime;
        if (timecd >= 1f)
        {
            if (InboxGameObject.activeSelf != red_dot_open)
            {
                InboxGameObject.SetActive(red_dot_open);
            }
            timecd = 0;
        }
    }

    /// <summary>
    /// The button's toggle decides the action: a button that is not toggled opens its panel, and a
    /// toggled one closes the open panel.
    /// </summary>
    public void ClickButton(int i)
    {
		Sound.instance.Play(Sound.Others.MainButton);
        if (!slideCaseButtonList[i].toggle)
        {
            ShowPanel(i);
        }
        else
        {
            HidePanel();
        }
    }

    public void HidePanel()
    {
        // Clearing Show before setting Hide keeps a Show trigger that has not yet been consumed
        // from firing after the hide.
        ani.ResetTrigger("Show");
        ani.SetTrigger("Hide");
        settingButton.SetActive(true);
        EventDispatcher.TriggerEvent(GlobalEvents.DialogOverlayHide, hideAniClip.length);

        // The range check covers calls made with nothing open, where lastCaseIndex is -1 and no
        // button status is flipped.
        if (slideCaseButtonList.Length > lastCaseIndex && lastCaseIndex >= 0)
        {
            slideCaseButtonList[lastCaseIndex].ChangeButtonStatus();
        }

        EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, true, true);

        lastCaseIndex = -1;

        MapController.instance.BlockMap(false);

        tempPanel = currentPanel;
        // Destroys the panel 0.1 s before the hide clip ends; for example, a 0.5 s clip gives a
        // 0.4 s delay.
        Timer.Schedule(this, hideAnimation.length - 0.1f, () =>
        {
            Destroy(tempPanel);
            EventDispatcher.TriggerEvent(GlobalEvents.MapAlphaChange, 1f);
        });
        FirstSceneController.instance.HidePanelAction -= HidePanel;
    }

    /// <summary>
    /// Switching straight from one panel to another flips both buttons, destroys the old panel at
    /// once without the hide animation, then builds the new one.
    /// </summary>
    public void ShowPanel(int i)
    {
        ani.ResetTrigger("Hide");
        ani.SetTrigger("Show");
        settingButton.SetActive(false);

        EventDispatcher.TriggerEvent(GlobalEvents.DialogOverlayShow, 0.2f, -1);

        slideCaseButtonList[i].ChangeButtonStatus();
        // Example: panel 1 is open and button 3 is clicked. Buttons 3 and 1 flip status, panel 1
        // is destroyed, panel 3 (or the login panel at entry 4 when logged out) is created, and
        // lastCaseIndex becomes 3.
        if (lastCaseIndex != -1)
        {
            slideCaseButtonList[lastCaseIndex].ChangeButtonStatus();
            Destroy(currentPanel);
            FirstSceneController.instance.HidePanelAction -= HidePanel;
        }

        // Button 0 opens its own panel even when logged out. The login panel is told which button
        // asked through SetFrom.
        if (!FB.IsLoggedIn && !CUtils.GetPlayerFBLogined() && i != 0)
        {

            currentPanel = Instantiate(panelPrefabList[4], SlideCase);
            currentPanel.GetComponent<FBLoginPanel>().SetFrom(i);
        }
        else
        {
            currentPanel = Instantiate(panelPrefabList[i], SlideCase);
            // Panel 2 sends no RubyBalanceSet here, while HidePanel always sends true, true.
            if (i != 2)
            {
                EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, false, true);
            }
        }

        lastCaseIndex = i;

        MapController.instance.BlockMap(true);
        EventDispatcher.TriggerEvent(GlobalEvents.MapAlphaChange, 0f);

        // Each show adds HidePanel once and each hide or switch removes it once, keeping the
        // handler count balanced.
        FirstSceneController.instance.HidePanelAction += HidePanel;
    }

    /// <summary>
    /// Coroutine that triggers each animator in turn and waits buttonAniInterval after each one.
    /// With 4 animators and 0.1 s, the last trigger fires at 0.3 s and the coroutine ends at 0.4 s.
    /// </summary>
    IEnumerator MapButtonAnimationFunc(bool isShow)
    {
        for (int i = 0; i < buttonAnimationList.Length; i++)
        {
            if (isShow)
            {
                buttonAnimationList[i].ResetTrigger("Hide");
                buttonAnimationList[i].SetTrigger("Show");
            }
            else
            {
                buttonAnimationList[i].ResetTrigger("Show");
                buttonAnimationList[i].SetTrigger("Hide");
            }
            yield return new WaitForSeconds(buttonAniInterval);
        }
    }
}
