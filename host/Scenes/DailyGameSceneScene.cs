/// <summary>
/// The daily puzzle scene "DailyGameScene": the level screen of PlayScene with DailyGame, the
/// butterfly progress bar and the daily win dialog.
/// </summary>
public static class DailyGameSceneScene
{
    public static void Build()
    {
        PlaySceneScene.BuildLevel(true);
    }
}
