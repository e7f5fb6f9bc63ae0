/// <summary>
/// 旧版积分控制：过关加分，记录上一次的总分
/// </summary>
public class ScoreController
{
    private static ScoreController _instance;

    /// <summary>
    /// Created on first access and reused for the rest of the run.
    /// </summary>
    public static ScoreController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScoreController();
            }
            return _instance;
        }
    }

    public void AddScore(int score)
    {
        // Goes through the Playerscore setter, so PlayerScoreChanged fires for each call.
        PlayerScore.Playerscore += score;
    }

    public void CountLastScore()
    {
        // Stores the current saved total under LastAllScore.
        PlayerScore.LastAllScore = PlayerScore.All_PlayerScore;
    }
}
