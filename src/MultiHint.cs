/*
 * Drives the multi-hint button, which reveals one hidden cell in every answer not yet found.
 * InitStatus, CheckRemainCount and CheckHintHalfStatus sync the button with skill data: the lock
 * tint, the free-use counter or coin price, and whether the half-price countdown runs.
 * MultiHintClick pays with free uses first and coins second, marks the cells and hands them to the
 * game. HintHalfComp polls CheckHintHalf, which ends the sale once its time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiHint : HintBase
{
    
    public LevelMaster _levelMaster;
    public Transform _hintTrans;
    public GameObject _hintClickEffect;
    public Text _hint_Cost;
    private Dictionary<int, List<Cell>> cellsDictionary;
    private List<int> answerHasFindIndex;
    private int _hintCount = 0;
    public Color unlockColor;
    public Image unlockImage;
    public Image hintImage;
    private List<Cell> tempCellList = new List<Cell>();

    public override void InitStatus()
    {
        base.InitStatus();
        int cost = AppFacade.Instance.GetDataManager().SkillData.MultiHintCost;
        _hint_Cost.text = cost.ToString();
        _hintHalfComp.hintCost = cost;
        if (!AppFacade.Instance.GetDataManager().SkillData.MultiHintUnlock)
        {
            unlockImage.enabled = true;
            hintImage.color = unlockColor;
        }

        int remainCount = AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount;
        // With no free uses left the button falls back to its coin display; otherwise it shows the
        // counter.
        if (remainCount < 1)
        {
            WithoutRemainCountStatus();
        }
        else
        {
            InitRemainCount();
        }
    }

    private void InitRemainCount()
    {
        _coinsObject.SetActive(false);
        if (AppFacade.Instance.GetDataManager().SkillData.MultiHintUnlock)
        {
            _remainCount.text = AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount.ToString();
        }
        else
        {
            _skillCountObject.SetActive(false);
        }
    }

    private void WithoutRemainCountStatus()
    {
        // Coins are shown only once the skill is unlocked; the counter is hidden either way, and
        // the half-price countdown may be switched on.
        if (AppFacade.Instance.GetDataManager().SkillData.MultiHintUnlock)
        {
            _coinsObject.SetActive(true);
        }
        else
        {
            _coinsObject.SetActive(false);
        }
        
        _skillCountObject.SetActive(false);
        CheckHintHalfStatus();
    }

    /// <summary>
    /// A positive free-use count swaps the coin price for the counter; with zero nothing is shown
    /// or hidden and only the price text is refreshed.
    /// </summary>
    public void CheckRemainCount()
    {
        int remainCount = AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount;
        if (remainCount > 0)
        {
            _skillCountObject.SetActive(true);
            _remainCount.text = remainCount.ToString();
            _coinsObject.SetActive(false);
        }
        int cost = AppFacade.Instance.GetDataManager().SkillData.MultiHintCost;
        _hintHalfComp.hintCost = cost;
        _hint_Cost.text = cost.ToString();
    }

    public void CheckHintHalfStatus()
    {
        int remainCount = AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount;
        // The countdown component is only ever enabled here; it turns itself off through
        // HideHintHalf once CheckHintHalf finds the sale over.
        if (AppFacade.Instance.GetDataManager().SkillData.IsMultiHintHalfTime() && remainCount < 1)
        {
            _hintHalfComp.enabled = true;
        }
        int cost = AppFacade.Instance.GetDataManager().SkillData.MultiHintCost;
        _hint_Cost.text = cost.ToString();
        _hintHalfComp.hintCost = cost;
    }

    public void MultiHintClick()
    {
        HintPayType payType = HintPayType.COSTCOINS;
        // A locked skill opens the guide dialog and returns before any charge, report or sound.
        if (!AppFacade.Instance.GetDataManager().SkillData.MultiHintUnlock)
        {
            DialogController.instance.ShowDialog(DialogType.MultiHintGuideDialog);
            return;
        }
        int coins = AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance;
        int cost = AppFacade.Instance.GetDataManager().SkillData.MultiHintCost;
        // SALE only labels the report; the cost read above is used unchanged for both the check
        // and the debit.
        if (AppFacade.Instance.GetDataManager().SkillData.IsMultiHintHalfTime())
        {
            payType = HintPayType.SALE;
        }
        _hint_Cost.text = cost.ToString();
        tempCellList.Clear();
        // Affordable when the balance covers the cost or any free use remains; below, free uses
        // are spent first even when coins would suffice.
        if (coins >= cost || AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount > 0)
        {
            cellsDictionary = _levelMaster.gamePtr.GetCellsDictionary();
            answerHasFindIndex = _levelMaster.gamePtr.GetAnswerHasFindIndex();
            _hintCount++;
            _hintClickEffect.SetActive(true);
            Timer.Schedule(this, 2.0f, () =>
            {
                _hintClickEffect.SetActive(false);
            });
            // Keys are read as 0 to Count-1, one per answer. For each answer index not yet found,
            // the first cell without isShown gets the hint. For example, with three answers and
            // answer 1 found, one cell each of answers 0 and 2 is revealed.
            for (var i = 0; i < cellsDictionary.Count; i++)
            {
                if (!answerHasFindIndex.Contains(i))
                {
                    foreach (Cell tmp in cellsDictionary[i])
                    {
                        if (!tmp.isShown)
                        {
                            tmp.ShowHint(_hintTrans, HintType.MultiHint);
                            tmp.SetHintShown();
                            tempCellList.Add(tmp);
                            break;
                        }
                    }
                }
            }
            // A free use is spent whenever any remain, tagging the report FREE; dropping to zero
            // switches the button to its coin display.
            if (AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount > 0)
            {
                payType = HintPayType.FREE;
                AppFacade.Instance.GetDataManager().SkillData.RemoveMultiHintCount(1);
                int remainCount = AppFacade.Instance.GetDataManager().SkillData.MultiHintRemainCount;
                if (remainCount < 1)
                {
                    WithoutRemainCountStatus();
                }
                _remainCount.text = remainCount.ToString();
            }
            else
            {
                AppFacade.Instance.GetDataManager().CurrencyData.DebitBalance(cost);
            }
            // The game is notified only when at least one cell was revealed.
            if (tempCellList.Count > 0)
            {
                _levelMaster.gamePtr.HintCellOpt(tempCellList);
            }
            ReportDataManager.PostUseHint_new( AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString(),"hint3");
            ReportDataManager.GamePlayBtnHintMulti(tempCellList.Count, payType);
        }
        else
        {
            // Not affordable: sets the shop_open_hint flag; free-tagged players may get a
            // promotion dialog, and the shop opens when no promotion was shown.
            CPlayerPrefs.SetBool("shop_open_hint", true);
            bool hasShowPromoteDialog = false;
            bool isFreeUser = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag.Equals(PlayerTagEnum.user_free.ToString());
            if (isFreeUser)
            {
               hasShowPromoteDialog = PromoteController.Instance.ShowPromoteDialog();
            }
            if (!hasShowPromoteDialog)
            {
                DialogController.instance.ShowDialog(DialogType.Shop); 
            }
           
            ReportDataManager.FirstNoCoin();
        }
        // Played on both the paid and the unaffordable paths, but not for a locked skill.
        Sound.instance.Play(Sound.Others.MultiHint);
    }
    /// <summary>
    /// Remaining sale time is the stored end time minus now. While it is positive the badge stays.
    /// Otherwise the full cost is restored, the countdown disables itself and the stored end time
    /// is cleared. The returned span, negative once expired, is what HintHalfComp prints.
    /// </summary>
    public override TimeSpan CheckHintHalf()
    {
        DateTime currentTime = DateTime.Now;
        DateTime multiTime = AppFacade.Instance.GetDataManager().SkillData.MultiHintHalfTime;
        TimeSpan halfTime = multiTime.Subtract(currentTime);
        if (halfTime.TotalSeconds > 0)
        {
            _hintHalfComp.ShowHintHalf();
        }
        else
        {
            int cost = AppFacade.Instance.GetDataManager().SkillData.MultiHintCost;
            _hintHalfComp.hintCost = cost;
            _hint_Cost.text = cost.ToString();
            _hintHalfComp.HideHintHalf();
            AppFacade.Instance.GetDataManager().SkillData.ClearMultiHintHalfTime();
        }

        return halfTime;
    }
}
