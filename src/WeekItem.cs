/*
 * Controls one card of a seven-day reward strip: SetStates switches the card's visuals, and
 * claiming a card seals it and plays its reward. The Claim button runs ClaimOnClick, which seals
 * the card at Days[day] and adds one to the GetGiftDay counter in PlayerPrefs. Sealing runs
 * GetGift, which asks SevenDaysAwardsController to show this day's reward unless the Get{index}
 * key already reads "false". ShowGift flies the Award object along a curve and plays the seal
 * animator, and once the counter equals 7, ChangePlayerInfo fills the scrollbar, plays the Spine
 * unlock animation and swaps in the lucky dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Spine.Unity;

public enum DayState
{
    None,
    Tomorrow,
    Claim,
    Seal
}

public class WeekItem : MonoBehaviour
{
    public Image Card;//背景
    public Image Icon;
    public Image GiftBox;
    public Image Seal;
    public Button Claim;//claim按钮
    public Text Title;//数字


    /// <summary>
    /// Day position 0 to 6. It selects the reward in GetGift, the PlayerPrefs key, and the entries
    /// of Days and animsSeal.
    /// </summary>
    public int index;

    public Animator ani;
    public GameObject Award;//下落的奖励
    public SkeletonGraphic SpinAnimator;//pal动画

    public GameObject Dailygiftboxpar;//宝箱 前
    public GameObject Dailygiftboxopenpar;//宝箱 后

    /// <summary>
    /// End of the Award flight in FlyCoin; target0 below is the start.
    /// </summary>
    public Transform target1;//终点
    public Transform target0;//起点
    public Transform startPos;

    private void Start()
    {
        // The lambda reads index when the button is clicked, not when Start runs, so a later
        // change to index takes effect.
        Claim.onClick.AddListener(() => ClaimOnClick(index));
    }

    /// <summary>
    /// 设置卡片状态
    /// </summary>
    /// <param name="state">Current state</param>
    public void SetStates(DayState state)
    {
        switch (state)
        {
            case DayState.None:
                Claim.gameObject.SetActive(false);
                Title.gameObject.SetActive(false);
                Seal.gameObject.SetActive(false);
                Dailygiftboxpar.SetActive(false);
                Dailygiftboxopenpar.SetActive(false);
                Award.SetActive(false);
                break;
            case DayState.Claim:
                Claim.gameObject.SetActive(true);
                Title.gameObject.SetActive(false);
                Seal.gameObject.SetActive(false);
                Award.SetActive(false);
                // Claim starts the BoxJump loop, which repeats until the card is sealed or the
                // component is disabled; a loop of an earlier Claim is stopped first.
                ani.SetTrigger("Jump");
                Dailygiftboxpar.SetActive(true);
                StopAllCoroutines();
                StartCoroutine(BoxJump());
                Dailygiftboxpar.SetActive(true);
                Dailygiftboxopenpar.SetActive(false);
                break;
            // StopAllCoroutines ends the BoxJump loop started by Claim before the reward coroutine
            // begins.
            case DayState.Seal:
                Claim.gameObject.SetActive(false);
                Title.gameObject.SetActive(false);
                ani.SetBool("Idle", false);
                Icon.gameObject.SetActive(false);
                StopAllCoroutines();
                StartCoroutine(GetGift());
                break;
            case DayState.Tomorrow:
                Claim.gameObject.SetActive(false);
                Title.gameObject.SetActive(true);
                Seal.gameObject.SetActive(false);
                Dailygiftboxpar.SetActive(false);
                Dailygiftboxopenpar.SetActive(false);
                break;

        }
    }

    /// <summary>
    /// Every 3 s this retriggers Jump and switches the closed-box object off and on in the same
    /// frame, which makes it go through disable and enable again.
    /// </summary>
    private IEnumerator BoxJump()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            ani.SetTrigger("Jump");
            Dailygiftboxpar.SetActive(false);
            Dailygiftboxpar.SetActive(true);
        }
    }

    /// <summary>
    /// 领取动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetGift()
    {
        yield return new WaitForSeconds(0.3f);
        GiftBox.gameObject.SetActive(false);
        // A missing key reads as an empty string, which differs from "false", so a new day shows
        // its reward. Indices outside 0 to 6 show nothing but are still marked below.
        if (!PlayerPrefs.GetString(string.Format("Get{0}", index)).Equals("false"))
        {
            switch (index)
            {
                case 0:
                    SevenDaysAwardsController.Instance.ShowGift("Hint", 0);
                    break;
                case 1:
                    SevenDaysAwardsController.Instance.ShowGift("Coin", 50);
                    break;

                case 2:
                    SevenDaysAwardsController.Instance.ShowGift("Coin", 55);
                    break;
                case 3:
                    SevenDaysAwardsController.Instance.ShowGift("Hint", 0);
                    break;
                case 4:
                    SevenDaysAwardsController.Instance.ShowGift("Coin", 60);
                    break;
                case 5:
                    SevenDaysAwardsController.Instance.ShowGift("Coin", 65);
                    break;
                case 6:
                    SevenDaysAwardsController.Instance.ShowGift("Coin", 100);
                    break;
            }
        }
        // Records the day under Get{index} through CPlayerPrefs once the reward step has run.
        CPlayerPrefs.SetString("Get" + index, "false");
    }


    /// <summary>
    /// 点击领取按钮
    /// </summary>
    /// <param name="day"></param>
    public void ClaimOnClick(int day)
    {
        // Uses the day argument to pick the card, so the clicked card need not be this one.
        SevenDaysAwardsController.Instance.Days[day].SetStates(DayState.Seal);
        // Counts claims; FlyCoin compares this total with 7 to decide whether to start
        // ChangePlayerInfo.
        PlayerPrefs.SetInt("GetGiftDay", PlayerPrefs.GetInt("GetGiftDay") + 1);
        Debug.Log(PlayerPrefs.GetInt("GetGiftDay"));
    }

    /// <summary>
    /// 飞币飞卡动画
    /// </summary>
    public void ShowGift()
    {
        Seal.gameObject.SetActive(true);
        Award.SetActive(true);
        StartCoroutine(FlyCoin());
    }

    /// <summary>
    /// 飞币飞金卡
    /// </summary>
    /// <returns></returns>
    private IEnumerator FlyCoin()
    {
        // Three waypoints for a Catmull-Rom path: the start, a midpoint from CUtils, and the end.
        Vector3 middlePoint0 = CUtils.GetMiddlePoint(target0.position, target1.position);
        Vector3[] waypoints0 = {
            target0.position,
            middlePoint0,
            target1.position
        };
        // Moves this day's card to sibling position 8 so it draws above earlier siblings during
        // the flight.
        SevenDaysAwardsController.Instance.Days[index].transform.SetSiblingIndex(8);
        Award.transform.position = waypoints0[0];
        // Award grows from half to full size over the same 0.5 s as the path.
        Award.transform.localScale = 0.5f * Vector3.one;
        Award.transform.DOScale(Vector3.one, 0.5f);
        Award.transform.DOPath(waypoints0, 0.5f, PathType.CatmullRom).Play().OnComplete(delegate ()
        {

        }).SetEase(Ease.InOutQuart);

        yield return new WaitForSeconds(1.0f);

        // After 1 s, which is past the 0.5 s flight, the seal animation starts. The next wait uses
        // the length of layer 0's current state at that moment.
        SevenDaysAwardsController.Instance.animsSeal[index].SetBool("IsPlay", true);

        yield return new WaitForSeconds(SevenDaysAwardsController.Instance.animsSeal[index].GetCurrentAnimatorStateInfo(0).length);

        // The unlock starts only when the count equals 7 exactly, so counts above 7 never start
        // it.
        if (PlayerPrefs.GetInt("GetGiftDay") == 7)
        {
            PlayerPrefs.SetString("playinfo", "C");
            StartCoroutine(ChangePlayerInfo());
        }

    }

    /// <summary>
    /// 换皮动皮
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChangePlayerInfo()
    {
        yield return new WaitForSeconds(1);

        // Raises the value by 0.01 per wait of at least 0.02 s; starting from 0, that is 100
        // steps, or at least about 2 s.
        while (SevenDaysAwardsController.Instance.scrollbar.value < 1)
        {
            SevenDaysAwardsController.Instance.scrollbar.value += 0.01f;
            yield return new WaitForSeconds(0.02f);
        }

        // Plays Unlock once on Spine track 1, then waits 1.5 s before closing the seven-day dialog
        // and replacing it with the lucky dialog.
        SpinAnimator.AnimationState.SetAnimation(1, "Unlock", false);
        yield return new WaitForSeconds(1.5f);
        SevenDaysAwardsController.Instance.GetComponent<SevenDialog>().Close();
        DialogController.instance.ShowDialog(DialogType.LuckyDialog, DialogShow.REPLACE_CURRENT);
    }
}
