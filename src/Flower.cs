using DG.Tweening;
using UnityEngine;

/// <summary>
/// The daily puzzle's butterfly: it sits on a letter cell and, when caught, flies to the progress
/// bar. Same as the old Butterfly, but it is handed the bar and stays in the level scene.
/// </summary>
public class Flower : Butterfly
{
    /// <summary>
    /// Takes the size of the cell it leaves and moves to the top UI layer, so it flies above the
    /// board.
    /// </summary>
    public new void setRect(RectTransform parenTransform)
    {
        recttransform.anchorMax = Vector2.one * 0.5f;
        recttransform.anchorMin = Vector2.one * 0.5f;
        recttransform.sizeDelta = parenTransform.sizeDelta;
        transform.SetParent(LevelMaster.instance.PriorUIGroup, false);
    }

    public void MoveBeCatched(DailyProgressBar dailyProgressBar)
    {
        transform.DOMove(dailyProgressBar.transform.position, 1f, false).OnComplete(() =>
        {
            dailyProgressBar.GetFlowerEffect();
            transform.DOScale(Vector3.zero, 1f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }).SetDelay(0.4f).OnStart(() =>
        {
            AnimBol("move");
        });
    }
}
