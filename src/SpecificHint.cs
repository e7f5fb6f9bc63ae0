/*
 * Drives the letter-picking hint. A click dims the board, highlights the cells not yet shown and
 * blocks line drawing; the player then picks a cell, and confirming reveals that cell and pays for
 * it. SpecificHintClick opens the mode when the player can pay by coins, by a remaining free use
 * or through guided free time; otherwise it routes to a promotion or the shop. isActive and the
 * shared isSpecialHintShowing flag track whether the mode is open, and CancelSpecificStatus undoes
 * every visual and input change. The other methods keep the cost, remaining-count and half-price
 * display in step with the skill data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;


public class SpecificHint : HintBase
{
    public LevelMaster _levelMaster;
    public Transform specificHintPack;
    public Transform wordRegion;
    public GameObject _confirmBox;

    public RawImage _rawImage;
    public RawImage _rawImageslice;

    public Text _chooseALetter;
    public Text _hint_Cost;

    public Material HighLightMaterial;

    public Transform _hintTrans;

    public GameObject SpecificHintEffect;

    /// <summary>
    /// While true, confirming spends nothing and the No button does not close the mode. It is set
    /// in InitStatus and cleared when the mode closes on absolute level 4.
    /// </summary>
    public bool freeTime;

    /// <summary>
    /// Set by SpecificHintSelect. The confirm box that leads to YesButtonClick is shown only there,
    /// after this is assigned.
    /// </summary>
    private Cell selectedCell;
    /// <summary>
    /// Read from the game when the mode opens. Selection and cancel reuse it to clear effects on
    /// the same cells.
    /// </summary>
    private List<Cell> cellsHad;

    /// <summary>
    /// Kept so that each new fade kills the running one first, and the fade-in and fade-out never
    /// fight over the overlay alpha.
    /// </summary>
    private Tweener rawImageFadeTween;

    public bool isActive ;
    private int _hintCount ;

    public override void InitStatus()
    {
        base.InitStatus();
        // Absolute level 4 is the guided level: the first time it is played the hint is free.
        freeTime = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == 4 && AppFacade.Instance.GetDataManager().LevelData.IsLastLevel();
    
        int _specificHintCost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost;
        _hintHalfComp.coinCost.text = _specificHintCost.ToString();
        _hintHalfComp.hintCost = _specificHintCost;

          int remainCount = AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount;
        // For example, with 0 uses left the coin price shows and the half-price window is checked;
        // with 2 left, "2" shows and the coin price is hidden.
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
         _remainCount.text = AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount.ToString();
         _coinsObject.SetActive(false);
    }

   private void WithoutRemainCountStatus()
   {
            _coinsObject.SetActive(true);
           _skillCountObject.SetActive(false);
       CheckHintHalfStatus();
   }

   public void CheckRemainCount()
   {
       int remainCount = AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount;
       // Only a positive count switches back to the count display. At zero the current display is
       // left as it is, while the cost is refreshed in both cases.
       if (remainCount > 0)
       {
           _remainCount.text = remainCount.ToString();
           _skillCountObject.SetActive(true);
           _coinsObject.SetActive(false);
       }

       int cost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost;
       _hintHalfComp.hintCost = cost;
       _hint_Cost.text = cost.ToString();
   }

   public void CheckHintHalfStatus()
   {
       int remainCount = AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount;
       // The sale display turns on only when a half-price window is open and no free uses remain,
       // because a free use is spent before coins.
       if (AppFacade.Instance.GetDataManager().SkillData.IsSpecificHintHalfTime() && remainCount < 1)
       {
           _hintHalfComp.enabled = true;
               _hintHalfComp.ShowHintHalf();
       }else
       {
            _hintHalfComp.enabled = false;
       }

          int  specificHintCost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost;
      _hint_Cost.text = specificHintCost.ToString();
       _hintHalfComp.hintCost = specificHintCost;
   }
    
    public void YesButtonClick()
    {
        // The pay type starts as coins, becomes SALE inside a half-price window, and becomes FREE
        // when a remaining use is spent.
        HintPayType payType = HintPayType.COSTCOINS;
        StatusHighLight(false);
        Sound.instance.PlayButton(Sound.Button.Default);
        int _hintCost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost;
        if (AppFacade.Instance.GetDataManager().SkillData.IsSpecificHintHalfTime())
        {
            payType = HintPayType.SALE;
        }

         // In free time nothing is spent and the pay type stays COSTCOINS or SALE. Otherwise a
         // remaining use is spent before coins. For example, with 1 use left the count drops to 0,
         // the button switches to the coin display and FREE is reported.
         if (!freeTime)
        {
        if (AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount > 0)
        {
                payType = HintPayType.FREE;
            AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount-- ;
            int remainCount = AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount;

                if (remainCount < 1)
                {
                    WithoutRemainCountStatus();
                }
                _remainCount.text = remainCount.ToString();
            }else{
        AppFacade.Instance.GetDataManager().CurrencyData.DebitBalance(_hintCost);
        }
        }

        ReportDataManager.GamePlayBtnHintConfirm(payType);        
        ReportDataManager.Hint2_teach_confirm();
        Sound.instance.Play(Sound.Others.Usehint, 1);
        // The cell is revealed, marked and passed to the game before the mode closes, because
        // closing resets every cell's hint status.
        selectedCell.ShowHint(_hintTrans, HintType.SpecificHint);
        selectedCell.SetHintShown();
        LevelMaster.instance.gamePtr.HintCellOpt(selectedCell);
        CancelSpecificStatus();
    }

    public void NoButtonClick()
    {
          StatusHighLight(false);
        Sound.instance.PlayButton(Sound.Button.Default);
        // During guided free time the No button leaves the mode open, so the player stays in it
        // until they confirm.
        if (freeTime)
        {
            return;
        }
        CancelSpecificStatus();
    }

    private void CancelSpecificStatus()
    {
       StatusHighLight(false);
        // Closing on absolute level 4 ends the guide and the free use, whether the close came from
        // confirm, cancel or the back key.
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == 4)
        {
            LevelMaster.instance.userGuide.InitUserGuide(PlayLogic.UserGuid.GuideType.None);
            freeTime = false;
        }

        if (selectedCell != null)
        {
             selectedCell.specificSelectEffect.SetActive(false);
        }

        isActive = false;
        _levelMaster.gamePtr._pan.lineDrawer.canControl = true;
        _chooseALetter.enabled = false;
        
        SpecificHintEffect.SetActive(false);
        _rawImage.enabled = false;
        // A fade-in still running is killed and the overlay is set to the fade-in's target alpha,
        // so the fade-out starts from the same darkness.
        if (rawImageFadeTween != null)
        {
            rawImageFadeTween.Kill(false);
            _rawImageslice.SetColorAlpha(0.588f); //半透明黑色
            _rawImageslice.enabled = true;
        }
        // The overlay is disabled only when the fade-out completes, so it stays on screen until
        // then.
        rawImageFadeTween = _rawImageslice.DOFade(0, 0.8f).OnComplete(() =>
        {
            _rawImageslice.enabled = false;
        });

        _confirmBox.SetActive(false);

        // Clearing the material reverts the highlight that SpecificHintClick applied to these same
        // cells.
        foreach (var _cell in cellsHad)
        {
            _cell.ExitSpecificHintStatus();
            _cell.image.material = null;
        }

        MonoSingleton<StaticUI>.Instance.isSpecialHintShowing = false;
    }

    public void SpecificHintClick()
    {
        StatusHighLight(true);

        // A click while the mode is already open closes it.
        if (isActive)
        {
            isActive = false;
            CancelSpecificStatus();
            return;
        }

        var _currentBalance = AppFacade.Instance.GetDataManager().CurrencyData.CurrentBalance;;
        int _specificHintCost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost;
        // Any one way to pay opens the mode. For example, with a balance of 50 and a cost of 100
        // it still opens if one free use remains or during free time; otherwise the shop path
        // runs.
        if (_currentBalance >= _specificHintCost || AppFacade.Instance.GetDataManager().SkillData.SpecificHintRemainCount > 0 || freeTime)
        {
            isActive = true;
            _chooseALetter.enabled = true;
            _levelMaster.gamePtr._pan.lineDrawer.canControl = false;
            {
                _rawImage.enabled = true;
                if (rawImageFadeTween != null)
                {
                    rawImageFadeTween.Kill(false);
                    _rawImageslice.SetColorAlpha(0);
                    _rawImageslice.enabled = false;
                }
                _rawImageslice.enabled = true;
                rawImageFadeTween = _rawImageslice.DOFade(0.588f, 0.3f);
            }
            SpecificHintEffect.SetActive(true);
            cellsHad = _levelMaster.gamePtr.GetCellsHad();
            foreach (var cell in cellsHad)
            {
                // Only cells not yet shown become choices.
                if (!cell.isShown)
                {
                    cell.ShowSpecificStatus();
                    cell.image.material = HighLightMaterial;
                }
            }
            Sound.instance.Play(Sound.Others.SpecificHint, 1);
            ReportDataManager.PostUseHint_new(AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel.ToString(),"hint2");
            MonoSingleton<StaticUI>.Instance.isSpecialHintShowing = true;
        }
        else
        {
            // The preference flag is set before any dialog opens. Free-tagged players get the
            // promotion first, and see the shop only when the promotion does not show.
            CPlayerPrefs.SetBool("shop_open_hint",true);
            bool showPromote = false;
            bool isFreeUser =  AppFacade.Instance.GetDataManager().BusinessData.PlayerTag.Equals(PlayerTagEnum.user_free.ToString());
            if(isFreeUser)
            {
                showPromote = PromoteController.Instance.ShowPromoteDialog();
            }
            if(!showPromote)
            {
                DialogController.instance.ShowDialog(DialogType.Shop);
            }
            Sound.instance.PlayButton(Sound.Button.Default);
        }

        ReportDataManager.GamePlayBtnHintSpecific();
    }

    /// <summary>
    /// Returns the time left in the half-price window. A positive span keeps the sale shown; zero
    /// or less restores the full price, hides the sale and clears the stored end time.
    /// </summary>
    public override TimeSpan CheckHintHalf()
    {
        DateTime _nowDate = DateTime.Now;
        DateTime _targetDate = AppFacade.Instance.GetDataManager().SkillData.SpecificHintHalfTime;
        TimeSpan timeDiff = _targetDate.Subtract(_nowDate);
        if (timeDiff.TotalSeconds > 0)
        {
            _hintHalfComp.ShowHintHalf();
        }else
        {
            //Stop the half timer and show normal price.
            int specificHintCost = AppFacade.Instance.GetDataManager().SkillData.SpecificHintCost;
            _hintHalfComp.hintCost = specificHintCost;
            _hint_Cost.text = specificHintCost.ToString();
            _hintHalfComp.HideHintHalf();
            AppFacade.Instance.GetDataManager().SkillData.ClearSpecificHintHalfTime();        
        }
        return timeDiff;
    }

    /// <summary>
    /// Moves both transforms between LevelMaster's prior and base UI groups: true keeps them above
    /// the dimmed overlay, false returns them.
    /// </summary>
    private void StatusHighLight(bool isHighLight)
    {
        if (isHighLight)
        {
            _levelMaster.JoinPriorUIGroup(wordRegion);
            _levelMaster.JoinPriorUIGroup(specificHintPack);

        }
        else
        {
            _levelMaster.JoinBaseUIGroup(wordRegion);
            _levelMaster.JoinBaseUIGroup(specificHintPack);
        }
    }

    /// <summary>
    /// Clears the previous pick's highlight and the effect on every candidate, then marks the new
    /// cell and shows the confirm box. Picking another cell just moves the selection.
    /// </summary>
    public void SpecificHintSelect(Cell cell)
    {
        if (selectedCell != null)
        {
             selectedCell.specificEffect.SetActive(true);
             selectedCell.specificSelectEffect.SetActive(false);
        }

        foreach (var _cell in cellsHad)
        {
            _cell.ActiveSpecificEffect(false);
        }
        _chooseALetter.enabled = false;
        selectedCell = cell;
        cell.specificEffect.SetActive(false);
        cell.specificSelectEffect.SetActive(true);
        _confirmBox.SetActive(true);

        cell.ShowSpecificStatus();
        Sound.instance.Play(Sound.Others.SpecificChangeCell, 1);

    }

    private void OnDestroy()
    {
        // A hint still open when its scene ends (the game going back to Login) clears the flag, so
        // the back key of the next scenes, and the next level's hint, do not act on it.
        if (isActive)
        {
            MonoSingleton<StaticUI>.Instance.isSpecialHintShowing = false;
        }
    }

         void Update()
     {
         // Escape closes the mode only while the shared flag says it is open and no user guide is
         // showing.
         if (MonoSingleton<StaticUI>.Instance.isSpecialHintShowing && Input.GetKeyDown(KeyCode.Escape) && !MonoSingleton<StaticUI>.Instance.isUserGuideShowing)
         {
            CancelSpecificStatus();
         }
     }
}
