/*
 * Lists the bonus words found in the current level, shows progress toward the current target and
 * its coin reward, and enables claiming once progress reaches the target. A claim subtracts the
 * target from progress and moves the target to the next tier: first, then second, then third, then
 * normal. It then flies ten coins to the balance, credits the reward during the flight, refreshes
 * the display and closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExtraWordDialog : Dialog
{
    public Text BonusWordListText;
    public Text ProgressText;
    public Text RewardCoinText;
    public Button ClaimButton;
    public Image SlideFillImage;
    public RectTransform WordAreaRect;
    public Animator CoinsAni;
    public GameObject BonusWordEffect;
    public Transform coins;
    public GameObject rubyFly;

    /// <summary>
    /// Local copies of the player's progress and target, used for the display.
    /// </summary>
    int ProgressCount = 0;
    int TargetCount = 0;

    List<string> extraWords = new List<string> ();
    /// <summary>
    /// This initial value is replaced in InitCountData by the reward for the current tier.
    /// </summary>
    int reward = 25;

    // Use this for initialization
    protected override void Start () {
        base.Start ();
        Debug.LogError (AppFacade.Instance.GetDataManager ().SourceData.extraWordData.SecondTargetCount + "   here is the online config");
        InitWords ();
        InitCountData ();
    }

    void InitWords () {
        var World = AppFacade.Instance.GetDataManager ().LevelData.CurrentWorld;
        var Subworld = AppFacade.Instance.GetDataManager ().LevelData.CurrentSubWorld;
        var Level = AppFacade.Instance.GetDataManager ().LevelData.CurrentLevel;

        extraWords = AppFacade.Instance.GetDataManager ().PlayerData.GetExtraWords (World, Subworld, Level).ToList<string> ();

        string content = string.Empty;

        // The height allows 50 units per word plus one extra row. For example, 3 words give a
        // height of 200.
        WordAreaRect.sizeDelta = new Vector2 (0, 50 * (extraWords.Count + 1));

        if (extraWords.Count != 0) {
            foreach (var item in extraWords) {
                // Capitalises the first letter and lowercases the rest, so "cAT" becomes "Cat".
                content += item.Substring (0, 1).ToUpper () + item.Substring (1).ToLower ();
                content += '\n';
            }
        }

        BonusWordListText.text = content;
    }

    void InitCountData () {
        ProgressCount = AppFacade.Instance.GetDataManager ().PlayerData.ExtraProgress;

        TargetCount = AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget;

        // A missing "extra_target" key, or a stored target of zero, starts the player on the first
        // tier's target.
        if (!CPlayerPrefs.HasKey ("extra_target")) {
            AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstTargetCount;
            TargetCount = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstTargetCount;
        }

        if (AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget == 0) {
            AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstTargetCount;
            TargetCount = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstTargetCount;
        }

        // The reward follows the tier whose count equals the target. The checks run in order, so
        // if two tiers share a count the earlier one wins.
        if (TargetCount == AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstTargetCount) {
            reward = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstReward;
        } else if (TargetCount == AppFacade.Instance.GetDataManager ().SourceData.extraWordData.SecondTargetCount) {
            reward = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.SecondReward;
        } else if (TargetCount == AppFacade.Instance.GetDataManager ().SourceData.extraWordData.ThirdTargetCount) {
            reward = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.ThirdReward;
        } else {
            reward = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.NormalReward;
        }

        RewardCoinText.text = "+" + reward.ToString ();

        CheckClaimButton ();

        // The float cast avoids integer division. For example, 3 / 5 gives a fill of 0.6.
        SlideFillImage.fillAmount = (float) ProgressCount / TargetCount;

        ProgressText.text = ProgressCount.ToString () + '/' + TargetCount.ToString ();
    }

    void CheckClaimButton () {
        // Reads PlayerData directly rather than the local copies.
        var AreFilled = AppFacade.Instance.GetDataManager ().PlayerData.ExtraProgress >= AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget;

        CoinsAni.SetBool ("Full", AreFilled);

        ClaimButton.interactable = AreFilled;

        BonusWordEffect.SetActive (AreFilled);
    }

    public void ClickClaimButton () {
        var TargetNum = AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget;
        // Leftover progress carries over. With progress 7 and target 5, progress becomes 2.
        AppFacade.Instance.GetDataManager ().PlayerData.ExtraProgress -= TargetNum;

        if (TargetNum == AppFacade.Instance.GetDataManager ().SourceData.extraWordData.FirstTargetCount) {
            AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.SecondTargetCount;
        } else if (TargetNum == AppFacade.Instance.GetDataManager ().SourceData.extraWordData.SecondTargetCount) {
            AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.ThirdTargetCount;
        } else {
            AppFacade.Instance.GetDataManager ().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager ().SourceData.extraWordData.NormalTargetCount;
        }

        EventUtil.EventDispatcher.TriggerEvent (GlobalEvents.ClaimBonusWordReward);

        // The reward is passed as an argument before InitCountData changes the field, so the
        // amount credited is the reward of the tier just claimed.
        StartCoroutine (CoinsFly (reward));

        // Refreshes the texts, fill and button for the new target and reward.
        InitCountData ();

        ReportDataManager.GetExtraWordReward (TargetNum + string.Empty);

        Sound.instance.Play (Sound.Others.ExtraGet);
    }

    IEnumerator CoinsFly (int reward) {
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        Vector3 middlePoint = XUtils.GetMiddlePoint (coins.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = new Vector3[3] {
            coins.position,
            middlePoint,
            rubyBalance.position
        };

        // Ten coins go out with delays of 0.06 + 0.01·i seconds, about 1.05 s in all. The credit
        // at i == 5 comes after six waits, about 0.51 s in.
        for (int i = 0; i < 10; i++) {
            GameObject gameObj = GameObject.Instantiate<GameObject> (rubyFly);
            // Removal is handed to RubyFly's DelayDestroy. The path itself lasts 1 second.
            gameObj.GetComponent<RubyFly> ().DelayDestroy (1);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 0.2f * Vector3.one;
            Sound.instance.Play (Sound.Others.GetCoin);

            gameObj.transform.DOScale (0.2f, 0.3f);
            gameObj.transform.DOPath (waypoints, 1f, PathType.Linear, PathMode.Sidescroller2D, 10);
            yield return new WaitForSeconds (0.06f + 0.01f * i);
            if (i == 5) {
                AppFacade.Instance.GetDataManager ().CurrencyData.CreditBalance (reward);
            }

        }

        // Runs after the last wait, while the later coins may still be on their paths.
        this.Close ();
    }
}
