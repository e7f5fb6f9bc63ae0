/*
 * Extends the bonus-word component with a static instance set in Awake, a ban count and a ban icon
 * toggled by ShowBanIcon.
 */
using UnityEngine;

/// <summary>
/// 旧版额外词组件：同 ExtraWordComponent，另有旧版引导用的禁用气泡
/// </summary>
public class ExtraWord : ExtraWordComponent
{
    public static ExtraWord instance;

    public int ExtraWordBanNum;
    public GameObject banIcon;

    private void Awake()
    {
        instance = this;
    }

    public void ShowBanIcon(bool show)
    {
        banIcon.SetActive(show);
    }
}
