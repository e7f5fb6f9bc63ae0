/*
 * Shows the player's life count and the countdown to the next life. Lives regenerate one per 30
 * minutes, up to five, and LatestLifeTime marks the start of the running countdown. On Start,
 * CalculateTimeDisplay credits lives earned while away. After that, Update refreshes every 30
 * frames and adds a life when the countdown ends. The LifeCountChange event triggers an immediate
 * refresh, and ReduceButtonClick spends a life.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LifeComponent : MonoBehaviour
{

    public Text lifeCountText;
    public Text timeDisplay;

    const string MaxLabel = "MAX";
    TimeSpan timeSpanDisplay;

    TimeSpan addLifeSpan = new TimeSpan(0, 30, 0);

    /// <summary>
    /// Starting at 30 makes the first Update refresh at once, replacing the text Init wrote.
    /// </summary>
    int framecount = 30;

    void Start()
    {
        Init();

        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.LifeCountChange, SetLifeCount);
    }

    private void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.LifeCountChange, SetLifeCount);
    }

    void SetLifeCount()
    {
        Debug.LogError("OnLifeCountChanged");
        lifeCountText.text = AppFacade.Instance.GetDataManager().PlayerData.LifeCount.ToString();
        SetTimeDisplay();
    }

    void Init()
    {
        timeSpanDisplay = CalculateTimeDisplay();
        int lifecount = AppFacade.Instance.GetDataManager().PlayerData.LifeCount;
        lifeCountText.text = lifecount.ToString();

        if (lifecount >= 5)
        {
            timeDisplay.text = MaxLabel;
        }
        else
        {
            // This is TimeSpan's default text form, and the first Update rewrites it as minutes
            // and seconds.
            timeDisplay.text = timeSpanDisplay.ToString();
        }
    }

    //不用每帧写入
    void Update()
    {
        if (framecount >= 30)
        {
            framecount = 0;
            SetTimeDisplay();
        }
        framecount++;
    }

    void SetTimeDisplay()
    {
        if (AppFacade.Instance.GetDataManager().PlayerData.LifeCount < 5)
        {
            // Example: with LatestLifeTime 12 minutes ago, 18 minutes remain and the text reads
            // 18:00. The span stays under 30 minutes, so minutes and seconds are enough.
            timeSpanDisplay = AppFacade.Instance.GetDataManager().PlayerData.LatestLifeTime + addLifeSpan - DateTime.Now;

            // When time runs out a life is added and the next countdown starts where this one
            // ended. The countdown text is only redrawn on a later refresh.
            if (timeSpanDisplay <= TimeSpan.Zero)
            {
                // Each refresh adds at most one life, so several overdue lives are added one per
                // refresh.
                AppFacade.Instance.GetDataManager().PlayerData.LifeCount++;
                AppFacade.Instance.GetDataManager().PlayerData.LatestLifeTime += addLifeSpan;
                lifeCountText.text = AppFacade.Instance.GetDataManager().PlayerData.LifeCount.ToString();
            }
            else
            {
                timeDisplay.text = string.Format("{0:D2}:{1:D2}", timeSpanDisplay.Minutes, timeSpanDisplay.Seconds);
            }
        }
        else
        {
            timeDisplay.text = MaxLabel;
        }
    }

    /// <summary>
    /// Adds one life for each full 30 minutes since LatestLifeTime, up to five lives, and keeps the
    /// remainder. For example, 75 minutes adds 2, sets LatestLifeTime to 15 minutes ago, and returns
    /// 15 minutes.
    /// </summary>
    TimeSpan CalculateTimeDisplay()
    {
        DateTime latestLifeTime = AppFacade.Instance.GetDataManager().PlayerData.LatestLifeTime;
        TimeSpan timespan = DateTime.Now - latestLifeTime;

        int n = 0;
        while (timespan >= addLifeSpan)
        {
            timespan -= addLifeSpan;
            n++;
        }
        // Lives earned beyond five are dropped.
        AppFacade.Instance.GetDataManager().PlayerData.LifeCount = Math.Min(AppFacade.Instance.GetDataManager().PlayerData.LifeCount + n, 5);
        // Rebasing by the remainder keeps LatestLifeTime plus 30 minutes on the moment of the next
        // life.
        AppFacade.Instance.GetDataManager().PlayerData.LatestLifeTime= DateTime.Now - timespan;

        return addLifeSpan - timespan;
    }

    public void ReduceButtonClick()
    {
        if (AppFacade.Instance.GetDataManager().PlayerData.LifeCount <= 0)
        {
            return;
        }

        // At five lives no countdown runs, so spending a life starts a fresh 30 minutes. Below
        // five the running countdown continues.
        if (AppFacade.Instance.GetDataManager().PlayerData.LifeCount >= 5)
        {
            AppFacade.Instance.GetDataManager().PlayerData.LatestLifeTime = DateTime.Now;
        }

        lifeCountText.text = --AppFacade.Instance.GetDataManager().PlayerData.LifeCount + string.Empty;

        SetTimeDisplay();
    }
}
