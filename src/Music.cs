using UnityEngine;

/// <summary>
/// 背景音乐管理
/// <para>One looping source; the clips are indexed by Type. "music_enabled" turns it off.</para>
/// </summary>
public class Music : MonoBehaviour
{
    public enum Type
    {
        None,
        Main,
        Daily
    }

    public static Music instance;

    public AudioSource audioSource;
    public AudioClip[] musicClips;

    void Awake()
    {
        instance = this;
    }

    public bool IsEnabled()
    {
        return CPlayerPrefs.GetBool("music_enabled", true);
    }

    /// <summary>
    /// Switches to the type's clip and plays it looped when music is on.
    /// </summary>
    public void Play(Type type)
    {
        int index = (int)type;
        if (index >= musicClips.Length || musicClips[index] == null)
        {
            return;
        }
        audioSource.clip = musicClips[index];
        audioSource.loop = true;
        if (IsEnabled())
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// Goes on after a rewarded video paused the game.
    /// </summary>
    public void UnPauseMusic()
    {
        audioSource.UnPause();
    }
}
