using DG.Tweening;
using UnityEngine;

/// <summary>
/// One sliding panel of the level screen: in place when shown, moved up by hideOffsetY when hidden
/// (a negative offset slides it down).
/// </summary>
public class AnimationStatus : MonoBehaviour
{
    public float hideOffsetY = 300f;
    public float slideTime = 0.4f;

    private bool hasOrigin;
    private float showY;
    private Tween slideTween;

    private float ShowY
    {
        get
        {
            // Taken the first time it is needed, while the panel still sits where the scene put it.
            if (!hasOrigin)
            {
                hasOrigin = true;
                showY = transform.localPosition.y;
            }
            return showY;
        }
    }

    public void ShowAtOnce()
    {
        SetY(ShowY);
    }

    public void HideAtOnce()
    {
        SetY(ShowY + hideOffsetY);
    }

    public void GameStartShow()
    {
        slideTween = transform.DOLocalMoveY(ShowY, slideTime);
    }

    public void GameFinishHide()
    {
        slideTween = transform.DOLocalMoveY(ShowY + hideOffsetY, slideTime);
    }

    private void SetY(float y)
    {
        if (slideTween != null)
        {
            slideTween.Kill();
        }
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x, y, position.z);
    }
}
