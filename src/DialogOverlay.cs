/*
 * Shows and hides a full-screen dimming image in response to DialogOverlayShow and
 * DialogOverlayHide events, fading its alpha with DOTween. Each show pushes a canvas sorting order
 * onto a stack and each hide pops one, so nested dialogs restore the previous order. The overlay
 * is switched off outright whenever a scene loads, and the listeners are added once per process
 * through a static flag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DialogOverlay : MonoBehaviour {

    public Canvas overlayCanvas;
    private Image overlay;
    private Tweener tweener;
    private Stack<int> rankStack = new Stack<int>(); // 堆栈记录每次修改之前的排序值,供修改结束的时候恢复

    /// <summary>
    /// Static, so only the first DialogOverlay to run Start registers the event handlers.
    /// </summary>
    private static bool subscribed = false;

    private void Awake(){
        overlay = GetComponent<Image>();
    }

    void Start()
    {
        if (!subscribed)
        {
            subscribed = true;

            rankStack.Clear();
            EventUtil.EventDispatcher.AddEventListener<float, int>(GlobalEvents.DialogOverlayShow, OnDialogOverlayShow);
            EventUtil.EventDispatcher.AddEventListener<float>(GlobalEvents.DialogOverlayHide, OnDialogOverlayHide);
        }
    }

    #region 添加关卡改变监听 -- Reset时隐藏整个遮罩

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        overlay.enabled = false;
    }

    #endregion

    private void OnDialogOverlayShow(float time = 0.3f, int rank = -1)
    {
        rankStack.Push(rank);
        // Peek returns the rank just pushed: a show with rank 5 and then one with rank 8 gives
        // sortingOrder 8.
        overlayCanvas.sortingOrder = rankStack.Peek();

        // Killing the running tween stops a pending hide's OnComplete from disabling the overlay
        // after this show.
        if(tweener != null) {
            tweener.Kill();
        }
		
		overlay.enabled = true;
		tweener = overlay.DOFade(0.443f, time);
    }

    private void OnDialogOverlayHide(float time = 0.3f)
    {
        // Pop needs a matching earlier show and throws on an empty stack. With 5 and 8 stacked, a
        // hide leaves 5; with nothing left the order becomes -1.
        rankStack.Pop();
        if (rankStack.Count != 0)
        {
            overlayCanvas.sortingOrder = rankStack.Peek();
        }
        else 
        {
            overlayCanvas.sortingOrder = -1;
        }

        if(tweener != null) {
            tweener.Kill();
        }
		
		// Alpha is reset to the shown value first, so the fade always starts from 0.443 even if a
		// show tween was killed midway.
		overlay.SetColorAlpha(0.443f);
        tweener = overlay.DOFade(0f, time).OnComplete(() =>
		{
			overlay.enabled = false; //防止overlay遮挡设置界面
		});
    }

    private void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener<float, int>(GlobalEvents.DialogOverlayShow, OnDialogOverlayShow);
        EventUtil.EventDispatcher.RemoveEventListener<float>(GlobalEvents.DialogOverlayHide, OnDialogOverlayHide);
    }
}
