using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of one reward with its count.
/// </summary>
public class GiftItem : MonoBehaviour
{
    public Text numText;

    public void SetText(string text)
    {
        numText.text = text;
    }
}
