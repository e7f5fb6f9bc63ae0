/*
 * Schedules the game's local reminders and then reports that they were set up.
 * SendNotificationAWord runs three schedulers in a fixed order: a coin reminder one day out, a
 * daily-puzzle reminder at the next 13:00, and three answer reminders for the unlocked level. Each
 * one passes an id, a delay, the same 16200 value, the game title, body text, a tag and a heading
 * to LocalNotification.SendNotification. The answer scheduler catches its own errors, so a failure
 * there still lets the report run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地通知管理
/// <para>Schedules the game's reminders: free coins tomorrow (301), the daily puzzle at 13:00 (401
/// when today's is not played, else 101) and an answer of the unlocked level after 2, 3 and 4 days
/// (1-3; a launch from these opens the answer dialog).</para>
/// </summary>
public class LocalNotificationManager : MonoBehaviour
{
    public void SendNotificationAWord()
    {
        SendNotification_Online();
        SendNotification_Daily();
        SendAnswerNotification();
        ReportDataManager.InitLocalNotification();
    }

    /// <summary>
    /// The word is the first answer not yet found in the unlocked level.
    /// </summary>
    public void SendAnswerNotification()
    {
        try
        {
            DataManager dataManager = AppFacade.Instance.GetDataManager();
            // An unlocked index outside these lists throws, and the catch below then skips the
            // answer reminders.
            GameLevel gameLevel = dataManager.WordData.WordInfo.worldlist[dataManager.LevelData.UnlockedWorld].subworldlist[dataManager.LevelData.UnlockedSubWorld].gamelevellist[dataManager.LevelData.UnlockedLevel];
            // Answers are stored encrypted as one '|'-separated string, so they are decrypted and
            // then split.
            List<string> answers = XUtils.BuildListFromString<string>(DESEncrypt.DesDecrypt(gameLevel.answers), '|');
            string[] progress = dataManager.LevelData.LevelProgress;
            // An empty answer list throws here. The first answer is kept when progress is shorter
            // than the answers or no entry is unfound.
            string word = answers[0];
            if (progress.Length >= answers.Count)
            {
                for (int i = 0; i < progress.Length && i < answers.Count; i++)
                {
                    // An entry containing '0' or '2' counts as not found. For example, progress
                    // {"1","0","1"} picks answers[1].
                    if (progress[i].IndexOfAny(new[] { '0', '2' }) >= 0)
                    {
                        word = answers[i];
                        break;
                    }
                }
            }
            string title = Language.Get("GAME_TITLE");
            string content = string.Format(Language.Get("Noti_Answer_Des"), word);
            for (int id = 1; id <= 3; id++)
            {
                // Ids 1, 2 and 3 get delays of id + 1, which gives 2, 3 and 4 days.
                LocalNotification.SendNotification(id, new TimeSpan(id + 1, 0, 0, 0), 16200, title, content, "Answer", Language.Get("Noti_Answer_Title"));
            }
        }
        catch (Exception e)
        {
            Debug.LogError("SendAnswerNotification " + e);
        }
    }

    private void SendNotification_Online()
    {
        LocalNotification.SendNotification(301, new TimeSpan(1, 0, 0, 0), 16200, Language.Get("GAME_TITLE"), Language.Get("Noti_Reward_Des"), "OnlineGift", Language.Get("Noti_Reward_Title"));
    }

    private void SendNotification_Daily()
    {
        DateTime now = DateTime.Now;
        // If 13:00 has passed today, the next day's is used. At 15:00 the delay is 22 hours, and
        // at exactly 13:00 it is zero.
        DateTime time = DateTime.Today.AddHours(13);
        if (time < now)
        {
            time = time.AddDays(1);
        }
        if (!CUtils.IsDailyPlayed(now.Year, now.Month, now.Day))
        {
            LocalNotification.SendNotification(401, time - now, 16200, Language.Get("GAME_TITLE"), Language.Get("Noti_Daily_Des2"), "Daily", Language.Get("Noti_Daily_Title2"));
        }
        else
        {
            LocalNotification.SendNotification(101, time - now, 16200, Language.Get("GAME_TITLE"), Language.Get("Noti_Daily_Des"), "Daily", Language.Get("Noti_Daily_Title"));
        }
    }
}
