/// <summary>
/// The play modes under the names older code uses. It is compared with LevelData.gameMode after a
/// cast, so its values follow LevelData.GameMode: the classic (story) levels are 0.
/// </summary>
public enum GameMode
{
    Story = 0,
    Casual = 0,
}
