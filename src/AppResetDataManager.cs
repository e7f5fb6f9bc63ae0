/*
 * Handles scene loads and app focus changes. It returns the app to Login and reloads config after
 * a long absence. Start stamps the current time and subscribes to sceneLoaded. Losing focus
 * restamps the time; regaining it resets if more than two hours passed. The reset reloads Login,
 * refetches server config, re-runs the daily and per-session login setup, and reloads activity
 * config. Login and PlayScene loads both call AdManager.Init, which only acts on its first call.
 */
using UnityEngine;
using System;
using WordSearchGoogle;

public class AppResetDataManager : MonoBehaviour
{
    private DateTime playergoHomeDateTime;
    void Start()
    {
        playergoHomeDateTime = System.DateTime.Now;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneWasLoaded;
    }

    private void OnSceneWasLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // Switches on the active scene's name, not on the loaded scene argument. "Map" does
        // nothing.
        switch (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
        {
            case "Map":
                break;
            case "Login":
                AppFacade.Instance.GetLocalNotificationManager().SendNotificationAWord();
                if (AppFacade.Instance.GetDataManager().ProcessData.DoFbLoginDialogShowQueueFinish)
                {
                    // The flag is cleared before the async task is reported done, so each setting
                    // reports only once.
                    AppFacade.Instance.GetDataManager().ProcessData.DoFbLoginDialogShowQueueFinish = false;
                    AppFacade.Instance.GetAsyncTaskManager().OnAsyncTaskDone("FbLoginDialogShowQueue");
                }
                AppFacade.Instance.GetAdManager().Init();
                break;
            case "PlayScene":
                // Only casual mode checks whether the app was opened from a notification.
                if ((GameMode)AppFacade.Instance.GetDataManager().LevelData.gameMode == GameMode.Casual)
                {
                    GetAppStartFrom();
                }
				AppFacade.Instance.GetAdManager().Init();
				break;
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            AppFacade.Instance.GetLocalNotificationManager().SendNotificationAWord();
            var delta = System.DateTime.Now.Subtract(playergoHomeDateTime);
            // Example: focus lost at 10:00 and regained at 12:30 gives 2.5 > 2, so data resets. A
            // gap of exactly two hours does not.
            if (delta.TotalHours > 2)
            {
                ReSetData();
            }
            ReportDataManager.Backtogame();
        }
        else
        {
            playergoHomeDateTime = System.DateTime.Now;
        }
    }

    private void ReSetData()
    {
        if (DialogController.instance.current)
        {
            DialogController.instance.current.Close();
        }
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Login");
        ServerConfigLoadUtils serverConfigLoadUtils = new ServerConfigLoadUtils();
        // The callback runs whether or not the request succeeded, since ok is not checked.
        serverConfigLoadUtils.GetServerConfig(WWWFormUtils.GetMainForm(), delegate (bool ok)
        {
            AppFacade.Instance.GetUpdateWordBankManager().CheckWordBankNeedUpdate();
            LoginPerDay.Init();
            LoginPerTime.Init();
        });
        // Activity config is reloaded right away, without waiting for the server config callback.
        ResetDataIn2Hours();
    }

    /// <summary>
    /// Same steps as ReSetData, except it does not close the open dialog first.
    /// </summary>
    public void ResetData()
    {
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Login");
        ServerConfigLoadUtils serverConfigLoadUtils = new ServerConfigLoadUtils();
        serverConfigLoadUtils.GetServerConfig(WWWFormUtils.GetMainForm(), delegate (bool ok)
        {
            AppFacade.Instance.GetUpdateWordBankManager().CheckWordBankNeedUpdate();
            LoginPerDay.Init();
            LoginPerTime.Init();
        });
        ResetDataIn2Hours();
    }

    private void ResetDataIn2Hours()
    {
        ActivitysManager aMgr = FindObjectOfType<ActivitysManager>();
        if (aMgr)
        {
            aMgr.LoadSerConfig();
        }
    }

    private void GetAppStartFrom()
    {
        var backType = IronSourceAgent.GetNotificationBackId();

        // Return values 1 to 3 open the answer dialog. Any non-zero value, including these, is
        // reported as a local notification click.
        if (backType == 1 || backType == 2 || backType == 3)
        {
            DialogController.instance.ShowDialog(DialogType.AnswerDialog);
        }
        if (backType != 0)
        {
            ReportDataManager.LocalNoticeClick();
        }
    }
}
