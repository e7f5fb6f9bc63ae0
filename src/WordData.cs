/// <summary>
/// 词库数据：普通关卡词库和动态（难）关卡词库
/// </summary>
public class WordData : IData
{
    public WordLib WordInfo;
    /// <summary>
    /// Null when no dynamic library was downloaded; the default levels are played then.
    /// </summary>
    public WordLib AttatchWordInfo;

    public void Initilize()
    {
        WordInfo = WordBankManager.Instance.GetWordLib();
        AttatchWordInfo = WordBankManager.Instance.GetAttatchWordLib();
    }
}
