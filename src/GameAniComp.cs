/*
 * Groups the HUD slide animations used at level start and when the win dialog opens. Each part is
 * an AnimationStatus that can be snapped in or out at once or animated. animationList holds the
 * main pieces, and the score and ruby balance are handled on their own. GameStartOpt animates the
 * list and the ruby balance in, and the score only for the last level or Daily mode.
 * WinDialogPopupOpt slides the list out, hides the word region and pan, and fades in the win mask.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameAniComp : MonoBehaviour
{  
    public AnimationStatus[] animationList;
    public AnimationStatus scoreAnimation;
    public AnimationStatus rubyBalanceAnimation;

    public float animationInterval;


    public GameObject wordRegion;
    public GameObject pan;
    public RawImage _winMask;


    public void SlideOptAtOnce(bool isIn)
    {

        if (isIn)
        {
            for (int i = 0; i < animationList.Length; i++)
            {
                animationList[i].ShowAtOnce();
            }
        }
        else
        {
            for (int i = 0; i < animationList.Length; i++)
            {
                animationList[i].HideAtOnce();
            }
        }
    }

    public void HandleSlideOpt(bool show, float delay = 0f)
    {
        if (show)
        {
            // Each piece is snapped out first, so its show animation always starts from the hidden
            // position.
            for (int i = 0; i < animationList.Length; i++)
            {
                animationList[i].HideAtOnce();
                animationList[i].GameStartShow();

            }
        }
        else
        {
            for (int i = 0; i < animationList.Length; i++)
            {
                animationList[i].GameFinishHide();
            }
        }
    }

    public void RubyBalanceSlideAtOnce(bool isIn)
    {
        if (isIn)
        {
            rubyBalanceAnimation.ShowAtOnce();
        }
        else
        {
            rubyBalanceAnimation.HideAtOnce();
        }
    }

    public void HandleRubyBalanceSlide(bool show, float delay = 0f)
    {
        if (show)
        {
            rubyBalanceAnimation.HideAtOnce();
            rubyBalanceAnimation.GameStartShow();
        }
        else
        {
            rubyBalanceAnimation.GameFinishHide();
        }
    }

    public void ScoreSlideAtOnce(bool isIn)
    {
        if (isIn)
        {
            scoreAnimation.ShowAtOnce();
        }
        else
        {
            scoreAnimation.HideAtOnce();
        }
    }

    public void HandleScoreSlide(bool show, float delay = 0f)
    {
        if (show)
        {
            scoreAnimation.HideAtOnce();
            scoreAnimation.GameStartShow();
        }
        else
        {
            scoreAnimation.GameFinishHide();
        }
    }

    public void WinDialogPopupOpt()
    {
        HandleSlideOpt(false);
        wordRegion.SetActive(false);
        pan.SetActive(false);

        // The mask is enabled before fading to 0.4 alpha over 0.2 seconds, because a disabled
        // RawImage does not draw.
        _winMask.enabled = true;
        _winMask.DOFade(0.4f, 0.2f);
    }

    public void GameStartOpt()
    {
        HandleSlideOpt(true, 0);

        RubyBalanceSlideAtOnce(false);
        HandleRubyBalanceSlide(true, 0);

        // In other modes the score is left as it was, neither snapped nor animated.
        if (AppFacade.Instance.GetDataManager().LevelData.IsLastLevel() || AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
        {
            ScoreSlideAtOnce(false);
            HandleScoreSlide(true, 0);
        }
    }
}
