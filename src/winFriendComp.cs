/*
 * After a win, shows the player's card beside a strip of friend cards and scrolls the strip as the
 * player passes friends. Start sets the panels from the login state, whether the friend download
 * has finished, and whether the current level is the highest unlocked. StartFunc stores the rank
 * range and friends, and SetStartStatus lays out the first cards. StartOverAnimation then, if the
 * rank improved, plays the player's animation and tweens the header left. MoveUpdate runs on each
 * tween update, recycling one card per 200 units scrolled. Leave stops the tweens and ReActive
 * reruns Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BetaLog;
using DG.Tweening;
using Facebook.Unity;

public class winFriendComp : MonoBehaviour
{
    [Header("面板组件")]
    public GameObject loginPanel;
    public GameObject notLoginPanel;
    public GameObject selfWinInfo;
    [Space()]
    public Transform header;
    public winInfoScripts selfInfo;
    public winInfoScripts[] winInfoList;
    public Animator selfAnimation;
    public ParticleSystem selfWinPar;
    public RawImage bgImage;

    /// <summary>
    /// Number of ranks passed: start rank minus end rank.
    /// </summary>
    int overCount;
    /// <summary>
    /// Count of cards recycled so far. It also sets the next scroll threshold in MoveUpdate.
    /// </summary>
    int firstIndex;
    int infoCardIndex;
    /// <summary>
    /// Header x taken in Start. MoveUpdate measures the scroll distance from it.
    /// </summary>
    float startX;
    //从服务器拿到的分数，朋友排名区间和朋友列表
    System.Collections.Generic.List<FBFriendItem> _friend;
    /// <summary>
    /// Player rank before and after the level. endRank below startRank means the player climbed.
    /// </summary>
    int _startRank, _endRank;
    /// <summary>
    /// MoveUpdate picks the next card to recycle as firstIndex modulo this count.
    /// </summary>
    const int cardCount = 4;
    /// <summary>
    /// One cell per friend plus the player. The single cell set to 1, at Length - startRank, marks
    /// the player's starting slot, and arrayIndex walks forward from it.
    /// </summary>
    int[] indexArray;
    int arrayIndex;
    /// <summary>
    /// Card for the last friend placed before the player's final slot. The scroll's OnComplete
    /// renumbers it to endRank + 1.
    /// </summary>
    winInfoScripts optInfoCard;
    bool isBreak;

    Tweener selfTween;
    Tweener friendsTween;

    Vector3 selfOriginPos;
    Vector3 headerOriginPos;
    Vector3[] friendInfoCardOriginPos;

    // Use this for initialization
    void Start()
    {
        // The strip shows only when the player is logged in, friends are downloaded and the
        // current level is the highest unlocked. Every other case hides all three objects.
        if (FB.IsLoggedIn || AppFacade.Instance.GetFireBaseManager().isLogIn)
        {
            if (AppFacade.Instance.GetDataManager().FireBaseData.FireBaseFriendDownLoadFinished)
            {
                if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsLevel == AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel)
                {
                    loginPanel.SetActive(true);
                    notLoginPanel.SetActive(false);
                    selfWinInfo.SetActive(true);
                    startX = header.localPosition.x;
                }
                else
                {
                    loginPanel.SetActive(false);
                    notLoginPanel.SetActive(false);
                    selfWinInfo.SetActive(false);
                }
            }
            else
            {
                loginPanel.SetActive(false);
                notLoginPanel.SetActive(false);
                selfWinInfo.SetActive(false);
            }
        }
        else
        {
            loginPanel.SetActive(false);
            notLoginPanel.SetActive(false);
            selfWinInfo.SetActive(false);
        }
    }

    /// <summary>
    /// The win dialog shows again: the strip is set up as at Start.
    /// </summary>
    public void ReActive()
    {
        // Only panel visibility and startX are reset. Card indexes and the friend data are kept.
        Start();
    }

    /// <summary>
    /// The win dialog closes: the scrolling stops.
    /// </summary>
    public void Leave()
    {
        // Killing without completing skips the OnComplete callbacks, so the final rank numbers are
        // not applied.
        if (selfTween != null)
            selfTween.Kill();
        if (friendsTween != null)
            friendsTween.Kill();
    }

    public void FBButtonClick()
    {
        ButtonClickFB.Instance.OnButtonClick();
    }

    void MoveUpdate()
    {
        // A card is recycled each time the header passes another 200 units. With startX 0 the
        // first threshold is x < -190 and the next is x < -390.
        if (header.transform.localPosition.x < (startX - (firstIndex + 1) * 200 + 10))
        {
            for (int i = 0; i < winInfoList.Length; i++)
            {
                winInfoList[i].ScaleAni();
            }
            infoCardIndex = firstIndex % cardCount;
            // The player's number counts down as the scroll passes friends.
            selfInfo.SetNo(indexArray.Length - arrayIndex + 2);


            // The slot at Length - endRank is the player's final place, so its card hides. Past
            // it, friends shift back by one because the player now holds a slot.
            if (arrayIndex == (indexArray.Length - _endRank))
            {
                winInfoList[infoCardIndex].gameObject.SetActive(false);
            }
            else if (arrayIndex > indexArray.Length - _endRank)
            {
                if ((indexArray.Length - arrayIndex) > 0)
                {
                    winInfoList[infoCardIndex].gameObject.SetActive(true);
                    winInfoList[infoCardIndex].SetInfo(_friend[arrayIndex - 1].score.ToString(), _friend[arrayIndex - 1].photoUrl, (indexArray.Length - arrayIndex));
                }
                else
                    winInfoList[infoCardIndex].gameObject.SetActive(false);
            }
            else
            {
                winInfoList[infoCardIndex].gameObject.SetActive(true);
                winInfoList[infoCardIndex].SetInfo(_friend[arrayIndex].score.ToString(), _friend[arrayIndex].photoUrl, indexArray.Length - arrayIndex - 1);
                optInfoCard = winInfoList[infoCardIndex];
            }
            // The recycled card moves to the right end of the strip, at x 800 on the first
            // recycle, 1000 on the next.
            winInfoList[infoCardIndex].transform.localPosition = new Vector3(600 + (firstIndex + 1) * 200, 0, 0);
            arrayIndex++;
            firstIndex++;
        }
    }
    public void StartFunc(int startRank, int endRank, System.Collections.Generic.List<FBFriendItem> friend)
    {
        // Fewer than two friends hides the whole strip.
        if (friend == null || friend.Count <= 1)
        {
            DisableCompUI();
            return;
        }
        // When not logged in or the download is unfinished, nothing is set up and the UI keeps its
        // Start state.
        if (FB.IsLoggedIn || AppFacade.Instance.GetFireBaseManager().isLogIn)
        {
            if (AppFacade.Instance.GetDataManager().FireBaseData.FireBaseFriendDownLoadFinished)
            {
                _startRank = startRank;
                _endRank = endRank;
                _friend = friend;
                SetStartStatus();
            }
        }
    }

    private void DisableCompUI()
    {
        loginPanel.SetActive(false);
        notLoginPanel.SetActive(false);
        selfWinInfo.SetActive(false);
    }

    #region Start func

    void SetStartStatus()
    {
        // The player's card first shows the all-time score and the starting rank.
        selfInfo.SetInfo(PlayerScore.All_PlayerScore.ToString(), AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl, _startRank);

        if (_friend == null)
        {
            StartCoroutine(BackGroundMove(0.3f));
            for (int i = 0; i < winInfoList.Length; i++)
            {
                winInfoList[i].gameObject.SetActive(false);
            }
            return;
        }
        // Equal ranks mean no friend was passed: only the background scrolls and the cards show
        // the neighbours.
        if (_startRank == _endRank)
        {
            StartCoroutine(BackGroundMove(0.3f));

            indexArray = new int[_friend.Count + 1];
            // startRank must be between 1 and Length, or this assignment throws
            // IndexOutOfRangeException. IndexOf then returns that same cell, so topIndex is Length
            // - startRank.
            indexArray[indexArray.Length - _startRank] = 1;

            //获得当前玩家排名上的朋友位置
            int topIndex = System.Array.IndexOf(indexArray, 1);

            if (topIndex == 0)
            {
                winInfoList[0].gameObject.SetActive(false);
                winInfoList[1].gameObject.SetActive(false);
                winInfoList[2].SetInfo(_friend[topIndex].score.ToString(), _friend[topIndex].photoUrl, _startRank - 1);
            }
            else
            {
                winInfoList[0].SetInfo(_friend[topIndex - 1].score.ToString(), _friend[topIndex - 1].photoUrl, _startRank + 1);
                winInfoList[1].gameObject.SetActive(false);
                // With startRank 1, topIndex equals the friend count, so no _friend[topIndex]
                // exists and the card hides.
                if (topIndex + 1 >= indexArray.Length)
                {
                    winInfoList[2].gameObject.SetActive(false);
                }
                else
                {
                    winInfoList[2].SetInfo(_friend[topIndex].score.ToString(), _friend[topIndex].photoUrl, _startRank - 1);
                }

            }
        }
        else
        {
            indexArray = new int[_friend.Count + 1];
            indexArray[indexArray.Length - _startRank] = 1;

            int topIndex = System.Array.IndexOf(indexArray, 1);

            if (topIndex == 0)
            {
                winInfoList[0].gameObject.SetActive(false);
            }
            else
            {
                winInfoList[0].SetInfo(_friend[topIndex - 1].score.ToString(), _friend[topIndex - 1].photoUrl, _startRank + 1);
            }
            winInfoList[1].gameObject.SetActive(false);

            arrayIndex = topIndex;
            // Example with 5 friends, startRank 4, endRank 2 and four cards: Length 6, topIndex 2,
            // boundary 4. Card 2 gets _friend[2] as rank 3, and card 3 gets _friend[3] as rank 2,
            // which becomes optInfoCard.
            for (int i = 2; i < winInfoList.Length; i++)
            {
                if (arrayIndex >= indexArray.Length)
                {
                    winInfoList[i].gameObject.SetActive(false);
                }
                else if (arrayIndex == (indexArray.Length - _endRank))
                {
                    winInfoList[i].gameObject.SetActive(false);
                }
                else if (arrayIndex > (indexArray.Length - _endRank))
                {
                    winInfoList[i].SetInfo(_friend[arrayIndex - 1].score.ToString(), _friend[arrayIndex - 1].photoUrl, indexArray.Length - arrayIndex);
                }
                else
                {
                    winInfoList[i].SetInfo(_friend[arrayIndex].score.ToString(), _friend[arrayIndex].photoUrl, indexArray.Length - arrayIndex - 1);
                    optInfoCard = winInfoList[i];
                }
                Log.Error("start func" + arrayIndex);
                arrayIndex++;
            }
        }
    }

    #endregion

    #region Start Animation
    public void StartOverAnimation()
    {
        // Runs only when the rank improved.
        if (_endRank < _startRank)
            StartCoroutine(StartMove());
    }

    /// <summary>
    /// After 1.3 s, shifts the background's uvRect x by 0.01 per frame up to distance. The loop
    /// then keeps writing the same rect and never exits on its own.
    /// </summary>
    IEnumerator BackGroundMove(float distance)
    {
        yield return new WaitForSeconds(1.3f);
        float delta = 0;
        while (true)
        {
            delta += 0.01f;
            if (delta >= distance)
            {
                delta = distance;
            }
            yield return null;
            bgImage.uvRect = new Rect(delta, 0, 1, 1);
        }
    }

    IEnumerator StartMove()
    {
        // Passing 2 ranks takes 0.4 s over 600 units: 200 per rank plus one extra 200.
        overCount = _startRank - _endRank;
        float spendTime = overCount * 0.2f;
        int distance = overCount * 200 + 200;
        yield return new WaitForSeconds(1);
        Sound.instance.Play(Sound.Others.PassFriend);
        selfAnimation.enabled = true;
        selfAnimation.SetTrigger("Show");
        // A single pass triggers Finish before the scroll starts and lengthens the scroll by 0.2
        // s. More passes start the scroll first and trigger Finish 0.3 s before it ends.
        if (overCount <= 1)
        {
            yield return new WaitForSeconds(0.3f);
            selfAnimation.SetTrigger("Finish");
            yield return new WaitForSeconds(0.4f);
            selfWinPar.Play();
            friendsTween = header.transform.DOLocalMoveX(header.transform.localPosition.x - distance, spendTime + 0.2f).OnUpdate(MoveUpdate).SetEase(Ease.Linear).OnComplete(() =>
            {
                selfInfo.SetNo(_endRank);
                optInfoCard.SetNo(_endRank + 1);
            });
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            friendsTween = header.transform.DOLocalMoveX(header.transform.localPosition.x - distance, spendTime).OnUpdate(MoveUpdate).SetEase(Ease.Linear).OnComplete(() =>
            {
                selfInfo.SetNo(_endRank);
                optInfoCard.SetNo(_endRank + 1);
            });
            selfAnimation.SetTrigger("Shink");
            selfWinPar.Play();
            yield return new WaitForSeconds(spendTime - 0.3f);
            selfAnimation.SetTrigger("Finish");
            selfWinPar.Stop();
            selfWinPar.Play();

        }
    }
    #endregion
}
