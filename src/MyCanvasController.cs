/*
 * Switches between full-screen canvases, with one canvas current at a time. ShowCanvas by type
 * looks the canvas up in baseCanvas, hides the current one, and shows the new one either animated
 * or at once. It also toggles the shared setting button, which is hidden only on the daily screen.
 */
using System;
using System.Collections.Generic;
using EventUtil;
using UnityEngine;

public class MyCanvasController : MonoBehaviour
{
    /// <summary>
    /// stack of canvases being shown
    /// </summary>
    public Stack<MyCanvas> canvases = new Stack<MyCanvas>();

    /// <summary>
    /// contain all canvases
    /// </summary>
    public MyCanvas[] baseCanvas;

    public Action onDialogOpened;

    public Action onDialogClosed;

    public static MyCanvasController _instance;
    /// <summary>
    /// Cached after the first FindObjectOfType lookup.
    /// </summary>
    public static MyCanvasController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MyCanvasController>();
            }
            return _instance;
        }
    }

    [HideInInspector]
    public MyCanvas current;
    public void ShowCanvas(MyCanvasType type, bool atOnce = false)
    {
        MyCanvas canvas = GetCanvas(type);

        ShowCanvas(canvas, atOnce);
        if (type == MyCanvasType.Daily)
        {
            TogetherCanvasController.instance.HideSettingButton();
        }
        else 
        {
            TogetherCanvasController.instance.ShowSettingButton();
        }
    }

    public void ShowCanvas(MyCanvas canvas, bool atOnce = false)
    {
        // Before the first call current is null, so nothing is hidden. Showing the canvas that is
        // already current calls Hide and then Show on it.
        if (current!=null)
        {
            current.Hide();
        }
        current = canvas;
        if (atOnce)
        {
            current.ShowAtOnce();
        }
        else
        {
            current.Show();
        }
    }

    public CanvasGroup TogetherCanvas;
    public GameObject rubyBalance;
    public GameObject ScevenDayPrefab;
    public GameObject LuckyWheelprefab;

    public void SetRubyBalanceShow(bool isShow)
    {
        rubyBalance.SetActive(isShow);
    }

    public MyCanvasType GetCurrentCanvasType()
    {
        // Throws a NullReferenceException until a ShowCanvas call has set current.
        return current.canvasType;
    }

    public MyCanvas GetCanvas(MyCanvasType type)
    {
        // baseCanvas must be ordered by the enum's integer values, and each lookup stamps the type
        // onto the entry.
        MyCanvas canvas = baseCanvas[(int)type];
        canvas.canvasType = type;
        return canvas;
    }


    void Start()
    {
        AppFacade.Instance.GetLocalNotificationManager().SendAnswerNotification();
    }

    public void DailyReward()
    {

    }

    /// <summary>
    /// Shows the daily reward if one is due; true when a reward dialog opened. DailyReward opens
    /// none.
    /// </summary>
    public bool TryShowDailyReward()
    {
        DailyReward();
        return false;
    }

    public void DailyRewardDelayShow(float delay)
    {
        // Invoke finds the method by its name, so renaming DailyReward silently stops this call.
        Invoke("DailyReward", delay);
    }

    void OperateOldUserScore()
    {
        ScoreController.Instance.CountLastScore();
        CPlayerPrefs.SetBool("OperateOldUserScore", true);
    }
}
