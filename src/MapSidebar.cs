using UnityEngine;

/// <summary>
/// The map's side menu: each of its buttons opens one panel (panelPrefabs, e.g. 0 the worlds
/// panel) over the map. While a panel is open, Escape closes it instead of opening the settings.
/// </summary>
public class MapSidebar : MonoBehaviour
{
    public GameObject[] panelPrefabs;

    private GameObject currentPanel;

    public void ShowPanel(int index)
    {
        HidePanel();
        currentPanel = Instantiate(panelPrefabs[index], transform, false);
        currentPanel.GetComponent<BasePanel>().SetNecessaryElement(this);
        StaticUI.Instance.isMapSidebarShowing = true;
        Sound.instance.Play(Sound.Others.PanelShow);
    }

    public void HidePanel()
    {
        if (currentPanel == null)
        {
            return;
        }
        Destroy(currentPanel);
        currentPanel = null;
        StaticUI.Instance.isMapSidebarShowing = false;
        Sound.instance.Play(Sound.Others.PanelClose);
    }

    void Update()
    {
        if (currentPanel != null && Input.GetKeyDown(KeyCode.Escape) && !DialogController.instance.IsDialogShowing())
        {
            HidePanel();
        }
    }

    void OnDestroy()
    {
        // Leaving the scene with a panel open must not keep Escape blocked in the next one.
        if (currentPanel != null)
        {
            StaticUI.Instance.isMapSidebarShowing = false;
        }
    }
}
