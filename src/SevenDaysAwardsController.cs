/*
 * Runs the seven-day login reward panel. Awake reads the current day from the GetGiftDay
 * preference and hides the shared settings and score UI. Start sets each WeekItem's state from
 * that day, then a scheduled callback enables an eased auto-scroll that Update advances until the
 * scrollbar reaches that day's stop value. ShowGift applies the chosen reward, and Close hides the
 * reward overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EventUtil;

public class SevenDaysAwardsController : MonoBehaviour
{
    public List<WeekItem> Days;
    public List<Sprite> day, cards, boxs;
    public Scrollbar scrollbar;
    public Button closeBtn;
    public int index;
    public int[] awards;
    private bool canMove;
    public static SevenDaysAwardsController Instance;
    public Animator[] animsSeal;
    public GameObject showHint, coin;
    /// <summary>
    /// Scrollbar stop positions for days 0 to 6; index picks the one that brings that day into
    /// view.
    /// </summary>
    private float[] values ={ 0, 0.17f ,0.33f, 0.49f, 0.64f, 0.8f ,0.95f};
    /// <summary>
    /// Initial scroll span, set on the first moving frame; it stays -1 until then.
    /// </summary>
    private float distance = -1;
    public Text CoinCount;
    public Sprite[] shows;
    public Image ShowImage;
    public AnimationCurve curve;

    void Awake()
    {
        PlayerPrefs.SetString("Dialy", "true");
        Instance = this;
        canMove = false;
        scrollbar.value = 1;

        // PlayerPrefs.GetInt yields 0 when the key is missing, so a first run starts on day 0.
        index = PlayerPrefs.GetInt("GetGiftDay");
        GetComponent<Canvas>().worldCamera = Camera.main;
        UnityReportData.Daily7DayPopup();
        TogetherCanvasController.instance.settingBtn.SetActive(false);
        TogetherCanvasController.instance.scorePart.SetActive(false);
    }

    private void Start()
    {
        // Today's item is claimable and the next one shows as tomorrow; earlier days get the seal,
        // the award and the played seal animation in place of the box and icon.
        for (int i = 0; i < Days.Count; i++)
        {
            if (i == index)
            {
                Days[i].SetStates(DayState.Claim);
            }
            else if (i == index + 1)
            {
                Days[i].SetStates(DayState.Tomorrow);
            }
            else if (i < index)
            {
                Days[i].SetStates(DayState.None);
                Days[i].Seal.gameObject.SetActive(true);
                Days[i].GiftBox.gameObject.SetActive(false);
                Days[i].Award.SetActive(true);
                Days[i].Icon.gameObject.SetActive(false);
                if (i < animsSeal.Length)
                {
                    animsSeal[i].SetBool("IsPlay", true);
                }
            }
            else
            {
                Days[i].SetStates(DayState.None);
            }
        }

        // The callback enables scrolling only if the bar is still above today's stop value; an
        // index of 7 or more leaves it off.
        Timer.Schedule(this, 2, () =>
         {
             if (index < values.Length)
             {
                 if (scrollbar.value > values[index])
                 {
                     canMove = true;
                 }
             }
         });
        Close();
    }

    private void Update()
    {
        if (canMove)
        {
            if (index < values.Length)
            {
                if (scrollbar.value > values[index])
                {
                    if (distance <= 0)
                    {
                        distance = scrollbar.value - values[index];
                    }
                    // A new coroutine is started on each moving frame; it applies one step and
                    // ends.
                    StartCoroutine(ViewController());
                }
                else
                {
                    canMove = false;
                }
            }
            else
            {
                canMove = false;
            }
        }
    }

    IEnumerator ViewController()
    {
        // Each call moves the bar by one step. The curve is evaluated at the fraction of the
        // initial span still left, running from 1 down toward 0, then scaled by 0.02 with 0.005
        // added. For index 2 starting from value 1, distance is 0.67, so the first step is
        // curve(1) × 0.02 + 0.005.
        float step = curve.Evaluate((scrollbar.value - values[index]) / distance) * 0.02f + 0.005f;
        scrollbar.value -= step;
        yield return null;
    }

    void CloseBtnOnClick()
    {
        PlayerPrefs.SetString("Dialy", "false");

        Destroy(this.gameObject);
        TogetherCanvasController.instance.settingBtn.SetActive(true);
        if(CUtils.GetDays()>=2 && !CPlayerPrefs.GetBool("GetFacebookLoginGift",false) && PlayerPrefs.GetString("Dialy").Equals("false"))
        {
            DialogController.instance.ShowDialog(DialogType.FBSignIn);
        }
    }

    public void ShowGift(string type, int count = 0)
    {
        showHint.SetActive(true);
        showHint.GetComponent<Image>().DOFade(0.7f, 0.5f);
        // Any type other than Coin or Hint only shows the overlay and records the reward time.
        if (type.Equals("Coin"))
        {
            CoinCount.gameObject.SetActive(true);
            CoinCount.text = count.ToString();
            CurrencyController.CreditBalance(count);
            ShowImage.sprite = shows[1];
            UnityReportData.Daily7dayGift(type, count.ToString(), index.ToString());
        }
        else if (type.Equals("Hint"))
        {
            CoinCount.gameObject.SetActive(false);
            CPlayerPrefs.SetBool("HintHalf", true);
            DateTime dt = DateTime.Now;
            CPlayerPrefs.SetString("GetHintHalfTime", dt.ToString());
            MonoSingleton<DataManager>.Instance.PlayerData.AddHintHalfTime(1, 0);
            EventDispatcher.TriggerEvent(GlobalEvents.AddHintHalfTime);
            ShowImage.sprite = shows[0];
            UnityReportData.Daily7dayGift(type, count.ToString(), index.ToString());
        }

        CPlayerPrefs.SetString("DailyRewardTime", DateTime.Now.ToString());
    }

    public void Close()
    {
        showHint.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {

    }
}
