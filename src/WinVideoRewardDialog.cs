/*
 * Shows the coin reward for a sub-world reward video. When claimed, it plays a ten-coin fly
 * animation toward the balance, credits the reward partway through, closes, and loads the Map
 * scene.
 */
using EventUtil;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class WinVideoRewardDialog : Dialog
{
	public Text DescriptionText;
	public GameObject rubyFly;
	public Transform coins;
	public Button ClaimButton;
    private int reward;

	public WinVideoRewardDialog()
	{
	}
	
	void Start()
    {
        base.Start();
        reward = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig.SubworldRewardVideoConfig.RewardCoin;
		DescriptionText.text = "Congratulations!You earned " + reward.ToString() + " coins.";
	}
	
	public void ClaimButtonClick()
	{
        // Disabled at once so repeated taps cannot start the coroutine twice and credit the reward
        // twice.
        ClaimButton.interactable = false;
        StartCoroutine(CoinsFly());
    }

    IEnumerator CoinsFly()
    {
        // The balance flags are set true while coins fly and back to false at the end.
        EventDispatcher.TriggerEvent<bool, bool>(GlobalEvents.RubyBalanceSet, true, true);
        var rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
        // The midpoint with a -0.4 offset bends the path between the spawn point and the balance.
        var middlePoint = XUtils.GetMiddlePoint(coins.position, rubyBalance.position, -0.4f);
        Vector3[] waypoints = { coins.position, middlePoint, rubyBalance.position };
        for (int i = 0; i < 10; i++)
        {
            GameObject gameObj = Instantiate(rubyFly);
            // Each coin removes itself after 1 s, the same length as its path tween.
            gameObj.GetComponent<RubyFly>().DelayDestroy(1f);
            gameObj.transform.position = waypoints[0];
            gameObj.transform.localScale = 0.2f * Vector3.one;
            Sound.instance.Play(Sound.Others.GetCoin, 1f);
            gameObj.transform.DOScale(0.2f, 0.3f);
            gameObj.transform.DOPath(waypoints, 1, PathType.Linear, PathMode.Full3D, 10);
            // Waits grow by 0.01 s per coin, from 0.06 up to 0.15, for about 1.05 s in total.
            yield return new WaitForSeconds(0.06f + 0.01f * i);
            // The reward is credited once, after the sixth coin's wait, so the balance changes
            // mid-animation.
            if (i == 5)
            {
                AppFacade.Instance.GetDataManager().CurrencyData.CreditBalance(reward);
            }
        }
        Close();
        EventDispatcher.TriggerEvent<bool, bool>(GlobalEvents.RubyBalanceSet, false, false);
        AppFacade.Instance.GetDataManager().ProcessData.Show13UserGuid = true;
        // Single mode unloads the current scene, which ends this dialog along with it.
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
}
