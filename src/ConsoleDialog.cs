/*
 * Debug console. Start fills ConfigText with one title-and-value line per player, ad, store and
 * config fact, then keeps refreshing an asset bundle load readout. ClickCommond turns the typed
 * text into a Unity SendMessage, so the private command methods below can be called by name. Most
 * of those commands close the dialog when done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Text;
using BetaLog;

public class ConsoleDialog : Dialog
{

    public Text commondText; //commond
    public Text ConfigText;
    public Text AbloadProgressText;

    /// <summary>
    /// Row labels: entry i is printed before strContentList[i], so both must keep the same order
    /// and count (30 each), or the loop in Start indexes past the content list.
    /// </summary>
    private string[] strTitles = new string[] 
    {
        "玩家标签:",
        "玩家点击购买次数:",

        "词库号:",
        "词库资源号:",
        "视频剩余次数:",
        "插屏总次数:",
        "appsflyer收到数据?:",
        "appsflyerID:",
        "appsflyerGroupID:",
        "用户总花费:",
        "用户随机分组id:",
        "初始化内购数量:",
        "已经购买过的内购id:",
        "是否有动态关卡:",
        "动态关卡最低持有金币LevelDifficultyAdjustCoins:",
        "动态关卡LevelDifficultyAdjustIndex:",
        "上一个动态关卡：",
        "新购买过的最大内购id:",
        "用户词库分层",
        "有没有困难关卡",
        "guidLevel:",
        "MapSceneGuidIsShowing:",
        "是否是自然量",
        "词库分组区间",
        "Email:",
        "是否是pad",
        "用户请求的version号",
        "当前模式",
        "本周得分",
        "配置文件情况：",
    };

    public List<string> strContentList = new List<string>();

    protected override void Start()
    {
        base.Start();
        // Remaining videos are the configured maximum minus those already shown, e.g. 10 - 3 = 7;
        // the value goes negative if more were shown.
        int adTimes = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.VideoMaxCount - AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes;
        bool hasConversionData = AppFacade.Instance.GetDataManager().AdData.IsHasConversionData;
        string aiMediaSource = AppFacade.Instance.GetDataManager().AdData.ChannelConversion;
        string aiCampainName = AppFacade.Instance.GetDataManager().AdData.ChannelGroupId;
        float money = AppFacade.Instance.GetDataManager().BusinessData.PlayerCostAllMoneyNums;
        int coins = 0;
        // Both difficulty values stay 0 when LevelDifficultyConfig is null.
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData.LevelDifficultyConfig != null) {
            coins = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.LevelDifficultyConfig.LevelDifficultyAdjustCoins;
        }
        int leveldifficultyIndex = 0;
        if (AppFacade.Instance.GetDataManager().BusinessData.ConfigData.LevelDifficultyConfig != null) {
            leveldifficultyIndex = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.LevelDifficultyConfig.LevelDifficultyAdjustIndex;
        }

        // The first value joins the player tag and the hint multiplier in one string.
        strContentList.Add(AppFacade.Instance.GetDataManager().BusinessData.PlayerTag + "hint倍率：" + AppFacade.Instance.GetDataManager().BusinessData.HintDouble);
        strContentList.Add(AppFacade.Instance.GetDataManager().BusinessData.PlayerClickItemTimes.ToString());
        strContentList.Add(AppFacade.Instance.GetDataManager().WordData.WordInfo.wordVersion.ToString());  
        strContentList.Add(MonoSingleton<zcode.AssetBundlePacker.AssetBundleManager>.Instance.Version.ToString());      
        strContentList.Add(adTimes.ToString());
        strContentList.Add(AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.InterstitialMaxCount.ToString());
        strContentList.Add(hasConversionData.ToString());
        strContentList.Add(aiMediaSource);
        strContentList.Add(aiCampainName);
        strContentList.Add(money.ToString());
        strContentList.Add(AppFacade.Instance.GetDataManager().ShopData.StoreId);
        strContentList.Add(AppFacade.Instance.GetDataManager().BusinessData.ConfigData.GetAllIapItems().Count.ToString());
        strContentList.Add(JsonConvert.SerializeObject(AppFacade.Instance.GetDataManager().ShopData.PurchasedItems));
        strContentList.Add((AppFacade.Instance.GetDataManager().WordData.AttatchWordInfo != null).ToString());
        strContentList.Add(coins.ToString());
        strContentList.Add(leveldifficultyIndex.ToString());
        strContentList.Add(AppFacade.Instance.GetDataManager().LevelData.DynamicLevel.ToString());
        IapStore iapStore = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        string storeId = AppFacade.Instance.GetDataManager().ShopData.StoreId;
        // Falls back to the store's default limited-offer item when there is no highest-price
        // item, and prints a fixed placeholder label when both are null.
        IapItem maxPriceItem = AppFacade.Instance.GetDataManager().GetMaxPriceIapItem();
        if (maxPriceItem == null) {
            maxPriceItem = iapStore.GetDefaultLimitedOfferIapItem(storeId);
        }
        if (maxPriceItem == null) {
            strContentList.Add("无");
        }
        else {
            strContentList.Add(maxPriceItem.productId);
        }
        strContentList.Add( AppFacade.Instance.GetDataManager().PlayerData.PlayerWordGroup);
        strContentList.Add(AppFacade.Instance.GetDataManager().WordData.AttatchWordInfo == null ? "没有" : "有");
        strContentList.Add(AppFacade.Instance.GetDataManager().ProcessData.Show13UserGuid.ToString());
        // FindObjectOfType is called a second time to read the flag; the row reads "null" when no
        // MapActivityCanvas is in the scene.
        strContentList.Add(FindObjectOfType<MapActivityCanvas>() != null? FindObjectOfType<MapActivityCanvas>().MapSceneGuidIsShowing.ToString() : "null");
        strContentList.Add(WordStockUtils.CheckPlayerIsOrganic().ToString());
        strContentList.Add(WordStockUtils.CheckPlayerIsOrganic() ? "AB" : "ABC");
        strContentList.Add(AppFacade.Instance.GetDataManager().FireBaseData.FBUserEmail);
        strContentList.Add(CUtils.IsIpad().ToString());
        strContentList.Add(string.Format("主版本号{0}活动版本号{1}", 8, 11));
        strContentList.Add(string.Format("{0},--{1}", AppFacade.Instance.GetDataManager().LevelData.gameMode.ToString(), AppFacade.Instance.GetDataManager().ProcessData.LevelTemp));
        // Int32.Parse throws FormatException if PreviousScore is not an integer, which ends Start
        // before the text is set.
        strContentList.Add(string.Format("{0}", CUtils.GetCurrentWeekScore(PlayerScore.All_PlayerScore - Int32.Parse(AppFacade.Instance.GetDataManager().RankData.PreviousScore))));
        strContentList.Add(string.Format("主配置{0}商业化{1}活动{2}", AppFacade.Instance.GetDataManager().ProcessData.GetMainConfig, AppFacade.Instance.GetDataManager().ProcessData.GetBusinessConfig,AppFacade.Instance.GetDataManager().ProcessData.GetActivityConfig));


        // Each line is the title followed by the value, with no separator beyond the title's own
        // text.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < strTitles.Length; i++) {
            sb.Append(strTitles[i]).Append(strContentList[i]).AppendLine();
        }
        ConfigText.text = sb.ToString();

        StartCoroutine(ABloadProgress());
    }

    /// <summary>
    /// Refreshes the load-progress text every half second. The loop has no exit and ends only when
    /// the object is disabled or destroyed.
    /// </summary>
    IEnumerator ABloadProgress() {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            AbloadProgressText.text = AppFacade.Instance.GetDataManager().ProcessData.ABLoadProgress.ToString();
        }
    }

    /// <summary>
    /// "name,arg" sends name with arg as a string, and any text after a second comma is dropped.
    /// Text with no comma calls a method without arguments. SendMessage reaches private methods on
    /// this GameObject's components and logs an error when no method matches.
    /// </summary>
    public void ClickCommond() {
        string temp = commondText.text;
        if (temp.Length > 0) {
            if (temp.Contains(",")) {
                string[] parms = temp.Split(',');
                gameObject.SendMessage(parms[0], parms[1]);
            }
            else {
                gameObject.SendMessage(temp);
            }

        }
    }

    /// <summary>
    /// The hint commands parse their argument as an int; a non-number throws before Close, so the
    /// dialog stays open.
    /// </summary>
    private void AddNormalHintTime(string time) {
        AppFacade.Instance.GetDataManager().SkillData.AddHintHalfTime(int.Parse(time));
        Close();
    }

    private void AddSpecificHintTime(string time) {
        AppFacade.Instance.GetDataManager().SkillData.AddSpecificHintHalfTime(int.Parse(time));
        Close();
    }

    private void AddMultiHintTime(string time) {
        AppFacade.Instance.GetDataManager().SkillData.AddMultiHintHalfTime(int.Parse(time));
        Close();
    }

    private void AddNormalHintCount(string count) {
        AppFacade.Instance.GetDataManager().SkillData.AddNormalHintCount(int.Parse(count));
        Close();
    }

    private void AddSpecificHintCount(string count) {
        AppFacade.Instance.GetDataManager().SkillData.AddSpecificHintCount(int.Parse(count));
        Close();
    }

    private void AddMultiHintCount(string count) {
        AppFacade.Instance.GetDataManager().SkillData.AddMultiHintCount(int.Parse(count));
        Close();
    }

    /// <summary>
    /// UnlockedMapLevel is copied from CurrentAbsUnlockLevel only after the new index is written.
    /// Dynamic levels are then switched off and quest items refreshed; Unlocksubworld and
    /// Unlocklevel follow the same order.
    /// </summary>
    private void Unlockworld(string level) {
        AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld = int.Parse(level);
        AppFacade.Instance.GetDataManager().LevelData.UnlockedMapLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = false;
        Close();
        AppFacade.Instance.GetEventQuestManager().RefreshItem();
    }

    private void Unlocksubworld(string level) {
        AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld = int.Parse(level);
        AppFacade.Instance.GetDataManager().LevelData.UnlockedMapLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = false;
        Close();
        AppFacade.Instance.GetEventQuestManager().RefreshItem();
    }

    private void Unlocklevel(string level) {
        AppFacade.Instance.GetDataManager().LevelData.UnlockedLevel = int.Parse(level);
        AppFacade.Instance.GetDataManager().LevelData.UnlockedMapLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        AppFacade.Instance.GetDataManager().LevelData.IsDynamicLevel = false;
        Close();
        AppFacade.Instance.GetEventQuestManager().RefreshItem();
    }

    private void Addcoin(string coins) {
        AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(int.Parse(coins));
        Close();
    }

    /// <summary>
    /// Sets ShowAssistAnswer on the ConsoleManager instance, then closes.
    /// </summary>
    private void Showanswer() {
        ConsoleManager._instacne.ShowAssistAnswer = true;
        Close();
    }

    /// <summary>
    /// Calls SendNormalGift_OtherToMe once for each cached friend, passing that friend's id.
    /// </summary>
    private void SendGifts() {
        foreach (FBFriendItem item in AppFacade.Instance.GetDataManager().FireBaseData.listFriend.Values) {
            AppFacade.Instance.GetFireBaseManager().SendNormalGift_OtherToMe(item.id);
        }
    }


    /// <summary>
    /// Goes down into any value that is a nested JSON object, and adds one text row for each of the
    /// other values.
    /// </summary>
    private void SetHashTableText(string strConfig) {
        // Nested objects come out of the Hashtable deserialization as JObject and are turned back
        // into JSON text for the recursive call. Every other value, arrays included, becomes a
        // copy of ConfigText under the same parent.
        Debug.Log(strConfig);
        Hashtable hst = JsonConvert.DeserializeObject<Hashtable>(strConfig);
        foreach (var item in hst.Keys) {
            if (!(hst[item] is JObject)) {
                Text text = Instantiate(ConfigText, ConfigText.transform.parent);
                text.text = hst[item].ToString();
            }
            else {
                SetHashTableText(hst[item].ToString());
            }

        }
    }

    /// <summary>
    /// Moves the last daily sign claim date back by the given number of days, e.g. "3" moves it
    /// three days earlier, and resets the saved panel show count to 0.
    /// </summary>
    private void RollBackSignDateDays(string days) {
        DateTime lastDate = AppFacade.Instance.GetDataManager().PlayerData.LastDailySignClaimDate;
        AppFacade.Instance.GetDataManager().PlayerData.LastDailySignClaimDate = lastDate.Add(new TimeSpan(-int.Parse(days), 0, 0, 0));
        CPlayerPrefs.SetInt("PlayerDailySignPanelShowTimes", 0);
        Close();
    }

    /// <summary>
    /// Stores the typed day minus one as the claim count, so "5" stores 4.
    /// </summary>
    private void SetSignDay(string day) {
        AppFacade.Instance.GetDataManager().PlayerData.DailySignClaimCount = int.Parse(day) - 1;
        CPlayerPrefs.SetInt("PlayerDailySignPanelShowTimes", 0);
        Close();
    }

    private void ShowToast() {
        Toast.instance.ShowMessage("Facebook Login Success!", 2, ToastPositionEnum.low);
    }

    /// <summary>
    /// The group is written before LoadWordLib runs, so the reload uses the new group.
    /// </summary>
    private void SetwordGroup(string group) {
        AppFacade.Instance.GetDataManager().PlayerData.PlayerWordGroup = group;
        WordStockUtils.LoadWordLib();
    }

    /// <summary>
    /// Posts 30 made-up score rows, one request each, with ids, names and scores offset by the loop
    /// index i. DateTime.Now.Millisecond and Second add varying values, and each result is only
    /// logged.
    /// </summary>
    private void Rank() {
        for (int i = 0; i < 30; i++) {
            JObject row = new JObject(
                     new JProperty("deviceId", PlayerScore.All_PlayerScore + i),
                     new JProperty("fbId", DateTime.Now.Millisecond + i),
                     new JProperty("headUrl", AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl),
                     new JProperty("fbName", AppFacade.Instance.GetDataManager().FireBaseData.FBUsername + i),
                     new JProperty("tempName", DateTime.Now.Millisecond + i),
                     new JProperty("lastScore", DateTime.Now.Second),
                     new JProperty("score", CUtils.GetCurrentWeekScore(PlayerScore.All_PlayerScore + i + 9999).ToString())
                 );

            WWWForm form = new WWWForm();
            form.AddField("row", row.ToString());
            AppFacade.Instance.GetDownloadManager().PostForm("https://us-central1-your-project-id.cloudfunctions.net/uploadScore", form, delegate (string text, System.Collections.Generic.Dictionary<string, string> responseHeaders)
            {
                Log.Info("上传分数成功:" + text);
            }, delegate (string error)
            {
                Log.Error("上传分数失败:" + error);
            });
        }
    }

    private void RankSelf() {
        AppFacade.Instance.GetDataManager().RankData.UpLoadInfos(true);
    }
}
