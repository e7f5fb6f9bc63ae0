using UnityEngine;

/// <summary>
/// 音效管理
/// <para>Plays the button and effect clips one shot each. The clip arrays are indexed by the enums
/// below, so they hold one clip per value.</para>
/// </summary>
public class Sound : MonoBehaviour
{
    public enum Button
    {
        Default
    }

    public enum Others
    {
        AddScore,
        ClickLetter,
        CoinWord,
        EnterGame,
        ExtraGet,
        GetCoin,
        Getmedal,
        LevelWin,
        MainButton,
        Match,
        MultiHint,
        PageTurn,
        PanelClose,
        PanelShow,
        PassFriend,
        ProgressIncrease,
        Repeat,
        ScoreGet,
        SpecificChangeCell,
        SpecificHint,
        Usehint,
        Win,
        WinAddScore,
        WinPopup,
        WinScoreFlowerSound,
        WinShakeScreen,
        missionconpleted
    }

    public static Sound instance;

    public AudioSource audioSource;
    public AudioClip[] buttonClips;
    public AudioClip[] othersClips;

    void Awake()
    {
        instance = this;
    }

    public void Play(Others type, float volume = 1)
    {
        Play(othersClips, (int)type, volume);
    }

    public void PlayButton(Button type = Button.Default)
    {
        Play(buttonClips, (int)type, 1);
    }

    /// <summary>
    /// A missing clip plays nothing.
    /// </summary>
    private void Play(AudioClip[] clips, int index, float volume)
    {
        if (index < clips.Length && clips[index] != null)
        {
            audioSource.PlayOneShot(clips[index], volume);
        }
    }
}
