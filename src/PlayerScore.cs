using EventUtil;

/// <summary>
/// 玩家积分：本关得分和总分
/// <para>Every change raises PlayerScoreChanged, which the score labels follow. The level score
/// lives only while the game runs; the total is saved.</para>
/// </summary>
public static class PlayerScore
{
    private static int m_Playerscore;

    public static int Playerscore
    {
        get { return m_Playerscore; }
        set
        {
            m_Playerscore = value;
            EventDispatcher.TriggerEvent(GlobalEvents.PlayerScoreChanged);
        }
    }

    public static int All_PlayerScore
    {
        get { return CPlayerPrefs.GetInt("All_PlayerScore", 0); }
        set
        {
            CPlayerPrefs.SetInt("All_PlayerScore", value);
            EventDispatcher.TriggerEvent(GlobalEvents.PlayerScoreChanged);
        }
    }

    /// <summary>
    /// The total as last taken from the cloud (or counted by the old ScoreController).
    /// </summary>
    public static int LastAllScore
    {
        get { return CPlayerPrefs.GetInt("LastAllScore", 0); }
        set { CPlayerPrefs.SetInt("LastAllScore", value); }
    }

    public static void SyncScore(int score)
    {
        All_PlayerScore = score;
    }

    /// <summary>
    /// One point for each answer found.
    /// </summary>
    public static void GetOneWord()
    {
        Playerscore += 1;
    }

    public static void GetExtraScores(int score)
    {
        Playerscore += score;
    }

    /// <summary>
    /// The combo badge's points, added when it lands on the score flower.
    /// </summary>
    public static void comboword(int score)
    {
        Playerscore += score;
    }
}
