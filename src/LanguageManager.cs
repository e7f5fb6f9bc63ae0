using UnityEngine;

/// <summary>
/// 多语言管理
/// <para>Picks the language from the device (French, German, else English), falling back to English
/// when its table is not shipped.</para>
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public void CheckLanguage()
    {
        string code = "EN";
        if (Application.systemLanguage == SystemLanguage.French)
        {
            code = "FR";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            code = "DE";
        }
        if (!Language.LoadTable(code))
        {
            code = "EN";
            Language.LoadTable(code);
        }
        Language.settings.defaultLangCode = code;
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.LanguageChanged);
    }
}
