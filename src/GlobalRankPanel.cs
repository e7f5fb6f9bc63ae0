/*
 * Hosts the leaderboard dialog and swaps a global panel and a local panel in and out as child
 * instances when the tabs change. It keeps the downloaded global ranking text in tempRankInfo so
 * that a rebuilt global panel can reuse it. Start hides the banner and plays the show animation;
 * OnDestroy shows the banner again.
 */
using UnityEngine;
using UnityEngine.UI;
public class GlobalRankPanel : ActivityPanel
{

    [SerializeField]
    GameObject gloPanel;
    [SerializeField]
    GameObject localPanel;
    [SerializeField]
    Transform content;
    GameObject currentPanel;
    [SerializeField]
    Toggle[] toggles;

    [SerializeField]
    GameObject[] buttons;
    MapSidebar mapSidebar;
    int currentpanelNum = -1;
    public Animator anim;
    int currentIndex = 0;
    /// <summary>
    /// GloFriendsPanel writes and reads this; because it lives on this object, it outlives the
    /// child panel that SetGloPanel destroys.
    /// </summary>
    public string tempRankInfo = string.Empty;
    public void ClickGlobleRank(bool change)
    {
        // The bool argument is not used; the toggle states decide, and currentIndex keeps an
        // already open tab from being rebuilt.
        if (toggles[0].isOn)
        {

            if (currentIndex != 0)
            {
                currentIndex = 0;
                SetGloPanel(0);
            }

        }

        if (toggles[1].isOn)
        {
            if (currentIndex != 1)
            {
                currentIndex = 1;
                SetGloPanel(1);
            }

        }
    }

    public override void SetNecessaryElement(MapSidebar mapsidebar)
    {
        mapSidebar = mapsidebar;
    }

    void Start()
    {
        SetGloPanel(0);
        ReportDataManager.RankDialogPop();
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.HideBanner);
        anim.SetTrigger("show");
    }

    void SetGloPanel(int index)
    {
        if (currentpanelNum != index)
        {
            if (currentPanel)
                Destroy(currentPanel);

            if (index == 0)
            {
                currentPanel = Instantiate(gloPanel);

            }
            else
            {
                currentPanel = Instantiate(localPanel);
                currentPanel.GetComponent<LocalFriendsPanel>().SetNecessary(mapSidebar);
            }
            // Parenting under this object is what lets GloFriendsPanel find this component through
            // transform.parent.
            currentPanel.transform.SetParent(transform, false);
        }
    }


    public void ClickToggle(int buttonindex)
    {

        // Only the button at buttonindex stays active; an index outside the array hides them all.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttonindex == i)
            {
                buttons[i].SetActive(true);
            }
            else
            {
                buttons[i].SetActive(false);
            }
        }
    }

    public void Close()
    {
        anim.SetTrigger("hide");
        Sound.instance.Play(Sound.Others.PanelClose, 1f);
        // ClosePanel is called 0.5 later, after the hide animation, and only if a
        // MapActivityCanvas is found.
        Timer.Schedule(this, 0.5f, () =>
        {
            MapActivityCanvas canvas = FindObjectOfType<MapActivityCanvas>();
            if (canvas)
            {
                canvas.ClosePanel();
            }
        });
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ShowBanner);
    }
}
