using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 多语言文本
/// <para>The table of the current language, read from Resources "language/{code}" (a JSON object of
/// key to text). A key the table lacks reads as the key itself.</para>
/// </summary>
public static class Language
{
    /// <summary>
    /// The current language code: "EN", "DE" or "FR".
    /// </summary>
    public class LanguageSettings
    {
        public string defaultLangCode = "EN";
    }

    public static LanguageSettings settings = new LanguageSettings();

    private static Dictionary<string, string> table;

    public static string Get(string key)
    {
        if (table == null)
        {
            LoadTable(settings.defaultLangCode);
        }
        string value;
        if (table != null && table.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    /// <summary>
    /// Makes the language's table current; false, keeping the old one, when it is not shipped.
    /// </summary>
    public static bool LoadTable(string langCode)
    {
        TextAsset asset = Resources.Load<TextAsset>("language/" + langCode);
        if (asset == null)
        {
            return false;
        }
        table = JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
        return true;
    }
}
