using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Where on screen a toast shows.
/// </summary>
public enum ToastPositionEnum
{
    low,
    high
}

/// <summary>
/// 提示条
/// <para>Shows one short message for some seconds; a new message replaces the one showing.</para>
/// </summary>
public class Toast : MonoBehaviour
{
    public static Toast instance;

    public GameObject panel;
    public Text messageText;
    public float lowY = -500f;
    public float highY = 500f;

    void Awake()
    {
        instance = this;
        panel.SetActive(false);
    }

    public void ShowMessage(string msg, float time = 1.5f, ToastPositionEnum position = ToastPositionEnum.low, int fontSize = 40)
    {
        messageText.text = msg;
        messageText.fontSize = fontSize;
        Vector3 pos = panel.transform.localPosition;
        panel.transform.localPosition = new Vector3(pos.x, position == ToastPositionEnum.high ? highY : lowY, pos.z);
        panel.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", time);
    }

    private void Hide()
    {
        panel.SetActive(false);
    }
}
