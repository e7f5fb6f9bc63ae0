/*
 * Plays a one-shot score popup. ShowComboNum runs as a coroutine that swaps in the daily progress
 * bar's three-score sprite and chains DOTween steps through their completion callbacks. The chain
 * ends by pulsing the bar's score pack and destroying the popup. Leaving the game canvas destroys
 * it at once instead, through a listener added in Start and removed in OnDestroy.
 */
using DG.Tweening;
using EventUtil;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddScoreSprite : MonoBehaviour
{
    public Image scoreSprite;

    private void Start()
    {
        EventDispatcher.AddEventListener(GlobalEvents.LeaveGameCanvas, DestroySelfAtOnce);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveEventListener(GlobalEvents.LeaveGameCanvas, DestroySelfAtOnce);
    }

    public Image GetImage()
    {
        return scoreSprite;
    }

    /// <summary>
    /// Waits half a second after the caller's last tween has finished, then removes the popup.
    /// </summary>
    public IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    public IEnumerator ShowComboNum(DailyProgressBar dailyProgressBar)
    {
        Debug.LogError("start show combo num");
        yield return new WaitForSeconds(0.2f);
        // The popup starts 312 units left of the parent's origin. Each later Y move reads the
        // current localPosition, so the rises add up: 64, then 12.8, then 51.2, which is 128 units
        // above the start in all.
        transform.localPosition = Vector3.zero-new Vector3(312.0f,0,0);
        var sr = GetImage();
        var tf = transform;
        sr.sprite = dailyProgressBar.threeScoreSprite;
        tf.DOScale(1.0f, 0.3f);
        tf.DOLocalMoveY(tf.localPosition.y+64.0f, 0.3f).SetEase(Ease.Linear);
        // Each stage starts only when the previous fade or move completes. The order is: fade in,
        // a small rise while scaling to 1.1, fade out, then the flight to the flower.
        sr.DOFade(1.0f, 0.3f).OnComplete(() =>
        {
            Debug.LogError("start show combo num1");
            tf.DOScale(1.1f, 0.3f);
            tf.DOLocalMoveY(tf.localPosition.y + 12.8f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
             {
                 Debug.LogError("start show combo num2");
                 tf.DOLocalMoveY(tf.localPosition.y + 51.2f, 0.3f).SetEase(Ease.Linear);
                 sr.DOFade(0.0f, 0.3f).OnComplete(() =>
                 {
                     Debug.LogError("start show combo num3");
                     tf.DOScale(0.4f, 0.5f);
                     // The target is the flower's world position, so the flight does not depend on
                     // which parent either transform sits under.
                     tf.DOMove(dailyProgressBar.scoreFlowerTrans.position, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                     {
                         Debug.LogError("start show combo num4");
                         dailyProgressBar.scorePack.PackScale();
                         StartCoroutine(DestroySelf());
                     });

                 });
             });
           
        });
    }
    void DestroySelfAtOnce() {
        Destroy(this.gameObject);
    }

}
