using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Last week's ranking in full, one PreviewItem a player. GloFriendsPanel clones the panel's
/// parent and fills the clone; Close destroys that clone.
/// </summary>
public class PreViewPanel : MonoBehaviour
{
    public PreviewItem itemPrefab;
    public Transform content;

    public void InitSelf(List<GloInfoCardModel> lastWeekList)
    {
        for (int i = 0; i < lastWeekList.Count; i++)
        {
            PreviewItem item = Instantiate(itemPrefab, content);
            item.gameObject.SetActive(true);
            item.Init(lastWeekList[i], i + 1);
        }
    }

    public void Close()
    {
        Sound.instance.Play(Sound.Others.PanelClose, 1f);
        Destroy(transform.parent.gameObject);
    }
}
