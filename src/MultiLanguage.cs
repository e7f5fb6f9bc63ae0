/*
 * Serializable pair that links a UI Text to the localization key BasePanel fills it from.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class MultiLanguage
{
    public Text _Text;
    public string key;
}
