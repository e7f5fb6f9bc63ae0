/*
 * Reports the two-day and seven-day retention events once per install, timing both from a
 * first-open timestamp taken from the web rather than the device clock. Start launches a coroutine
 * that waits for the end of the frame and then asks for the web time. On the first successful
 * reply, the time is saved as a binary DateTime; later launches compare the new web time against
 * it. Each event has its own bool flag, so it fires at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BetaLog;
using BetaLog.Enum;
using UnityEngine;

public class RetentionLogic : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DoWork());
    }

    IEnumerator DoWork()
    {
        yield return new WaitForEndOfFrame();

        XUtils.GetWebDateTime((webTime) =>
        {
            long savedBinary = CPlayerPrefs.GetLong("uFirstOpenApp");
            Log.Info("savedBinary " + savedBinary);

            // A stored value of 0 is treated as a first launch.
            if (savedBinary == 0)
            {
                //首次启动
                long temp = webTime.ToBinary();
                Log.Info(">>>> 第一次启动");
                Log.Info(">>>>webTime " + webTime + " " + temp);
                CPlayerPrefs.SetLong("uFirstOpenApp",temp);
            }
            else
            {
                //非首次登录
                var firstOpenTime = DateTime.FromBinary(savedBinary);
                TimeSpan sinceFirstOpen = webTime - firstOpenTime;

                // Days counts whole elapsed days, so 1 covers 24 to under 48 hours after first
                // open; a user who opens the app only outside that window never triggers the
                // event.
                if (sinceFirstOpen.Days == 1 && !CPlayerPrefs.GetBool("twoDayRetention"))
                {
                    Log.Info(">>>> 上报twoDayRetention");
                    CPlayerPrefs.SetBool("twoDayRetention", true);
                    GameAnalytics.LogEventWithParameters("twoDayRetention", new Dictionary<string, string>
                    {
                        { "deviceId",IronSourceAgent.GetIDFA()}
                    });
                }

                // A Days value of 6 matches launches from 144 to under 168 hours after first open.
                if (sinceFirstOpen.Days == 6 && !CPlayerPrefs.GetBool("sevenDayRetention"))
                {
                    Log.Info(">>>> 上报sevenDayRetention");
                    CPlayerPrefs.SetBool("sevenDayRetention", true);
                    GameAnalytics.LogEventWithParameters("sevenDayRetention", new Dictionary<string, string>
                    {
                        { "deviceId",IronSourceAgent.GetIDFA()}
                    });
                }

                Log.Info(">>>>ts " + sinceFirstOpen.Days + ": " + sinceFirstOpen.Hours + " :" + sinceFirstOpen.Minutes + " :" + sinceFirstOpen.Seconds);
            }
        }, (error) =>
        {
            Log.Info(">>>>RetentionLogic error " + error);
        });

        Log.Info(">>>>RetentionLogic DoWork");
    }

}
