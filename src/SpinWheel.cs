/*
 * Runs the lucky wheel popup. It spins once on opening, and clicking the video button grants a
 * further spin when the reward callback fires. WheelRoutine accelerates the wheel, keeps it
 * turning until the stop button is pressed, picks a slot by the weights in
 * luckyWheelData.probability, and eases the wheel onto that slot with a small overshoot or
 * undershoot. It then starts ClaimCoroutine for coins or HintHalf for the hint slot, and both
 * restore the buttons afterwards. Update ties the pointer animation to the wheel angle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpinWheel : MonoBehaviour
{
    public GameObject title;
    public Canvas MainCanvas;
    public Button stopButton;
    public Button Button_Watchviedo;
    public Button Button_Close;
    public Button Button_close;
    public GameObject Mask;
    public GameObject LightEffect;
    public Transform wheel;
    public Animator LightAni;
    public Animation cursor;
    public string cursorClipName;
    public GameObject Wheel;
    public GameObject[] Awards;
    public Text[] AwardCountList;
    public Transform coinsStartTrans;
    public GameObject rubyFly;

    public float speed = 45f;
    public float MaxSpeed = 100f;

    /// <summary>
    /// Holds the random draw, then the chosen slot index 0 to 7, and is set to 8 for slot 0 so that
    /// slot's angle lands on a full turn.
    /// </summary>
    int target;
    float target_angle;
    float current_angle;
    /// <summary>
    /// Offset of the first resting point from the final angle, either 12.5 or -32.5 degrees; it is
    /// cleared to 0 once that point is reached.
    /// </summary>
    float intrigue;
    int awardIndex;
    int giftCoins;
    public static string lastReward = string.Empty;
    private bool clickedAds;
    public GameObject pointer;
    int total_probability;
    private void Awake()
    {
        TogetherCanvasController.instance.settingBtn.SetActive(false);
        TogetherCanvasController.instance.scorePart.SetActive(false);
        PlayerPrefs.SetString("Dialy", "true");
        MainCanvas.worldCamera = Camera.main;
        Button_Watchviedo.onClick.AddListener(() => { WatchVideoBtnOnClick(); });
        Wheel.transform.DOScale(1, 0.5f);
    }

    private void CloseBtnOnClick()
    {
        PlayerPrefs.SetString("Dialy", "false");
        Destroy(MainCanvas.gameObject);
        Destroy(GameObject.Find("Canvas_SevenDaysAwards(Clone)"));
        TogetherCanvasController.instance.settingBtn.SetActive(true);
        if(CUtils.GetDays()>=2 && !CPlayerPrefs.GetBool("GetFacebookLoginGift",false))
        {
            DialogController.instance.ShowDialog(DialogType.FBSignIn);
        }
    }

    void WatchVideoBtnOnClick()
    {
        UnityReportData.AdDailyWheel();
        clickedAds = true;
        Button_Watchviedo.gameObject.SetActive(false);
        Button_Close.gameObject.SetActive(false);
        // Falls back to 30 when the configured wait time is missing or not a number, since any
        // exception from the lookup or parse is ignored.
        int Waittime = 30;
        try
        {
            Waittime = int.Parse(ChannelAdsController.instance.channelAdsData.rewardVideoData.GameRewardVideoWaitTime);
        }
        catch (Exception) { }

        IronSourceRewardVideoCallback.StartListening("wheel_rewarded_video", onShopRewardedVideoAdRewarded, Waittime);
        ChannelAdsController.instance.ShowRewardBasedVideo();
    }

    void onShopRewardedVideoAdRewarded()
    {
        Button_Watchviedo.gameObject.SetActive(false);
        LightEffect.SetActive(false);
        Mask.SetActive(false);
        title.SetActive(false);
        UnityReportData.AdDailyWheelPlayed();
        StartCoroutine(WheelRoutine());
    }

    void OnEnable()
    {
        StopAllCoroutines();
        // Random.Range with ints excludes the upper bound, so the start angle is one of 0, 45,
        // ..., 315 degrees.
        wheel.transform.localRotation = Quaternion.Euler(0, 0, 45 * UnityEngine.Random.Range(0, 8));
        stopButton.transform.localScale = Vector3.one;
    }

    void Start()
    {
        string[] list = CUtils.IronSrcData.luckyWheelData.award.Trim().Split(',');
        // Entry 0 is skipped; slot 0 gives the hint, not coins.
        for (int i = 1; i < list.Length; i++)
        {
            AwardCountList[i].text = list[i];
        }
        StartCoroutine(WheelRoutine());
    }

    IEnumerator WheelRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Awards.Length; i++)
        {
            Awards[i].SetActive(false);
        }
        LightAni.SetBool("IsTrue", true);
        Button_Watchviedo.gameObject.SetActive(false);
        Button_Close.gameObject.SetActive(false);
        LightEffect.SetActive(false);
        Mask.SetActive(false);
        speed = 0f;
        // Accelerates by 90 degrees per second every second, so with MaxSpeed 100 this takes about
        // 1.1 seconds. The negative rotation turns the wheel clockwise.
        while (speed < MaxSpeed)
        {
            speed = Mathf.MoveTowards(speed, MaxSpeed, Time.deltaTime * 90);
            wheel.Rotate(0, 0, -speed * Time.deltaTime);
            yield return 0;
        }

        stopButton.gameObject.SetActive(true);
        stopButton.onClick.RemoveAllListeners();
        bool stoped = false;
        UnityEngine.Events.UnityAction stop = () =>
        {
            stoped = true;
            stopButton.gameObject.SetActive(false);
            LightAni.SetBool("IsTrue", false);
            Debug.Log("StopButtonClick");
        };
        stopButton.onClick.AddListener(stop);
        // Spins at constant speed until the stop listener sets the captured flag.
        while (!stoped)
        {
            wheel.Rotate(0, 0, -speed * Time.deltaTime);
            yield return 0;
        }
        stopButton.onClick.RemoveAllListeners();
        string[] list = CUtils.IronSrcData.luckyWheelData.probability.Trim().Split(',');
        total_probability = 0;

        for (int i = 0; i < list.Length; i++)
        {
            total_probability += int.Parse(list[i]);
        }
        Debug.Log("total_probability==========" + total_probability);

        // Draws from 1 to total (the upper bound is exclusive), so each slot has as many draws as
        // its weight; with weights 35,9,... a draw of 36 lands on slot 1.
        target = UnityEngine.Random.Range(1, total_probability + 1);
        for (var i = 0; i < 8; i++)
        {
            target -= int.Parse(list[i]);
            if (target <= 0)
            {
                target = i;
                break;
            }

        }

        Debug.Log("target========="+target);

        // Opposite slots share a prize: 1 and 7 give 20 coins, 2 and 6 give 30, 3 and 5 give 10, 4
        // gives 50, and slot 0 gives the hint with awardIndex 4.
        switch (target)
        {
            case 1:
            case 7:
                awardIndex = 1;
                giftCoins = 20;
                break;
            case 2:
            case 6:
                awardIndex = 2;
                giftCoins = 30;
                break;
            case 4:
                awardIndex = 3;
                giftCoins = 50;
                break;
            case 3:
            case 5:
                awardIndex = 0;
                giftCoins = 10;
                break;
            case 0:
                awardIndex = 4;
                target = 8;
                break;
        }

        // Angles run negative so the wheel keeps turning clockwise; slot 1 gives -315 and slot 8
        // gives 0. Targets closer than 120 degrees to zero get one extra turn, so slot 6 becomes
        // -450 and slot 8 becomes -360.
        target_angle = -360 + target * 45;
        intrigue = -10 + ((UnityEngine.Random.value > 0.5f) ? 22.5f : -22.5f);
        Debug.Log("======++++target_angle" + target_angle);
        if (Mathf.Abs(target_angle) < 120)
        {
            target_angle -= 360;
        }

        // eulerAngles.z is read in the range 0 to 360, so the wheel turns from there down to the
        // negative target.
        current_angle = wheel.eulerAngles.z;
        // The wheel first heads for target_angle + intrigue, then clears intrigue and eases back
        // onto target_angle; the loop ends only when both moves are done. The speed goal is a
        // third of the remaining angle plus 15, capped at MaxSpeed, so the wheel slows near the
        // end but never aims below 15 degrees per second. For example, 300 degrees away gives
        // min(MaxSpeed, 115).
        while (intrigue != 0f || current_angle != target_angle + intrigue)
        {
            speed = Mathf.MoveTowards(speed, Mathf.Min(MaxSpeed, Mathf.Abs(current_angle - intrigue - target_angle) / 3 + 15), Time.deltaTime * 3 * (Mathf.Abs(speed) + 5));
            current_angle = Mathf.MoveTowards(current_angle, target_angle + intrigue, speed * Time.deltaTime);
            wheel.transform.eulerAngles = Vector3.forward * current_angle;
            if (current_angle == target_angle + intrigue)
            {
                intrigue = 0f;
            }
            yield return 0;
        }

        Mask.SetActive(true);
        LightEffect.SetActive(true);
        Awards[awardIndex].SetActive(true);


        CPlayerPrefs.SetString("DailyRewardTime", System.DateTime.Now.ToString());
        // Slots 1 to 7 pay coins; 8, the remapped slot 0, gives the hint.
        if (target < 8)
        {
            StartCoroutine(ClaimCoroutine());
        }
        else
        {
            StartCoroutine(HintHalf());
        }
    }

    IEnumerator HintHalf()
    {
        UnityReportData.DailyWheelClick("Hint", 0.ToString());
        yield return new WaitForSeconds(3f);
        CPlayerPrefs.SetBool("HintHalf", true);
        DateTime dt = DateTime.Now;
        CPlayerPrefs.SetString("GetHintHalfTime", dt.ToString());
        MonoSingleton<DataManager>.Instance.PlayerData.AddHintHalfTime(1, 0);
        LightEffect.gameObject.SetActive(false);
        Awards[awardIndex].gameObject.SetActive(false);
        title.gameObject.SetActive(true);
        Button_Watchviedo.gameObject.SetActive(true);
        // After the ad-funded spin, the video button is replaced by the close button.
        if (clickedAds)
        {
            stopButton.gameObject.SetActive(false);
            Button_Watchviedo.gameObject.SetActive(false);
            Button_Close.gameObject.SetActive(true);
        }
    }

    IEnumerator ClaimCoroutine()
    {
        UnityReportData.DailyWheelClick("Coin", giftCoins.ToString());
        yield return new WaitForSeconds(1.5f);
        AdsOnSaleIconCtrl.instance.TriggerRubyAni();
        Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        var middlePoint = CUtils.GetMiddlePoint(coinsStartTrans.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = { coinsStartTrans.position, middlePoint, rubyBalance.position };

        // Launches five fly objects 0.1 seconds apart along a bent three-point path to the balance
        // icon; each one is destroyed when its one-second path ends.
        for (int i = 0; i < 5; i++)
        {
            GameObject gameObj = GameObject.Instantiate(rubyFly);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 1.5f * Vector3.one;
            gameObj.transform.DOPath(waypoints, 1, PathType.Linear, PathMode.Full3D, 10, null).SetEase(AdsOnSaleIconCtrl.instance.CoinAnimCurve).
                  OnComplete(() =>
                  {
                      Destroy(gameObj);
                  });

            gameObj.transform.DOScale(0.7f, 0.3f);
            yield return new WaitForSeconds(0.1f);
        }

        // The balance is credited right after the last launch, before the last flights land.
        CurrencyController.CreditBalance(giftCoins);
        yield return new WaitForSeconds(1);
        Awards[awardIndex].gameObject.SetActive(false);
        LightEffect.SetActive(false);
        Button_Watchviedo.gameObject.SetActive(true);
        title.gameObject.SetActive(true);
        if (clickedAds)
        {
            stopButton.gameObject.SetActive(false);
            Button_Watchviedo.gameObject.SetActive(false);
            Button_Close.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // Maps the angle within the current 45-degree slot to clip time. For z = 100, 100 % 45 =
        // 10, so time is 1 - 10/45 ≈ 0.78. Sampling at that time keeps the pointer pose in step
        // with the wheel.
        float time = 1f - wheel.eulerAngles.z % 45 / 45;
        cursor[cursorClipName].time = time;
        cursor.Sample();
    }

    private void OnDestroy()
    {
        // Unity's overloaded bool check skips the restore when the shared canvas or its objects
        // are already destroyed.
        if(TogetherCanvasController.instance && TogetherCanvasController.instance.settingBtn && TogetherCanvasController.instance.scorePart)
        {
            TogetherCanvasController.instance.settingBtn.SetActive(true);
            TogetherCanvasController.instance.scorePart.SetActive(true);
        }
    }
}
