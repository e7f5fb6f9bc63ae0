/*
 * Drives one letter cell of the word grid: it holds the cell's letter, flags for whether the
 * letter is revealed, carries a coin or is a main cell, and plays the tweens and animator triggers
 * for each change. A revealed letter travels one of two flight paths. Animate flies the existing
 * text from TextPreviewTrans. HintAnimate flies it inside a temporary container from a given
 * transform. Both end in OnMoveToComplete and then OnScaleUpComplete, which settle the text back
 * on the cell. Coins appear through ShowCoin and are paid out through SetShown. The cell listens
 * for the pass-level shake event from Start until OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EventUtil;
using FlyWordComponent;
using UnityEngine;
using UnityEngine.UI;

public class Cell : MonoBehaviour
{
    [Header("基础参数")]
    public string letter;
    public Text letterText;
    /// <summary>
    /// Set by ShowText, ShowHint, SetShown, SetHintShown and Animate; the progress saver writes it
    /// as '1' unless isCoin is also set.
    /// </summary>
    public bool isShown;
    /// <summary>
    /// While true, the progress saver writes this cell as '2', ahead of isShown. SetShown,
    /// SetHintShown and ShowColorProgress clear it.
    /// </summary>
    public bool isCoin;
    public bool hasButterfly;
    /// <summary>
    /// ShowColorProgress fires the answer animation only on overlapping cells whose flag is true,
    /// so a shared grid position animates once.
    /// </summary>
    public bool isMain = true;
    public int cellIndex;
    public int lineIndex;
    public int row;
    public int col;
    public Image image;
    [Header("动画效果参数")] public Image star;
    public Sprite blackBoxSprite;
    public Sprite whiteBoxSprite;
    public Animator ani;
    public GameObject flyEffect;
    public GameObject downEffect;
    public GameObject multiDownEffect;
    public Image AnswerImage;
    public Image ShinkImage;

    /// <summary>
    /// Other cells at the same grid position; when this list is empty, ShowColorProgress animates
    /// this cell itself.
    /// </summary>
    public List<Cell> overLappingCell=new List<Cell>();

    public GameObject letterSpawnEffect;
    public GameObject multiHintEffect;
    public GameObject specificEffect;
    public GameObject specificSelectEffect;
    
    public RectTransform coinImageRect;
    public RectTransform AnswerImageRect;
    public RectTransform ShinkImageRect;

    public Transform TextPreviewTrans;
    //金币飞
    public GameObject rubyFly;
    public Transform rubyBalance;
    public Transform flyMidTrans;
    public Animator AnswerImageAni;
    
    /// <summary>
    /// CellPunch snaps back to this before each punch, so repeated punches do not add up.
    /// </summary>
    public Vector3 originCellLocalPosition;
    /// <summary>
    /// Target scale for the letter flight. HintAnimate records it from the text's current scale;
    /// Animate only reads it, so it must already hold the resting scale.
    /// </summary>
    public Vector3 originLetterScale;
    
    Vector3 originLetterRotation;

    /// <summary>
    /// Read by OnScaleUpComplete. Only the two-argument ShowHint changes it, so a non-normal type
    /// stays in effect for later reveals.
    /// </summary>
    private HintType _hintType = HintType.NormalHint;

    /// <summary>
    /// Assigned only by HintAnimate, to the tween that rotates the letter back upright.
    /// </summary>
    private DG.Tweening.Tweener letterTweener;
    /// <summary>
    /// Gates SpecificClick; set by ShowSpecificStatus and cleared by ExitSpecificHintStatus.
    /// </summary>
    private bool isSpecificStatus;

    //确保letterText的位置在0 0 只有在位置合适下才会使用一些效果
    private const float letterTextOffset = -1f;


    /// <summary>
    /// Runs the debug letter display before subscribing; the listener is removed again in
    /// OnDestroy.
    /// </summary>
    private void Start()
    {
        ShowLetter_TestFunc();
        EventDispatcher.AddEventListener(GlobalEvents.PassLevelItemShake,PassLevelShake);
    }

    /// <summary>
    /// The delay is per cell index, so cells with indices 0, 1, 2 and a delay of 0.15 show stars at
    /// 1.0, 1.15 and 1.3 seconds.
    /// </summary>
    public void ShowCoin(float delay)
    {
        isCoin = true;
        StartCoroutine(ShowStar(cellIndex, delay));
    }

    /// <summary>
    /// Staggers payouts by index; for example, cellIndex 3 waits 0.3 seconds. The balance is
    /// credited by 1 as soon as the star hides, without waiting for the flying copy to land.
    /// </summary>
    public IEnumerator GetCoin(int cellIndex)
    {
        yield return new WaitForSeconds(cellIndex * 0.1f);
        star.gameObject.SetActive(false);
       
        var go = Instantiate(rubyFly);
        go.transform.position = transform.position;
        go.transform.localScale = 0.5f * Vector3.one;
        // The copy moves to the balance in 0.3 seconds while it shrinks from 0.5 to 0.2. It then
        // scales to zero over 0.15 seconds and destroys itself.
        go.transform.DOMove(rubyBalance.position, 0.3f).OnComplete(() => {
            go.transform.DOScale(Vector3.zero, 0.15f).OnComplete(() => {
                Destroy(go);
            });
        });
        go.transform.DOScale(0.2f*Vector3.one,0.3f);
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(1);
        Sound.instance.Play(Sound.Others.GetCoin);
    }
    //测试功能，开启后显示每个位置的文字内容
    void ShowLetter_TestFunc()
    {
        if(DevelopmentOnly.lettershown&&!string.IsNullOrEmpty(letter))
          {
          letterText.text = letter;
           letterText.color=Color.green;
          }
    }

    /// <summary>
    /// The animator is disabled so it cannot overwrite the rotation. The rotation is reset so the
    /// 15 degree punch on z, over 3 seconds, starts from upright.
    /// </summary>
    void PassLevelShake()
    {
        ani.enabled = false;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        transform.DOPunchRotation(new Vector3(0,0,15),3f,10,1).SetEase(Ease.InOutQuad);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveEventListener(GlobalEvents.PassLevelItemShake,PassLevelShake);
    }

    //show
    public void DoSliderAnim()
    {
        AnswerImageAni.SetTrigger("ShowSlider");
        ani.SetTrigger("showbigger");
    }
    IEnumerator ShowStar(int index, float delay)
    {
        // The star appears after a fixed one-second base plus the stagger; for example, index 2
        // with delay 0.1 waits 1.2 seconds.
        yield return new WaitForSeconds(1+index * delay);
        star.gameObject.SetActive(true);
        Sound.instance.Play(Sound.Others.CoinWord);
    }

    /// <summary>
    /// Control Cell Animation When even
    /// </summary>
    public void CellShowAni()
    {
        ani.SetTrigger("Show");
        CellAssist();
    }

    /// <summary>
    /// Right Answer Animation
    /// </summary>
    /// <param name="count">Count Of Cell</param>
    public void AnswerAnimate(int count)
    {
        // The colour starts at once, and the letter flight waits count × 0.1 seconds; for example,
        // a count of 4 gives 0.4 seconds.
        ShowColor();
        StartCoroutine(AnswerAnimateCor(count * 0.1f));
    }
    IEnumerator AnswerAnimateCor(float delay)
    {
        yield return new WaitForSeconds(delay);
        Animate();
    }

    /// <summary>
    /// Find Then Animate
    /// </summary>
    public void Animate()
    {
        isShown = true;
        // The flight starts from the preview text's position and scale and ends just below the
        // cell centre.
        Vector3 beginPosition = TextPreviewTrans.position;
        letterText.color = Color.white;
        Vector3 middlePoint = CUtils.GetMiddlePoint(beginPosition, transform.position, -0.3f);
        Vector3[] waypoint = {beginPosition, middlePoint, transform.position + new Vector3(0, -0.0078125f, 0)};
        ShowText();
        // The text leaves the cell's hierarchy during the flight; OnMoveToComplete parents it back
        // to the cell.
        letterText.transform.SetParent(flyMidTrans);
        letterText.transform.position = beginPosition;
        letterText.transform.localScale = TextPreviewTrans.localScale;
        // A CatmullRom curve runs through the start, the bent middle point and the target in 0.2
        // seconds, with the scale tween running in parallel.
        letterText.transform.DOPath(waypoint, 0.2f, PathType.CatmullRom).OnComplete(OnMoveToComplete);
        letterText.transform.DOScale(originLetterScale, 0.2f);
    }

    /// <summary>
    /// Move To Target Position
    /// </summary>
    private void OnMoveToComplete()
    {
        letterText.transform.SetParent(transform);
        // The text rotates back to the rotation HintAnimate recorded, or to zero if HintAnimate
        // never ran.
        letterText.transform.DORotate(originLetterRotation, 0.1f);

        letterText.transform.SetParent(transform);
        // The letter overshoots to 1.5 times its resting scale; OnScaleUpComplete then shrinks it
        // back.
        letterText.transform.DOScale(originLetterScale * 1.5f, 0.2f).OnComplete(OnScaleUpComplete);
        // The colour change is delayed 0.1 seconds, halfway through the 0.2 second scale-up.
        Timer.Schedule(this, 0.1f, () =>
        {
                ShowColor();
        });
    }

    /// <summary>
    /// Letter Scale To Target Size
    /// </summary>
    private void OnScaleUpComplete()
    {
        letterText.transform.DOScale(originLetterScale, 0.2f);
        // The letter's own animator is turned off once it has landed, so it no longer drives the
        // text's transform.
        letterText.GetComponent<Animator>().enabled = false;

        // Only normal hints get the landing effect; multi-hints already enabled multiDownEffect in
        // HintAnimate.
        if (_hintType == HintType.NormalHint)
        {
            downEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Does not reset _hintType, so OnScaleUpComplete still sees any type set by an earlier
    /// two-argument call.
    /// </summary>
    public void ShowHint(Transform _trans)
    {
        StartCoroutine(HintAnimate(_trans, HintType.NormalHint));
        isShown = true;
    }

    public void ShowHint(Transform _trans, HintType type)
    {
        _hintType = type;
        StartCoroutine(HintAnimate(_trans, type));
        isShown = true;
    }
    public void ShowSpecificStatus()
    {
        isSpecificStatus = true;
        ActiveSpecificEffect(true);
    }

    public void ActiveSpecificEffect(bool active)
    {
        specificEffect.SetActive(active);
    }

    public void ExitSpecificHintStatus()
    {
        isSpecificStatus = false;
        ActiveSpecificEffect(false);
    }

    public void SpecificClick()
    {
        // Clicks do nothing unless ShowSpecificStatus has run and ExitSpecificHintStatus has not.
        // On absolute level 4, a SelectACell event is also fired.
        if (isSpecificStatus)
        {
            LevelMaster.instance.gamePtr._skillManager._specificHint.SpecificHintSelect(this);
            if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == 4)
            {
                EventDispatcher.TriggerEvent(GlobalEvents.SelectACell);
            }
        }
    }

    /// <summary>
    /// 显示金色的文字飞向字格
    /// </summary>
    /// <param name="_trans">文字的原始位置</param>
    /// <returns></returns>
    public IEnumerator HintAnimate(Transform _trans, HintType type = HintType.NormalHint)
    {
        // The 0.2 second wait comes before any state is read. Because isShown is set by the caller
        // right away, the cell counts as shown during the wait.
        yield return new WaitForSeconds(0.2f);
        Vector3 beginPosition = _trans.position;

        letterText.color = Color.white;

        //每次显示文字格之前将他的自身状态初始化，会放在最开始的位置

        originLetterScale = letterText.transform.localScale;
        // The resting scale and rotation are captured before the text is spun and enlarged, so the
        // later tweens and OnMoveToComplete can restore them.
        originLetterRotation = letterText.transform.localEulerAngles;

        Vector3 middlePoint = CUtils.GetMiddlePoint(beginPosition, transform.position, -0.3f);

        // The path starts at the middle point because the container is placed there first; the
        // letter rides the container rather than moving itself.
        Vector3[] waypoint = { middlePoint, transform.position + new Vector3(0, -0.0078125f, 0)};
        ShowText();
        // Temporary parent that carries the letter and the effect along the path; it is destroyed
        // 0.8 seconds later.
        GameObject toGo=new GameObject("toGO");
        var toGoTransform = toGo.transform;
        toGoTransform.SetParent(transform);
        toGoTransform.localScale=Vector3.one;
        toGoTransform.position = middlePoint;
        
        letterText.transform.SetParent(toGoTransform);
        letterText.transform.position = toGoTransform.position;
        
        // The letter jumps to upside-down at double scale, then over 0.3 seconds turns back to
        // zero rotation while scaling to 1.2 times its resting scale.
        letterText.transform.DORotate(new Vector3(0,0,-180),0);
        letterText.transform.localScale = Vector3.one*2f;
        toGo.transform.DOPath(waypoint, 0.3f, PathType.Linear,PathMode.Full3D).OnComplete(OnMoveToComplete);
        
        
        GameObject tempEffectGo;
        if (type != HintType.NormalHint)
        {
            tempEffectGo=multiHintEffect;
            multiDownEffect.SetActive(true);
        }
        else
        {
            tempEffectGo = flyEffect;
        }
        // The effect is moved back under the cell before the container is destroyed; otherwise
        // Destroy would remove it together with its parent.
        Timer.Schedule(this, 0.8f, () =>
        {
            if (tempEffectGo!= null)
            {
                tempEffectGo.transform.SetParent(transform);
                tempEffectGo.SetActive(false);
            }
            
            Destroy(toGo);
        });
        letterText.transform.DOScale(originLetterScale * 1.2f, 0.3f);
        letterTweener = letterText.transform.DORotate(new Vector3(0, 0, 0), 0.3f);

        tempEffectGo.SetActive(true);
        tempEffectGo.transform.position = transform.position;
        tempEffectGo.transform.SetParent(toGoTransform);
        // The effect sits at the container's origin, pushed 100 units back on z.
        tempEffectGo.transform.localPosition = Vector3.zero-new Vector3(0,0,100);
        tempEffectGo.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 显示的时候肯定会用到show
    /// </summary>
    public void SetShown(int cellIndex = 0)
    {
        isShown = true;
        // isCoin is cleared before the payout starts, so a second call cannot credit the same coin
        // twice.
        if (isCoin)
        {
            isCoin = false;
            StartCoroutine(GetCoin(cellIndex));
        }
    }
    
    /// <summary>
    /// Set Shown When Show Hint
    /// </summary>
    public void SetHintShown()
    {
        isShown = true;
        // A hinted letter removes the coin star without crediting anything.
        if (isCoin)
        {
            isCoin = false;
            star.gameObject.SetActive(false);
        }
    }

    public void ShowText()
    {
        isShown = true;
        letterText.text = letter;
    }

    public void HideText()
    {
        letterText.text = string.Empty;
    }

    public void ShowColorProgress()
    {
        // With overlaps, only main overlapping cells animate, and this cell animates only if it is
        // in its own list. The coin is dropped without payout either way.
        if (overLappingCell.Count==0)
        {
            AnswerImageAni.SetTrigger("Show");
        }
        else
        {
            for (int i = 0; i < overLappingCell.Count; i++)
            {
                if (overLappingCell[i].isMain)
                {
                    overLappingCell[i].AnswerImageAni.SetTrigger("Show");
                }
            }
        }
     
        isCoin = false;
        star.gameObject.SetActive(false);
        letterText.DOColor(Color.white, 0.5f);
    }

    public void ShowColor()
    {
        AnswerImageAni.SetTrigger("Show");
        letterText.DOColor(Color.white, 0.5f);
    }

    /// <summary>
    /// 单个字格的的晃动（在单词正确前的提示单词格
    /// </summary>
    /// <param name="isHorizontal">true 表明是横着放置的cell，在下方提示单词格处</param>
    public void CellPunch(bool isHorizontal = true)
    {
        // Punches 5 units along the chosen axis for 1 second, with vibrato 10, elasticity 1 and
        // snapping.
        transform.localPosition = originCellLocalPosition;
        if (isHorizontal)
        {
            transform.DOPunchPosition(new Vector3(5, 0, 0), 1, 10, 1, true);
        }
        else
        {
            transform.DOPunchPosition(new Vector3(0, 5, 0), 1, 10, 1, true);
        }
    }

    private void CellAssist()
    {
        // When the console's assist flag is on, the answer letter is shown in green.
        if (ConsoleManager._instacne.ShowAssistAnswer)
        {
            letterText.text = letter;
            letterText.color=Color.green;
        }
    }
}
