/*
 * Drives a month calendar for daily challenges: a grid of day cells with per-day stars, a today
 * cell that becomes either a Play button or a star badge, and a row of stones unlocked by the
 * total star count. Start collects the cell texts, star holders and stone labels, sizes the
 * per-cell arrays, and then draws the month and the stones; ReActive redraws both when the screen
 * returns. monthNum is the offset from the current month, changed by NestMonth and LastMonth and
 * read by GetShowMonth. A persisted day key gates play, and DoGetStarEffect animates newly won
 * stars into the total while the exit button is locked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class DailySelectController : BaseController
{
    private static DailySelectController _instance = null;
    /// <summary>
    /// Found lazily with FindObjectOfType on first access and then cached; it stays null while no
    /// instance is in the scene.
    /// </summary>
    public static DailySelectController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DailySelectController>();
            }
            return _instance;
        }
    }

    //底部返回
    public UnityEngine.UI.Button exitButton;

    public Text[] texts;
    public GameObject textcontent;
    public GameObject Imagecontent;
    private int year;
    private int month;
    private int day;
    /// <summary>
    /// Per-cell day number and in-month flag (1 = shown month, 0 = neighbouring month), resized in
    /// Start to one entry per cell text.
    /// </summary>
    private int[] currentmonth = new int[0];
    private int lastMonthDays;
    private int[] currentMonthColor = new int[0];
    /// <summary>
    /// Set by CheckStone; ClickStone treats stone indices 0 to unlockStones − 1 as unlocked.
    /// </summary>
    private int unlockStones = 0;
    private bool isShowingStoneToast;
    private DateTime currentDateTime;
    /// <summary>
    /// Month offset from the current date: 0 is this month and −1 is last month. No bound is
    /// applied in either direction.
    /// </summary>
    private int monthNum;
    /// <summary>
    /// Index 0 is empty so that DateTime.Month (1–12) indexes the name directly.
    /// </summary>
    private string[] monthName = new string[]
    {
        string.Empty,
        "January",
        "February",
        "March",
        "April",
        "May ",
        "June ",
        "July",
        "August ",
        "September",
        "October ",
        "November",
        "December"
    };
    /// <summary>
    /// Stone display names by position; CheckStone writes one onto each unlocked stone's label.
    /// </summary>
    private string[] stoneNames = new string[]
{
        "Deer",
        "Fox",
        "Bear",
        "Coyote",
        "Eagle",
        "Lizard",
        "Owl",
        "Beaver",
        "Wolf",
        "Cougar",
        "Rabbit",
        "Elk",
        "Squirrel",
        "Horse",
        "Otter",
        "Spider",
        "Buffalo",
        "Frog",
        "Raven",
        "Hawk",
        "Moose",
        "Dolphine",
        "Crane",
        "Dragonfly",
        "Orca",
        "Ram",
        "Snake",
        "Thunderbird",
        "Turtle",
        "Shark"
};
    public Text monthNameText;
    public GameObject curser;
    public Sprite[] Today_zero_one_two_three;
    /// <summary>
    /// Filled in Start with each calendar cell's star holder; the default size of 42 sets how many
    /// cells are read from Imagecontent.
    /// </summary>
    public Transform[] starsTransform = new Transform[42];
    public GameObject PlayButtonGameObject;
    public Image TodayGameObject;
    public Text AllstarsText;
    public CanvasGroup StoneUnlockToast;
    public GameObject StoneGameObject;
    public Text[] stoneTexts;

    public Sprite CurrentClickSprite;
    public int CurrentClickNum;
    public GameObject FlyStarGameObject;

    private void Start()
    {
        texts = textcontent.GetComponentsInChildren<Text>();
        stoneTexts = new Text[StoneGameObject.transform.childCount];
        for (int i = 0; i < starsTransform.Length; i++)
        {
            starsTransform[i] = Imagecontent.transform.GetChild(i).GetChild(0);
        }
        for (int i = 0; i < StoneGameObject.transform.childCount; i++)
        {
            stoneTexts[i] = StoneGameObject.transform.GetChild(i).Find("Text").GetComponent<Text>();
        }
        // The per-cell arrays must be sized before GetShowMonth, whose coroutine writes one entry
        // per cell text.
        currentmonth = new int[texts.Length];
        currentMonthColor = new int[texts.Length];
        GetShowMonth();
        CheckStone();

        SetPlayerLogin();
    }

    private void SetPlayerLogin()
    {
        int playerLoginNum = CPlayerPrefs.GetInt("PlayerLogin_Daily", 0);
        // The key is Year × 365 + DayOfYear and is only ever raised, so a stored key from a later
        // day is left as it is.
        if (DateTime.Now.Year * 365 + DateTime.Now.DayOfYear > playerLoginNum)
        {
            CPlayerPrefs.SetInt("PlayerLogin_Daily", DateTime.Now.Year * 365 + DateTime.Now.DayOfYear);
        }
    }

    public bool GetCanPlay()
    {
        int playerLoginNum = CPlayerPrefs.GetInt("PlayerLogin_Daily", 0);
        // Because Start stores today's key, this returns false only when the stored key is larger
        // than today's, for example after the device clock was moved back.
        if (DateTime.Now.Year * 365 + DateTime.Now.DayOfYear >= playerLoginNum)
        {
            return true;
        }
        return false;
    }



    public override void ReActive()
    {
        BetaLog.Log.Info("DailySelectController ReActive");
        GetShowMonth();
        CheckStone();
    }

    public override void CloseNeedDo()
    {
    }

    void CheckStone()
    {
        int stars = CUtils.DailyChallengeStarts;
        AllstarsText.text = stars.ToString();
        int unlockstone = stars / 25;

        // Tiers: under 5 stars gives no stone, 5–14 gives one, 15–24 gives two, and from 25 on it
        // is stars / 25 + 2. For example, 60 stars gives 60 / 25 = 2, so 4 stones, and 25 stars
        // gives 3.
        if (stars < 5)
        {
            unlockstone = 0;
        }
        else if (stars >= 5 && stars < 15)
        {
            unlockstone = 1;
        }
        else if (stars >= 15 && stars < 25)
        {
            unlockstone = 2;
        }
        else if (stars >= 25)
        {
            unlockstone = stars / 25;
            unlockstone = unlockstone + 2;
        }

        unlockStones = unlockstone;
        for (int i = 0; i < stoneTexts.Length; i++)
        {
            // Stone i is unlocked when i < unlockstone. Locked stones keep their current label
            // text and get a grey, half-transparent image.
            if (i <= unlockstone - 1)
            {
                stoneTexts[i].text = stoneNames[i];
                stoneTexts[i].transform.parent.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                stoneTexts[i].transform.parent.Find("Image").GetComponent<Image>().color = new Color(200f / 255f, 200f / 255f, 200f / 255f, 0.5f);
            }
        }
    }

    void GetShowMonth()
    {
        // AddMonths clamps the day to the target month's length, so only the year and month matter
        // for paging; day is today's date only when monthNum is 0, which is the only case that
        // reads it.
        currentDateTime = System.DateTime.Now.AddMonths(monthNum);
        year = currentDateTime.Year;
        month = currentDateTime.Month;
        day = currentDateTime.Day;
        monthNameText.text = monthName[month];
        // Length of the month before the shown one, used to number the leading cells; showing
        // March of a non-leap year gives 28.
        lastMonthDays = DateTime.DaysInMonth(currentDateTime.AddMonths(-1).Year, currentDateTime.AddMonths(-1).Month);

        StartCoroutine(GetSelfDate(year, month, this.lastMonthDays));
    }

    IEnumerator GetSelfDate(int year, int month, int lastedMonthDays)
    {
        int days = DateTime.DaysInMonth(year, month);
        DateTime firstday = new DateTime(year, month, 1);
        // DayOfWeek counts Sunday as 0, so the grid's first column is Sunday and the first
        // dayofweek cells belong to the previous month.
        int dayofweek = (int)firstday.DayOfWeek;
        yield return null;
        for (int i = 0; i < texts.Length; i++)
        {
            // Example: a 30-day month that starts on Wednesday (3) after a 31-day month. Cells 0–2
            // show 29, 30 and 31, cell 3 shows 1, cell 32 shows 30, and cell 33 starts the next
            // month at 33 − 3 + 1 − 30 = 1.
            if (i >= dayofweek)
            {
                if (i - dayofweek + 1 <= days)
                {
                    currentmonth[i] = i - dayofweek + 1;
                    currentMonthColor[i] = 1;
                    // Only cells of the shown month display stars, read from the saved results for
                    // that date.
                    SetStarNums(starsTransform[i], CUtils.GetDailyStars(year, month, currentmonth[i]), true);
                }
                else
                {
                    currentmonth[i] = i - dayofweek + 1 - days;
                    currentMonthColor[i] = 0;
                    SetStarNums(starsTransform[i], 0, false);
                }
            }
            else
            {
                currentmonth[i] = lastedMonthDays - dayofweek + i + 1;
                currentMonthColor[i] = 0;
                SetStarNums(starsTransform[i], 0, false);
            }
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].text = currentmonth[i].ToString();
            if (currentMonthColor[i] == 0)
            {
                texts[i].color = Color.gray;
            }
            else if (monthNum== 0&&currentmonth[i] == day)
            {
                // Today is highlighted only on the unpaged month. The cursor is reparented under
                // today's cell as its first sibling, so it is drawn behind that cell's content.
                // Its 0.9 scale undoes the zero scale set while paging away.
                texts[i].color = Color.white;
                curser.transform.localScale = Vector3.one * 0.9f;
                curser.transform.SetParent(starsTransform[i].transform.parent,false);
                curser.transform.localPosition=new Vector3(0f,20f,0f);
                curser.transform.SetSiblingIndex(0);
                // A day that was already played shows its stars in the badge; an unplayed day
                // shows Play unless GetCanPlay refuses.
                if (CUtils.IsDailyPlayed(year, month, currentmonth[i]))
                {
                    SetTodayState(false);
                    SetTodayStars(TodayGameObject, CUtils.GetDailyStars(year, month, currentmonth[i]));
                }
                else
                {
                    if (GetCanPlay())
                    {
                        SetTodayState(true);
                    }
                    else
                    {
                        SetTodayState(false);
                    }
                }
            }
            else
            {
                texts[i].color = Color.black;
                if (monthNum != 0)
                {
                    // Paging away hides the cursor by setting its scale to zero rather than
                    // deactivating it.
                    curser.transform.localScale = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Shows either the Play button with its parent's background image or the today badge, never
    /// both.
    /// </summary>
    void SetTodayState(bool yeOrNo)
    {
        PlayButtonGameObject.transform.parent.GetComponent<Image>().enabled = yeOrNo;
        PlayButtonGameObject.SetActive(yeOrNo);
        TodayGameObject.gameObject.SetActive(!yeOrNo);
    }
    public void NestMonth()
    {
        // Each page turn redraws the whole grid; the stones are not redrawn.
        monthNum++;
        GetShowMonth();
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public void LastMonth()
    {
        monthNum--;
        GetShowMonth();
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    /// <summary>
    /// Enabled cells show their first nums stars; disabled cells show none, so a grey cell drops
    /// the stars it showed for another month.
    /// </summary>
    private void SetStarNums(Transform starTrans, int nums, bool enable)
    {
        if (enable)
        {
            for (int i = 0; i < starTrans.childCount; i++)
            {
                if (i < nums)
                {
                    starTrans.GetChild(i).GetChild(0).GetComponent<Image>().enabled = true;
                }
                else
                {
                    starTrans.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < starTrans.childCount; i++)
            {
                starTrans.GetChild(i).GetChild(0).GetComponent<Image>().enabled = false;
            }
        }
    }

    private void SetTodayStars(Image starImage, int nums)
    {
        MapDailyTodayStars mdts = starImage.GetComponent<MapDailyTodayStars>();
        // The badge is updated only when it carries a MapDailyTodayStars component; otherwise
        // nothing happens.
        if(mdts)
        {
            mdts.ShowStars(nums);
        }
    }
    public void PlayClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        ReportDataManager.playerClickPlay();
        CUtils.PlayerFirstPlayDaily();
        // The mode is set before the scene load, which replaces the current scene because it uses
        // Single mode.
        AppFacade.Instance.GetDataManager().LevelData.gameMode = LevelData.GameMode.Daily;
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("DailyGameScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
        ReportDataManager.PlayerPlayDaily();

    }
    /// <summary>
    /// Stars go on today, whichever month the calendar was paged to when Play was tapped.
    /// </summary>
    public void PlayerWinThisLevel()
    {
        DateTime dateTime = DateTime.Now;
        // Needs a DailyProgressBar in the loaded scenes; its current star count is stored through
        // CUtils.SetDailyStars under today's date.
        CUtils.SetDailyStars(dateTime.Year, dateTime.Month, dateTime.Day, FindObjectOfType<DailyProgressBar>().GetCurrentStars());
        GlobalGameValue.instance.isDailyLevel = false;
    }

    public void ClickBack()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        MyCanvasController.instance.ShowCanvas(MyCanvasType.Home);
    }
    public void ClickStone(int num)
    {
        // num is a zero-based stone index; any index at or beyond unlockStones counts as locked
        // and shows the toast instead of the dialog.
        if (num > unlockStones - 1)
        {
            if (isShowingStoneToast)
            {
                return;
            }
            // The toast fades in over 0.3 s, holds for 2 s and fades out over 0.3 s, and the flag
            // blocks new toasts for that whole 2.6 s.
            isShowingStoneToast = true;
            StoneUnlockToast.DOFade(1f, 0.3f).OnComplete(() =>
            {
                StoneUnlockToast.DOFade(0f, 0.3f).SetDelay(2f).OnComplete(() =>
                {
                    isShowingStoneToast = false;
                });

            });
        }
        else
        {
            // The clicked stone's sprite and index are stored in public fields before the stone
            // dialog opens.
            CurrentClickSprite = stoneTexts[num].transform.parent.Find("Image").GetComponent<Image>().sprite;
            CurrentClickNum = num;
            DialogController.instance.ShowDialog(DialogType.StoneDialog);
            Sound.instance.PlayButton(Sound.Button.Default);
        }
    }

    IEnumerator DoGetStarEffects(int stars)
    {
        // The total is first lowered by the new stars and is set back to the saved total as each
        // star lands, so it appears to count up. This parses whatever AllstarsText holds, which
        // CheckStone fills with a number.
        AllstarsText.text = (int.Parse(AllstarsText.text) - stars).ToString();
        yield return new WaitForSeconds(1f);
        // One star spawns every 0.3 s at the today badge's children pos1, pos2 and so on, so the
        // badge needs a pos child for each star. Each star waits 1 s, flies for 1 s to the image
        // beside the total, and is destroyed when it arrives.
        for (int i = 0; i < stars; i++)
        {
            yield return new WaitForSeconds(0.3f);
            GameObject go = Instantiate(FlyStarGameObject);
            go.transform.SetParent(TodayGameObject.transform, false);
            go.transform.position = TodayGameObject.transform.Find("pos" + (i + 1)).position;
            go.transform.DOMove(AllstarsText.gameObject.transform.parent.Find("Image").position, 1f).SetDelay(1f).OnComplete(() =>
             {
                 Destroy(go);
                 AllstarsText.text = CUtils.DailyChallengeStarts.ToString();
             });

        }

        // The timer is scheduled after the last spawn, so with 3 stars the exit button unlocks at
        // 1 + 3 × 0.3 + 2 = 3.9 s. That is when the last star, spawned at 1.9 s, lands.
        Timer.Schedule(this, 2f, () =>
        {
            exitButton.interactable = true;
        });
    }
    public void DoGetStarEffect(int stars)
    {
        // The exit button stays locked until the coroutine's timer unlocks it.
        exitButton.interactable = false;
        StartCoroutine(DoGetStarEffects(stars));
    }
    private void OnDestroy()
    {
        // Clears the shared flag that marks the daily map as showing.
        StaticUI.Instance.isMapDailyShowing = false;
    }
}
