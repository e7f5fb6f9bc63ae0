using System.Linq;
using UnityEngine;

/// <summary>
/// The inbox, one of the map's side panels: a row for each friend who sent gifts (that friend's
/// gifts are claimed together, their number shown as times) and a row for each weekly rank reward
/// queued on this device. A claimed row removes itself; the panel stays open under the gift dialog.
/// </summary>
public class InBoxPanel : BasePanel
{
    public Transform content;
    public InBoxItem itemPrefab;

    public override void Start()
    {
        base.Start();
        FireBaseData data = AppFacade.Instance.GetDataManager().FireBaseData;
        foreach (IGrouping<string, Gift> sender in data.Gifts.GroupBy(x => x.fromfbid))
        {
            AddItem(sender.First(), sender.Count());
        }
        for (int i = 0; i < data.giftList.Count; i++)
        {
            AddItem(data.giftList[i], 1);
        }
    }

    void AddItem(Gift gift, int times)
    {
        InBoxItem item = Instantiate(itemPrefab, content, false);
        item.name = "InBoxItem" + content.childCount;
        item.gameObject.SetActive(true);
        item.SetInfo(gift, null, times, null);
    }
}
