using zcode.AssetBundlePacker;
using UnityEngine;

/// <summary>
/// 词库管理：加载关卡词库、动态（难）词库和每日词库
/// <para>The old GameLib is this same manager.</para>
/// </summary>
public class WordBankManager
{
    private static WordBankManager _instance;

    public static WordBankManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WordBankManager();
                _instance.LoadResourceWordLib();
            }
            return _instance;
        }
    }

    private WordLib m_WordLib;
    private WordLib m_AttatchWordLib;
    private WordLib m_DailyWordLib;

    /// <summary>
    /// Loads the libraries from the asset bundles; a library the bundles lack keeps the one already
    /// loaded.
    /// </summary>
    public void LoadAllWordLib()
    {
        WordLib wordLib = ResourcesManager.Load<WordLib>("Assets/Resources/data/wordlib0.asset");
        if (wordLib != null)
        {
            m_WordLib = wordLib;
        }
        WordLib attatchWordLib = ResourcesManager.Load<WordLib>("Assets/Resources/data/wordlib1.asset");
        if (attatchWordLib != null)
        {
            m_AttatchWordLib = attatchWordLib;
        }
        WordLib dailyWordLib = ResourcesManager.Load<WordLib>("Assets/Resources/data/Daily.asset");
        if (dailyWordLib != null)
        {
            m_DailyWordLib = dailyWordLib;
        }
    }

    /// <summary>
    /// Loads the libraries built into the game. The dynamic library is only ever downloaded, so it
    /// stays null here when none is shipped.
    /// </summary>
    public void LoadResourceWordLib()
    {
        m_WordLib = Resources.Load<WordLib>("data/wordlib0");
        m_AttatchWordLib = Resources.Load<WordLib>("data/wordlib1");
        m_DailyWordLib = Resources.Load<WordLib>("data/Daily");
    }

    public WordLib GetWordLib()
    {
        return m_WordLib;
    }

    public WordLib GetAttatchWordLib()
    {
        return m_AttatchWordLib;
    }

    public WordLib GetDailyWordLib()
    {
        return m_DailyWordLib;
    }
}
