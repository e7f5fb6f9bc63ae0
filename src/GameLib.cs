/// <summary>
/// Old name of the word bank manager; it hands back the same manager.
/// </summary>
public static class GameLib
{
    public static WordBankManager Instance
    {
        get { return WordBankManager.Instance; }
    }
}
