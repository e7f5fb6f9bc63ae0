/*
 * The invite-friends dialog. Build copies the invitable friends list, sizes the scroll content for
 * two columns, marks every friend as selected and, after a delay, creates one FriendItem row per
 * friend. Row toggles report to Select, which keeps selectFriendID and the "selected/total" label
 * in step. UnCheckAll selects or clears everything at once, and SendAll invites the selected ids.
 * Each scroll change asks every row to recheck whether it lies inside the viewport band. Build
 * also runs again on the FacebookInviteFriendData event, which is added in Start and removed in
 * OnDestroy.
 */
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;
using UIInteractions;
using UnityEngine;
using UnityEngine.UI;
using ZKWCryptoPlayerPrefs;


/// <summary>
/// 邀请好友UI界面
/// </summary>
public class InviteFriendDialog : Dialog
{
    public string json;
    public FriendItem friendItem;
    public RectTransform contentTransform;
    public ScrollRect scrollView;
    public Text txt_Count;
    public Toggle[] tap;
    public GameObject[] panel;
    /// <summary>
    /// Copy of the friend data that the rows and UpdateList read by index, two entries per visual
    /// row.
    /// </summary>
    private List<FBFriendItem> friendData;
    /// <summary>
    /// Ids that are currently ticked; their count is the numerator of txt_Count.
    /// </summary>
    private List<string> selectFriendID = new List<string>();
    /// <summary>
    /// Every offered id; its count is the denominator of txt_Count and the source that select-all
    /// copies from.
    /// </summary>
    private List<string> selectId;

    /// <summary>
    /// These are only defaults: Build replaces itemHeight, bIndex and itemcount using the friend
    /// data and the prefab.
    /// </summary>
    private float itemHeight = 80f;
    private int bIndex = 10;
    private int itemcount = 50;
    public Vector2 spacing;
    public GameObject prefab;
    /// <summary>
    /// Row index that UpdateList fills when it moves rows to the top.
    /// </summary>
    private int uIndex;

    private int instantiateCount = 14;

    private float lastYpos;
    private int lastMoveIndex;

    private List<FriendItem> prefabsList = new List<FriendItem>();

    private Toggle uncheck;
    public Transform[] viewport;
    /// <summary>
    /// Screen-space band for row visibility; initScrollView overwrites both values with the screen
    /// heights of the viewport markers.
    /// </summary>
    private float posUpY = 2000f;
    private float posDownY = -600f;

    protected override void Start()
    {
        base.Start();
        // The Panel_friend toggle acts as select-all: turning it on selects every id, and turning
        // it off clears the selection.
        uncheck = transform.Find("Content/Panel_friend/Toggle").GetComponent<Toggle>();
        uncheck.onValueChanged.AddListener(UnCheckAll);
        selectId = new List<string>();
        // Listening for the event as well as calling Build directly covers data that is already
        // loaded and data that arrives later.
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.FacebookInviteFriendData, Build);
        this.Build();

        ReportDataManager.FacebookInviteFriend();

        // Each tab plays a page-turn sound and shows or hides the panel with the same index, so
        // tap and panel need at least two entries.
        tap[0].onValueChanged.AddListener((isOn) => 
        {
            Sound.instance.Play(Sound.Others.PageTurn, 1f);
            SelectTap(0, isOn); 
        });
        tap[1].onValueChanged.AddListener((isOn) => 
        {
            Sound.instance.Play(Sound.Others.PageTurn, 1f);
            SelectTap(1, isOn); 
        });
    }

    void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.FacebookInviteFriendData, Build);
    }
    public void Build()
    {
        // With no invitable friends list yet, nothing is built; the event listener retries later.
        if (FaceBookManager.InvitableFriends != null)
        {
            // A copy: the rows are built from it after a wait, while a new login refills the list.
            this.friendData = new List<FBFriendItem>(FaceBookManager.InvitableFriends);
            // Caps instantiateCount at 14 and sets bIndex to half of it minus one: 14 friends give
            // bIndex 6, and 5 friends give instantiateCount 5 and bIndex 1.
            if (friendData.Count >= 14)
            {
                instantiateCount = 14;
            }
            else
            {
                instantiateCount = friendData.Count;
            }
            bIndex = instantiateCount / 2 - 1;
            itemcount = friendData.Count;
            // One row step is the prefab height plus the vertical spacing.
            itemHeight = prefab.GetComponent<RectTransform>().sizeDelta.y + spacing.y;

            // Replacing the event drops any earlier listeners, so repeated builds do not stack
            // scroll handlers.
            scrollView.onValueChanged = new ScrollRect.ScrollRectEvent();
            scrollView.onValueChanged.AddListener(OnScrollValueChanged);

            // The row count rounds up for the two columns: 7 friends give 3 + 1 = 4 rows, times
            // itemHeight.
            contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (itemcount / 2 + itemcount % 2) * itemHeight);

            StartCoroutine(initScrollView(this.friendData));
            // Every friend starts ticked, so the label reads n/n.
            foreach (FBFriendItem item in friendData)
            {
                selectId.Add(item.id);
                selectFriendID.Add(item.id);
            }
            txt_Count.text = string.Format("{0}/{1}", selectFriendID.Count.ToString(), selectId.Count.ToString());
        }

    }


    public System.Collections.IEnumerator initScrollView(List<FBFriendItem> data)
    {
        yield return new WaitForSeconds(0.7f);
        //一个bug，有时候获取完数据camera的位置为（0,0，0），造成的结果就是该位置的物体上下限制都是2000，-600
        posUpY = Camera.main.WorldToScreenPoint(viewport[0].position).y;
        posDownY = Camera.main.WorldToScreenPoint(viewport[1].position).y;
        // Polls every 0.1 s until the two heights differ and no longer match the checked pair, so
        // rows are never given a collapsed band.
        if ((posUpY == 2000f && posDownY == -650f) || posUpY == posDownY)
        {
            while ((posUpY == 2000f && posDownY == -650f) || posUpY == posDownY)
            {
                yield return new WaitForSeconds(0.1f);
                posUpY = Camera.main.WorldToScreenPoint(viewport[0].position).y;
                posDownY = Camera.main.WorldToScreenPoint(viewport[1].position).y;
            }
        }
        // Rows go two per line: x is 10 or 310, and y is -(i/2 + 1) × itemHeight. For example, i =
        // 3 gives x 310 and y -2 × itemHeight.
        for (int i = 0; i < data.Count; i++)
        {
            string id = data[i].id.ToString();
            string name = data[i].name;
            string avatarUrl = data[i].photoUrl;
            FriendItem item = Instantiate(friendItem);
            item.gameObject.SetActive(true);
            item.SetUpDownPos(posUpY, posDownY);
            item.Build(id, name, "World 10-5 Level 11", avatarUrl, i);
            item.transform.SetParent(contentTransform);
            item.rectTransform.localScale = Vector3.one;
            // Each lambda captures its own item, so a toggle reports the id of its own row.
            item.toggle.onValueChanged.AddListener((ison) => { Select(item.id, ison); });
            item.transform.localPosition = new Vector3(i % 2 * 300 + 10, -(i / 2 + 1) * itemHeight, 0);
            item.name = "friendItem" + i;
            item.CheckDisableOrShow();
            prefabsList.Add(item);
            // Yielding after each row spreads the creation over frames, one row per frame.
            yield return 0;
        }

        // Records how many rows the content is already scrolled past, from its offset divided by
        // itemHeight.
        lastMoveIndex = Mathf.FloorToInt(Mathf.Abs(contentTransform.anchoredPosition.y / itemHeight));
    }


    void Select(string id, bool ison)
    {
        // Adds an id only once when ticked and removes it when unticked, then refreshes the count
        // label.
        if (ison)
        {
            if (!selectFriendID.Contains(id))
                selectFriendID.Add(id);
        }
        else
        {
            if (selectFriendID.Contains(id))
            {
                var index = selectFriendID.IndexOf(id);
                selectFriendID.RemoveAt(index);
            }
        }
        txt_Count.text = string.Format("{0}/{1}", selectFriendID.Count.ToString(), selectId.Count.ToString());
    }

    public void UnCheckAll(bool ison)
    {
        if (ison)
        {
            // Select-all copies the full id list instead of aliasing it, so later unticks leave
            // selectId intact.
            selectFriendID = new List<string>(selectId);
        }
        else
        {
            selectFriendID.Clear();
        }
        // Setting each toggle fires Select, but the list already matches, so nothing is added or
        // removed twice.
        FriendItem[] items = contentTransform.GetComponentsInChildren<FriendItem>();
        foreach (var item in items)
        {
            item.toggle.isOn = ison;
        }
    }
    public void SendAll()
    {
        // Nothing is sent or reported when no friend is selected.
        if (selectFriendID.Count > 0)
        {
            FBGraph.InviteFriendsWithIDs(selectFriendID, true);

            ReportDataManager.FacebookInviteSend();
            ReportDataManager.FacebookInviteSendCount(selectFriendID.Count);
        }
    }
    public void GoToFriend()
    {
        DialogController.instance.ShowDialog(DialogType.Friends, DialogShow.REPLACE_CURRENT, null);
        this.Close();
    }

    private void SelectTap(int type, bool isOn)
    {
        panel[type].SetActive(isOn);
    }

    /// <summary>
    /// Every scroll event starts one delayed visibility check per row.
    /// </summary>
    private void OnScrollValueChanged(Vector2 vec)
    {
        for (int i = 0; i < prefabsList.Count; i++)
        {
            prefabsList[i].CheckDisableOrShow();
        }
    }



    /// <summary>
    /// Recycles two rows between the ends of prefabsList. isUp false moves the last two to the
    /// front and fills them from friendData at uIndex × 2 and the entry after it, on row uIndex.
    /// isUp true moves the first two to the end and fills them from bIndex in the same way. Each
    /// row's toggle is restored from selectFriendID, and an index error is only logged.
    /// </summary>
    private void UpdateList(bool isUp)
    {
        try
        {
            int index = 0;
            if (!isUp)
            {
                index = prefabsList.Count - 1;
                var gob = prefabsList[index - 1];
                var gob2 = prefabsList[index];
                gob.transform.SetAsFirstSibling();
                gob2.transform.SetAsFirstSibling();
                prefabsList.RemoveAt(index);
                prefabsList.RemoveAt(index - 1);
                prefabsList.Insert(0, gob);
                prefabsList.Insert(1, gob2);
                gob.Build(friendData[uIndex * 2].id.ToString(), friendData[uIndex * 2].name, "level", friendData[uIndex * 2].photoUrl, uIndex * 2); //assign data to this gameobject
                gob2.Build(friendData[uIndex * 2 + 1].id.ToString(), friendData[uIndex * 2 + 1].name, "level", friendData[uIndex * 2 + 1].photoUrl, uIndex * 2 + 1);

                gob.transform.localPosition = new Vector3(10, -(uIndex + 1) * itemHeight, 0);
                gob2.transform.localPosition = new Vector3(310, -(uIndex + 1) * itemHeight, 0);

                gob.toggle.onValueChanged.AddListener((ison) => { Select(gob.id, ison); });
                gob2.toggle.onValueChanged.AddListener((ison) => { Select(gob2.id, ison); });
                // Setting isOn fires the new listener, but Select finds the id already in the
                // matching state, so the selection is unchanged.
                if (!selectFriendID.Contains(gob.id))
                {
                    gob.toggle.isOn = false;
                }
                else
                {
                    gob.toggle.isOn = true;
                }
                if (!selectFriendID.Contains(gob2.id))
                {
                    gob2.toggle.isOn = false;
                }
                else
                {
                    gob2.toggle.isOn = true;
                }

            }
            else
            {
                // Removing at index 0 twice takes the first two rows, because the list shifts
                // after the first removal.
                var gob = prefabsList[index];
                var gob2 = prefabsList[index + 1];
                prefabsList.RemoveAt(index);
                prefabsList.RemoveAt(index);
                prefabsList.Add(gob);
                prefabsList.Add(gob2);

                gob.transform.SetAsFirstSibling();
                gob2.transform.SetAsFirstSibling();
                gob.Build(friendData[bIndex * 2].id.ToString(), friendData[bIndex * 2].name, "level", friendData[bIndex * 2].photoUrl, bIndex * 2); //assign data to this gameobject
                gob2.Build(friendData[bIndex * 2 + 1].id.ToString(), friendData[bIndex * 2 + 1].name, "level", friendData[bIndex * 2 + 1].photoUrl, bIndex * 2 + 1);

                gob.transform.localPosition = new Vector3(10, -(bIndex + 1) * itemHeight, 0);
                gob2.transform.localPosition = new Vector3(310, -(bIndex + 1) * itemHeight, 0);

                gob.toggle.onValueChanged.AddListener((ison) => { Select(gob.id, ison); });
                gob2.toggle.onValueChanged.AddListener((ison) => { Select(gob2.id, ison); });
                if (!selectFriendID.Contains(gob.id))
                {
                    gob.toggle.isOn = false;
                }
                else
                {
                    gob.toggle.isOn = true;
                }
                if (!selectFriendID.Contains(gob2.id))
                {
                    gob2.toggle.isOn = false;
                }
                else
                {
                    gob2.toggle.isOn = true;
                }
            }
        }
        catch (System.Exception)
        {
            BetaLog.Log.Info("FriendData Index Out of Data Error");
        }
    }
}
