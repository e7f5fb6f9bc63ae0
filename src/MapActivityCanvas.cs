using EventUtil;
using UnityEngine;

/// <summary>
/// Holds the map's activity panels (panelPrefabs, e.g. 0 the weekly rank panel), one at a time; a
/// panel closes itself through ClosePanel. It also follows the map's daily guide, which
/// MapDailySlider shows once 22 levels are unlocked: a tap on the guide remembers it and opens the
/// daily panel.
/// </summary>
public class MapActivityCanvas : MonoBehaviour
{
    public GameObject[] panelPrefabs;
    public MapSidebar mapSidebar;
    public MapDailySlider mapDailySlider;

    public bool MapSceneGuidIsShowing;

    private GameObject currentPanel;

    void Awake()
    {
        EventDispatcher.AddEventListener<bool>(GlobalEvents.MapSceneDailyShow, OnMapSceneDailyShow);
    }

    void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<bool>(GlobalEvents.MapSceneDailyShow, OnMapSceneDailyShow);
    }

    public void ShowPanel(int index)
    {
        ClosePanel();
        currentPanel = Instantiate(panelPrefabs[index], transform, false);
        ActivityPanel panel = currentPanel.GetComponent<ActivityPanel>();
        panel.SetMapActivityCanvas(this);
        panel.SetNecessaryElement(mapSidebar);
    }

    public void ClosePanel()
    {
        if (currentPanel != null)
        {
            Destroy(currentPanel);
            currentPanel = null;
        }
    }

    void OnMapSceneDailyShow(bool show)
    {
        MapSceneGuidIsShowing = show;
    }

    /// <summary>
    /// The tap on the daily guide: it is hidden and marked shown for good, and the daily panel it
    /// points at opens.
    /// </summary>
    public void ClickMapSceneGuid()
    {
        mapDailySlider.MapDailyGuid.SetActive(false);
        AppFacade.Instance.GetDataManager().PlayerData.MapDailyGuidIsShowed = true;
        StaticUI.Instance.isUserGuideShowing = false;
        EventDispatcher.TriggerEvent<bool>(GlobalEvents.MapSceneDailyShow, false);
        mapDailySlider.ShowDailyPanel();
    }
}
