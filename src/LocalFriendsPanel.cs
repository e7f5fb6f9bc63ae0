using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The friends tab of the rank panel: the player's Facebook friends (the player included once
/// added) by total score, best first.
/// </summary>
public class LocalFriendsPanel : MonoBehaviour
{
    public RankGloInfoCard itemPrefab;
    public Transform content;

    /// <summary>
    /// GlobalRankPanel hands each tab the sidebar; this tab needs nothing from it.
    /// </summary>
    public void SetNecessary(MapSidebar mapSidebar)
    {
    }

    void Start()
    {
        List<FBFriendItem> friends = FaceBookManager.GetFriendList();
        friends.Reverse();
        for (int i = 0; i < friends.Count; i++)
        {
            RankGloInfoCard card = Instantiate(itemPrefab, content);
            card.gameObject.SetActive(true);
            GloInfoCardModel info = new GloInfoCardModel { fbId = friends[i].id, fbName = friends[i].name, headUrl = friends[i].photoUrl, score = friends[i].GetScore().ToString() };
            card.Init(info, null, i + 1);
        }
    }
}
