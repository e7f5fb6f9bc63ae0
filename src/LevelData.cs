using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 关卡数据：当前关卡、已解锁关卡、关卡进度和正在玩的关卡内容
/// <para>Every value is read from CPlayerPrefs when asked and written back by its setter, so keys
/// that other code deletes (level_progress, Daily_level_progress) read as empty at once.</para>
/// </summary>
public class LevelData : IData
{
    public enum GameMode
    {
        Classic,
        Daily,
        ButterFly
    }

    public enum LevelType
    {
        Default,
        Easy,
        Hard
    }

    /// <summary>
    /// 解析后的关卡：字母、答案（与布局同序）、额外词、布局和金币词标记
    /// </summary>
    public class GameLevelData
    {
        public string word;
        public List<string> answerList;
        public List<string> extraWordList;
        public AnswerLayout layout;
        public int starTag;
    }

    public GameMode gameMode;
    public GameLevelData gameLevelData;
    public int ButterFlyLevelIndex;

    public void Initilize()
    {
    }

    #region 当前关卡与解锁关卡

    public int CurrentWorld
    {
        get { return CPlayerPrefs.GetInt("current_world", 0); }
        set { CPlayerPrefs.SetInt("current_world", value); }
    }

    public int CurrentSubWorld
    {
        get { return CPlayerPrefs.GetInt("current_sub_world", 0); }
        set { CPlayerPrefs.SetInt("current_sub_world", value); }
    }

    public int CurrentLevel
    {
        get { return CPlayerPrefs.GetInt("current_level", 0); }
        set { CPlayerPrefs.SetInt("current_level", value); }
    }

    public int UnlockedWorld
    {
        get { return CPlayerPrefs.GetInt("unlocked_world", 0); }
        set { CPlayerPrefs.SetInt("unlocked_world", value); }
    }

    public int UnlockedSubWorld
    {
        get { return CPlayerPrefs.GetInt("unlocked_sub_world", 0); }
        set { CPlayerPrefs.SetInt("unlocked_sub_world", value); }
    }

    public int UnlockedLevel
    {
        get { return CPlayerPrefs.GetInt("unlocked_level", 0); }
        set { CPlayerPrefs.SetInt("unlocked_level", value); }
    }

    public int UnlockedMapLevel
    {
        get { return CPlayerPrefs.GetInt("unlocked_map_level", 0); }
        set { CPlayerPrefs.SetInt("unlocked_map_level", value); }
    }

    /// <summary>
    /// 1-based: world 0 sub-world 0 holds 12 levels, every other sub-world 18, so world 0 sub-world
    /// 1 level 0 is level 13.
    /// </summary>
    public int CurrentAbsLevel
    {
        get { return AbsLevel(CurrentWorld, CurrentSubWorld, CurrentLevel); }
    }

    public int CurrentAbsUnlockLevel
    {
        get { return AbsLevel(UnlockedWorld, UnlockedSubWorld, UnlockedLevel); }
    }

    private static int AbsLevel(int world, int subWorld, int level)
    {
        if (world == 0 && subWorld == 0)
        {
            return level + 1;
        }
        return (world * 5 + subWorld - 1) * 18 + 12 + level + 1;
    }

    /// <summary>
    /// The level being played is the newest unlocked one.
    /// </summary>
    public bool IsLastLevel()
    {
        return CurrentWorld == UnlockedWorld && CurrentSubWorld == UnlockedSubWorld && CurrentLevel == UnlockedLevel;
    }

    public bool IsSubWorldLastLevel()
    {
        return CurrentLevel == AppFacade.Instance.GetDataManager().WordData.WordInfo.GetGameLevelCount(CurrentWorld, CurrentSubWorld) - 1;
    }

    /// <summary>
    /// After the last level of the library the unlocked world is one past the last world.
    /// </summary>
    public bool HasPassAllLevel()
    {
        return UnlockedWorld >= AppFacade.Instance.GetDataManager().WordData.WordInfo.GetWorldCount();
    }

    #endregion

    #region 动态关卡

    public bool IsDynamicLevel
    {
        get { return CPlayerPrefs.GetBool("is_dynamic_level", false); }
        set { CPlayerPrefs.SetBool("is_dynamic_level", value); }
    }

    public LevelType CurrentLevelType
    {
        get { return (LevelType)CPlayerPrefs.GetInt("current_level_type", 0); }
        set { CPlayerPrefs.SetInt("current_level_type", (int)value); }
    }

    public int DynamicLevel
    {
        get { return CPlayerPrefs.GetInt("dynamic_level", 0); }
        set { CPlayerPrefs.SetInt("dynamic_level", value); }
    }

    #endregion

    #region 关卡进度

    /// <summary>
    /// One string a word, one character a cell; empty when nothing is saved.
    /// </summary>
    public string[] LevelProgress
    {
        get { return GetProgress("level_progress"); }
        set { CPlayerPrefs.SetString("level_progress", string.Join(",", value)); }
    }

    public string[] DailyLevelProgress
    {
        get { return GetProgress("Daily_level_progress"); }
        set { CPlayerPrefs.SetString("Daily_level_progress", string.Join(",", value)); }
    }

    private static string[] GetProgress(string key)
    {
        string progress = CPlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(progress))
        {
            return new string[0];
        }
        return progress.Split(',');
    }

    #endregion

    /// <summary>
    /// 读取并解析要玩的关卡。Daily takes the day's puzzle (one sub-world a day in the daily
    /// library); Classic the current level, easy or dynamic as DataManager picks.
    /// </summary>
    public void LoadGameLevel()
    {
        GameLevel level;
        if (gameMode == GameMode.Daily)
        {
            level = WordBankManager.Instance.GetDailyWordLib().GetGameLevel(0, Bravivio.Utils.GetDailyNumLevels(DateTime.Now), 0);
        }
        else
        {
            level = AppFacade.Instance.GetDataManager().GetGameLevel(CurrentWorld, CurrentSubWorld, CurrentLevel);
        }

        gameLevelData = new GameLevelData();
        gameLevelData.word = DESEncrypt.DesDecrypt(level.word).ToUpper();
        gameLevelData.answerList = XUtils.BuildListFromString<string>(DESEncrypt.DesDecrypt(level.answers).ToUpper(), '|');
        gameLevelData.extraWordList = XUtils.BuildListFromString<string>(DESEncrypt.DesDecrypt(level.validWords).ToUpper(), '|');
        gameLevelData.layout = JsonConvert.DeserializeObject<AnswerLayout>(DESEncrypt.DesDecrypt(level.answerLayout.Trim()));
        gameLevelData.starTag = level.StarTag;
    }
}
