/*
 * Shows or hides the line drawer in response to the LineDrawerShow event.
 */
using UnityEngine;
using EventUtil;

public class LineDrawerController : MonoBehaviour
{
    public LineDrawer lineDrawer;
    public RectTransform TextBG;
	private void Start() 
    {
        // The listener is added in Start and removed in OnDestroy.
        EventDispatcher.AddEventListener<bool>(GlobalEvents.LineDrawerShow, OnLineDrawerShow);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<bool>(GlobalEvents.LineDrawerShow, OnLineDrawerShow);
    }

    public void OnLineDrawerShow(bool isShow)
    {
        if(isShow)
        {
            lineDrawer.gameObject.SetActive(true);
        }
        else
        {
            // Hiding collapses the text background to zero width at height 60, then clears the
            // drawn line and stops its tween before deactivating it.
            TextBG.sizeDelta = new Vector2(0f,60f);
            lineDrawer.Clear();
            lineDrawer.KillTweener();
            lineDrawer.gameObject.SetActive(false);
        }
    }
}
