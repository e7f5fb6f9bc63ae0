using System;
using System.Reflection;
using UnityStandIn;
using UnityEngine.SceneManagement;

/// <summary>Drives the game through the host as a player would, and reads its state.</summary>
static class GameRun
{
    /// <summary>Boots on the save folder (and a cloud folder devices share, else its own) and runs the start.</summary>
    public static void Start(string folder, string cloud = null)
    {
        GameHost.Boot(folder, cloud);
        GameHost.Wait(GameHost.StartSeconds);
    }

    public static DataManager Data
    {
        get { return AppFacade.Instance.GetDataManager(); }
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>A typed host command, e.g. "send Pan PlayWord CALM".</summary>
    public static void Type(string line)
    {
        GameHost.Command(line);
    }

    /// <summary>The player leaves the app for that long and comes back: the time it left is moved back.</summary>
    public static void AwayFor(double hours)
    {
        AppResetDataManager manager = UnityEngine.Object.FindObjectOfType<AppResetDataManager>();
        FieldInfo left = typeof(AppResetDataManager).GetField("playergoHomeDateTime", BindingFlags.NonPublic | BindingFlags.Instance);
        Player.SetFocus(false);
        left.SetValue(manager, ((DateTime)left.GetValue(manager)).AddHours(-hours));
        Player.SetFocus(true);
        GameHost.Wait(2);
    }

    /// <summary>Draws every answer of the level on screen.</summary>
    public static void SolveLevel()
    {
        foreach (string answer in Data.LevelData.gameLevelData.answerList.ToArray())
            Type("send Pan PlayWord " + answer);
    }

    /// <summary>
    /// Opens a level as the newest one, as if the levels before it were solved (which clears the
    /// saved progress), and loads PlayScene as the map does.
    /// </summary>
    public static void OpenLevel(int level)
    {
        LevelData data = Data.LevelData;
        CPlayerPrefs.DeleteKey("level_progress");
        data.UnlockedLevel = level;
        data.CurrentLevel = level;
        Data.LevelData.gameMode = LevelData.GameMode.Classic;
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("PlayScene");
        GameHost.Wait(2);
    }
}
