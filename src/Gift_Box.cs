/*
 * Shows the gift box sprite for the seven-day controller's current day index. After a short pause
 * it reveals the prize and hands off to that day's item to present the reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gift_Box : MonoBehaviour
{
    public Sprite[] images;
    public Image box;
    public GameObject Dailygiftboxpar, Dailygiftboxopenpar;
    public Animator ani;
    public GameObject Show;
    void Start()
    {
        box.sprite = images[SevenDaysAwardsController.Instance.index];
        ani.SetBool("Idle", true);
        Dailygiftboxopenpar.SetActive(true);
        Show.SetActive(false);
        StartCoroutine(ShowGift());
    }

    IEnumerator ShowGift()
    {
        yield return new WaitForSeconds(0.4f);
        Show.SetActive(true);
        // Waits for the current animator state's length plus 1.5 seconds, so the opening animation
        // finishes before the reward overlay is closed and the day's gift is shown.
        yield return new WaitForSeconds(ani.GetCurrentAnimatorStateInfo(0).length + 1.5f);
        SevenDaysAwardsController.Instance.Close();
        SevenDaysAwardsController.Instance.Days[SevenDaysAwardsController.Instance.index].ShowGift();
    }

    void Update()
    {
        
    }
}
