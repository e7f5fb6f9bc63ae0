/*
 * Drives the single-hint button, which reveals one hidden cell of the first unfound answer that
 * still has one. The setup and refresh methods mirror the multi-hint button: the free-use counter
 * or coin price, and the half-price countdown. HintClick spends a free use before coins, hands the
 * cell to the game and reports the use. CheckHintHalf ends the sale once its stored end time
 * passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NormalHint : HintBase
{
    public LevelMaster _levelMaster;
    public Transform _hintTrans;
    public Text _hint_Cost;
    private Dictionary<int, List<Cell>> cellsDictionary;
    private List<int> answerHasFindIndex;
    private int _hintCount = 0;

    public override void InitStatus()
    {
        base.InitStatus();
        int cost = AppFacade.Instance.GetDataManager().SkillData.NormalHintCost;
        _hint_Cost.text = cost.ToString();
        _hintHalfComp.hintCost = cost;
        int remainCount = AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount;
        if (remainCount < 1)
        {
            WithoutRemainCountStatus();
        }
        else
        {
            InitRemainCount();
        }
    }
    
    /// <summary>
    /// The counter object is left as it is; only its text is set and the coin price hidden.
    /// </summary>
    private void InitRemainCount()
    {
        _remainCount.text = AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount.ToString();
        _coinsObject.SetActive(false);
    }

    private void WithoutRemainCountStatus()
    {
        // There is no lock check here, so the coin price always shows. CheckHintHalf runs first,
        // so an expired sale's badge and stored time are cleared before CheckHintHalfStatus reads
        // the sale state.
        _coinsObject.SetActive(true);
        _skillCountObject.SetActive(false);
        CheckHintHalf();
        CheckHintHalfStatus();
    }
    
    public void CheckRemainCount()
    {
        int remainCount = AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount;
        if (remainCount > 0)
        {
            _remainCount.text = remainCount.ToString();
            _skillCountObject.SetActive(true);
            _coinsObject.SetActive(false);
        }
        int cost = AppFacade.Instance.GetDataManager().SkillData.NormalHintCost;
        _hintHalfComp.hintCost = cost;
        _hint_Cost.text = cost.ToString();
    }

    public void CheckHintHalfStatus()
    {
        int remainCount = AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount;
        // Enables the countdown only while the sale is on and no free uses remain; disabling is
        // left to HideHintHalf.
        if (AppFacade.Instance.GetDataManager().SkillData.IsHintHalfTime() && remainCount < 1)
        {
            _hintHalfComp.enabled = true;
        }
        int cost = AppFacade.Instance.GetDataManager().SkillData.NormalHintCost;
        _hint_Cost.text = cost.ToString();
        _hintHalfComp.hintCost = cost;
    }

    public void HintClick()
    {
        HintPayType payType = HintPayType.COSTCOINS;
        int coins = AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance;
        int onecost = AppFacade.Instance.GetDataManager().SkillData.NormalHintCost;
        if (AppFacade.Instance.GetDataManager().SkillData.IsHintHalfTime())
        {
            payType = HintPayType.SALE;
        }
        // Affordable when the balance covers one hint or a free use remains; SALE only tags the
        // report, and onecost is charged as read.
        if (coins >= onecost || AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount > 0)
        {
            cellsDictionary = _levelMaster.gamePtr.GetCellsDictionary();
            answerHasFindIndex = _levelMaster.gamePtr.GetAnswerHasFindIndex();
            _hintCount++;
            Cell hintCell = null;
            // Scans answers in index order and hints the first unshown cell of the first unfound
            // answer that has one, then stops the outer loop, so at most one cell is revealed. For
            // example, with answer 0 found and answer 1 fully shown, the first unshown cell of
            // answer 2 is hinted.
            for (int i = 0; i < cellsDictionary.Count; i++)
            {
                if (!answerHasFindIndex.Contains(i))
                {
                    foreach (Cell tmp in cellsDictionary[i])
                    {


                        if (!tmp.isShown)
                        {
                            hintCell = tmp;
                            break;
                        }
                    }

                }
                if (hintCell != null)
                {
                    hintCell.ShowHint(_hintTrans, HintType.NormalHint);
                    hintCell.SetHintShown();
                    _levelMaster.gamePtr.HintCellOpt(hintCell);
                    break;
                }
            }

            if (AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount > 0)
            {
                payType = HintPayType.FREE;
                // Decrements the stored count in place and uses the new value; reaching zero
                // switches the button to its coin display.
                int remainCount = --AppFacade.Instance.GetDataManager().SkillData.NormalHintRemainCount;
                if (remainCount < 1)
                {
                    WithoutRemainCountStatus();
                }
                _remainCount.text = remainCount.ToString();
            }
            else
            {
                AppFacade.Instance.GetDataManager().CurrencyData.DebitBalance(onecost);
            }
            // Reports the balance read before the debit and the unit cost, on free uses as well.
            AuditAnalys.PlayerConsume(coins.ToString(), onecost.ToString());
            ReportDataManager.PostUseHint_new( AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString(),"hint1");
            Sound.instance.Play(Sound.Others.Usehint);
            ReportDataManager.PlaySceneHintButtonClick(payType);
            PlayerInfoUtils.usehint_All++;
        }
        else
        {
            // Not affordable: the same flag, promotion and shop fallback as the multi-hint button,
            // with a plain button sound instead of the hint sound.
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
            Sound.instance.PlayButton(Sound.Button.Default);

        }
    }

    /// <summary>
    /// Remaining sale time is the stored end time minus now. While it is positive the badge stays;
    /// otherwise the full cost is restored, HintHalfComp disables itself and the stored time is
    /// cleared. The returned span is what HintHalfComp prints.
    /// </summary>
    public override TimeSpan CheckHintHalf()
    {
        DateTime currentTime = DateTime.Now;
        DateTime normalTime = AppFacade.Instance.GetDataManager().SkillData.HintHalfTime;
        TimeSpan halfTime = normalTime.Subtract(currentTime);
        if (halfTime.TotalSeconds > 0)
        {
            _hintHalfComp.ShowHintHalf();
        }
        else
        {
            int cost = AppFacade.Instance.GetDataManager().SkillData.NormalHintCost;
            _hintHalfComp.hintCost = cost;
            _hint_Cost.text = cost.ToString();
            _hintHalfComp.HideHintHalf();
            AppFacade.Instance.GetDataManager().SkillData.ClearHintHalfTime();
        }

        return halfTime;
    }
}
