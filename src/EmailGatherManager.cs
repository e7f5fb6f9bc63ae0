using UnityEngine;

/// <summary>
/// 邮箱收集管理
/// <para>The email gift offer. This build ships no gather panel, so the offer is off: settings
/// hide its button and the game start shows nothing. ShowPanel opens the mail composer to
/// support.</para>
/// </summary>
public class EmailGatherManager : MonoBehaviour
{
    public bool IsEnable()
    {
        return false;
    }

    public void CheckToShowPanel()
    {
        if (IsEnable())
        {
            ShowPanel();
        }
    }

    public void ShowPanel()
    {
        UnitySentEmail.Send(string.Empty, string.Empty, "support@mail.example");
    }
}
