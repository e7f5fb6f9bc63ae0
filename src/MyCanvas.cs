using DG.Tweening;
using UnityEngine;

/// <summary>
/// One canvas of the older one-scene version, switched by MyCanvasController. Showing it activates
/// it and calls its screen's ReActive; hiding it calls CloseNeedDo and deactivates it.
/// </summary>
public class MyCanvas : MonoBehaviour
{
    [HideInInspector]
    public MyCanvasType canvasType;

    public CanvasGroup canvasGroup;

    /// <summary>
    /// Fades the canvas in over 0.3 s.
    /// </summary>
    public void Show()
    {
        ShowAtOnce();
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1f, 0.3f);
    }

    public void ShowAtOnce()
    {
        gameObject.SetActive(true);
        canvasGroup.alpha = 1;
        GetComponent<BaseController>().ReActive();
    }

    public void Hide()
    {
        GetComponent<BaseController>().CloseNeedDo();
        gameObject.SetActive(false);
    }
}
