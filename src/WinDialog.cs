/*
 * Runs the level-complete dialog. ReActive is the entry point, and its call order matters:
 * CheckUnlock moves the saved level position forward and may start the total-score count-up;
 * WinScoreCalculate sets oldScore and newScore; DoFriendsAnimator then ranks friends against those
 * two totals. AppearProgress fades the result groups in one at a time and finally enables the Next
 * button. NextClick reads the level and numLevels that CheckUnlock captured to pick an ad and a
 * destination, or to run the coin-flight reward first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EventUtil;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class WinDialog : Dialog
{
	[Space]
	public Text textProgerss;

	public Text worldnameText;

	public Text subWorldText;

	public GameObject rewardButton;

	public Transform coins;

	public Transform rewardCoinsTrans;

	public Text NextText;

	public float minVal;

	public float maxVal = 1f;

	public GameObject[] shouldHide;

	public Animator ani;

	public Animator nextButtonAni;

	public ParticleSystem winFlowerPar;

	public winFriendComp _winFriendComp;

	/// <summary>
	/// AppearProgress fades these groups in one by one, after ResetCompAlpha has set them all to
	/// zero.
	/// </summary>
	[Header("通关次序出现UI引用")]
	public CanvasGroup winLevel;

	public CanvasGroup winScore;

	public CanvasGroup winCoreImage;

	public CanvasGroup winNextButton;

	public CanvasGroup fbRegionPart;

	/// <summary>
	/// Rebuilt on each DoFriendsAnimator call and holds the friend list without the player's own
	/// entry.
	/// </summary>
	private List<FBFriendItem> listfb_noself = new List<FBFriendItem>();

	private int numLevels;

	private bool isLastLevel;

	private int world;

	private int subWorld;

	private int level;

	private int startPercent;

	private const string WIN_ACTION_NAME = "win_rewarded_video";

	public Text TotalText;

	/// <summary>
	/// oldScore is the total before this win and newScore the total after it; DoProgressBarIncrease
	/// tweens oldScore itself up to newScore.
	/// </summary>
	private int oldScore;

	private int startScore;

	private int endScore;

	private int newScore;

	/// <summary>
	/// Holds only the AppearProgress run, so OnDisable can stop it.
	/// </summary>
	private Coroutine Win_anicoroutine;

	protected override void Start()
	{
		base.Start();
	}

	public override void ReActive()
	{
		base.ReActive();
		if (_winFriendComp != null)
		{
			_winFriendComp.ReActive();
		}
		ResetCompAlpha();
		EventDispatcher.TriggerEvent(GlobalEvents.ComboStateShow, false, 0);
		CheckUnlock();
		WinScoreCalculate();
		DoFriendsAnimator();
		if (gameObject && gameObject.activeSelf)
		{
			Win_anicoroutine = StartCoroutine(AppearProgress());
		}
		CloseUserGuide();
		WinDataCollect();
	}

	private void OnDisable()
	{
		if (Win_anicoroutine != null)
		{
			StopCoroutine(Win_anicoroutine);
		}
	}

	/// <summary>
	/// Sets the Next button back to non-interactable, so it stays unclickable until AppearProgress
	/// turns it on again.
	/// </summary>
	protected override void Leave()
	{
		base.Leave();
		if (_winFriendComp != null)
		{
			_winFriendComp.Leave();
		}
		if (coins != null && NextText != null && base.transform != null && winNextButton != null)
		{
			coins.gameObject.SetActive(false);
			NextText.text = Language.Get("Next");
			base.transform.localScale = Vector3.one;
			winNextButton.interactable = false;
		}
	}

	private void ResetCompAlpha()
	{
		winLevel.alpha = 0f;
		winScore.alpha = 0f;
		winCoreImage.alpha = 0f;
		winNextButton.alpha = 0f;
		fbRegionPart.alpha = 0f;
	}

	/// <summary>
	/// Runs only when Facebook and Firebase are both logged in and a user id exists; it uploads the
	/// player's data and replaces their own entry in the friend list.
	/// </summary>
	private void UpdateFBData()
	{
		if (!FB.IsLoggedIn || !FireBaseController.Instance || !FireBaseController.Instance.isLogIn)
		{
			return;
		}
		if (FacebookController.FBUserID == string.Empty || FacebookController.FBUserID == null)
		{
			return;
		}
		FireBaseController.Instance.UploadMyData(null);
		FacebookController.RemoveFriendItem(FacebookController.FBUserID);
		FireBaseController.Instance.AddMyItem2FriendList();
	}

	/// <summary>
	/// For example, with a stored total of 1000 and a level score of 120: oldScore is 1000, the
	/// total becomes 1120 (newScore), and TotalText shows 1000 until the count-up. The level label
	/// subtracts one from CurrentAbsLevel, and ReActive calls this after CheckUnlock has already
	/// moved CurrentLevel forward.
	/// </summary>
	private void WinScoreCalculate()
	{
		oldScore = PlayerScore.All_PlayerScore;
		startScore = 0;
		endScore = PlayerScore.Playerscore;
		worldnameText.text = "LEVEL " + (MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsLevel - 1);
		TotalText.text = oldScore.ToString();
		PlayerScore.All_PlayerScore += endScore;
		newScore = PlayerScore.All_PlayerScore;
	}

	private void WinDataCollect()
	{
		try
		{
			UnityReportData.WordLevelWin(MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsLevel.ToString());
			// If the install date was never stored, it defaults to today, giving day 1. A date
			// that fails to parse is swallowed by the catch, and SetPassLevelDay below still runs.
			DateTime dateTime = Convert.ToDateTime(PlayerPrefs.GetString("FirstInstallDay", DateTime.Now.ToShortDateString()));
			if (DateTime.Now < dateTime.AddDays(7.0))
			{
				// The install day counts as day 1, so a win two calendar days after install gives
				// passDay 3.
				int passDay = (DateTime.Now.Date - dateTime.Date).Days + 1;
				PlayerInfoUtils.Set1stWeekPassLevel(passDay);
			}
		}
		catch (Exception)
		{
		}
		PlayerInfoUtils.SetPassLevelDay();
	}

	private void CloseUserGuide()
	{
		// On the first win, guides 0 and 1 are both marked passed, and any open line-word guide is
		// closed.
		if (!Prefs.hasPassGuide(0))
		{
			Prefs.setPassGuide(0);
			Prefs.setPassGuide(1);
			if (!(UserGuid.instance == null) && !(UserGuid.instance.WordRegionTransform == null))
			{
				UserGuid.instance.CloseAllLineWordGuid(UserGuid.instance.WordRegionTransform);
			}
		}
	}

	private IEnumerator AppearProgress()
	{
		// The score is captured at the start, so a change later in the sequence does not alter
		// which branch runs. With a positive score the Next button starts fading 3.32 s after
		// launch (0.4 + 0.6 + 0.92 + 1.4); with zero it starts at 2.42 s.
		int tempScore = PlayerScore.Playerscore;
		winScore.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		yield return new WaitForSeconds(0.1f);
		winLevel.DOFade(1f, 0.2f);
		yield return new WaitForSeconds(0.1f);
		winScore.DOFade(1f, 0.2f);
		yield return new WaitForSeconds(0.1f);
		winCoreImage.DOFade(1f, 0.2f);
		yield return new WaitForSeconds(0.1f);
		fbRegionPart.DOFade(1f, 0.2f);
		yield return new WaitForSeconds(0.6f);
		winFlowerPar.Play();
		winScore.transform.DOScale(1.4f, 0.2f);
		yield return new WaitForSeconds(0.92f);
		if (tempScore > 0)
		{
			ani.enabled = true;
			ani.SetTrigger("Shake");
		}
		_winFriendComp.StartOverAnimation();
		if (tempScore > 0)
		{
			yield return new WaitForSeconds(1.4f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}
		winNextButton.DOFade(1f, 0.5f);
		nextButtonAni.enabled = true;
		winNextButton.interactable = true;
		UpdateFBData();
	}

	private void DoFriendsAnimator()
	{
		try
		{
			// If Firebase has no instance, the exception is caught below and the friend component
			// is hidden.
			if (_winFriendComp == null || !FireBaseController.Instance.isLogIn)
			{
				return;
			}
			List<FBFriendItem> friendList = FacebookController.GetFriendList();
			listfb_noself.Clear();
			if (friendList == null || friendList.Count < 1)
			{
				return;
			}
			foreach (FBFriendItem item in friendList)
			{
				if (item != null && item.id != FacebookController.FBUserID)
				{
					listfb_noself.Add(item);
				}
			}
			// Ranks are one more than the number of friends scoring above a total. For example,
			// with friends at 500, 1100 and 2000, an old total of 1000 gives rank 3 and a new
			// total of 1120 gives rank 2.
			List<FBFriendItem> aboveOld = listfb_noself.FindAll((FBFriendItem x) => x.GetScore() > oldScore);
			List<FBFriendItem> aboveNew = listfb_noself.FindAll((FBFriendItem x) => x.GetScore() > newScore);
			List<FBFriendItem> ordered = listfb_noself.OrderBy((FBFriendItem x) => x.GetScore()).ToList();
			// At least two other friends are needed for the ranked animation; otherwise the
			// component starts with ranks 1 and 1 and no list.
			if (ordered.Count > 1 && aboveOld != null && aboveNew != null)
			{
				_winFriendComp.StartFunc(aboveOld.Count + 1, aboveNew.Count + 1, ordered);
			}
			else if (_winFriendComp != null)
			{
				_winFriendComp.StartFunc(1, 1, null);
			}
		}
		catch (Exception ex)
		{
			if (_winFriendComp != null && _winFriendComp.gameObject != null)
			{
				_winFriendComp.gameObject.SetActive(value: false);
			}
			Debug.LogError(ex.StackTrace);
		}
	}

	private void CheckUnlock()
	{
		subWorld = MonoSingleton<DataManager>.Instance.LevelData.CurrentSubWorld;
		world = MonoSingleton<DataManager>.Instance.LevelData.CurrentWorld;
		level = MonoSingleton<DataManager>.Instance.LevelData.CurrentLevel;
		numLevels = Bravivio.Utils.GetNumLevels(world, subWorld);
		isLastLevel = MonoSingleton<DataManager>.Instance.LevelData.IsLastLevel();
		// Coins are shown only when the final level of a sub-world is cleared at the furthest
		// unlocked point.
		if (level == numLevels - 1 && isLastLevel)
		{
			coins.gameObject.SetActive(value: true);
		}
		// Levels wrap. With 10 levels, clearing level 9 sets CurrentLevel to 0, and the sub-world
		// advances only if it was the unlocked one.
		MonoSingleton<DataManager>.Instance.LevelData.CurrentLevel = (level + 1) % numLevels;
		if (level == numLevels - 1 && subWorld == MonoSingleton<DataManager>.Instance.LevelData.UnlockedSubWorld && world == MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld)
		{
			// Each world has five sub-worlds, so sub-world 4 wraps to 0 and moves to the next
			// world.
			MonoSingleton<DataManager>.Instance.LevelData.CurrentSubWorld = (subWorld + 1) % 5;
			if (subWorld == 4)
			{
				MonoSingleton<DataManager>.Instance.LevelData.CurrentWorld++;
			}
		}
		// isLastLevel was read before the position changed above, so the unlock record moves only
		// when the cleared level was the frontier.
		if (isLastLevel)
		{
			MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld = MonoSingleton<DataManager>.Instance.LevelData.CurrentWorld;
			MonoSingleton<DataManager>.Instance.LevelData.UnlockedSubWorld = MonoSingleton<DataManager>.Instance.LevelData.CurrentSubWorld;
			MonoSingleton<DataManager>.Instance.LevelData.UnlockedLevel = MonoSingleton<DataManager>.Instance.LevelData.CurrentLevel;
			MonoSingleton<DataManager>.Instance.PlayerData.CompleteLevelPerDay++;
			ScoreController.Instance.AddScore(5);
			StartCoroutine(DoProgressBarIncrease());
		}
	}

	private IEnumerator DoProgressBarIncrease()
	{
		// The 2.1 s wait lets the dialog's fade-ins run first. Then the total counts up over 0.8 s
		// in green text and returns to plain text with a scale-down when finished.
		yield return new WaitForSeconds(2.1f);
		Sound.instance.Play(Sound.Others.Win);
		DOTween.To(() => oldScore, delegate(int x)
		{
			oldScore = x;
		}, newScore, 0.8f).OnUpdate(delegate
		{
			TotalText.text = "<color=#72FF03>" + oldScore + "</color>";
		}).OnComplete(delegate
		{
			TotalText.text = oldScore + string.Empty;
			TotalText.transform.DOScale(0.77f, 0.2f);
		})
			.OnStart(delegate
			{
				TotalText.transform.DOScale(1.1f, 0.2f);
				TotalText.text = "<color=#72FF03>" + oldScore + "</color>";
			});
	}

	public void NextClick()
	{
		Sound.instance.PlayButton();
		winNextButton.interactable = false;
		EventDispatcher.TriggerEvent(GlobalEvents.OnHideScoreSlide);
		// Ads and rewards depend on the unlocked absolute level: none at 0, a one-time daily
		// reward at 9, an interstitial at 10 unless ads are removed, and otherwise a channel
		// interstitial except after a sub-world's final level.
		switch (MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsUnlockLevel)
		{
		case 0:
			break;
		case 9:
			if (PlayerPrefs.GetString("FirstDailyRewardShowState").Equals("cannot_show"))
			{
				PlayerPrefs.SetString("FirstDailyRewardShowState", "should_show");
				MyCanvasController.instance.DailyRewardDelayShow(0.3f);
			}
			break;
		case 10:
			if (!CUtils.IsAdsRemoved())
			{
				IronSourceAgent.ShowInterstitial("complete");
			}
			break;
		default:
			if (level < numLevels - 1)
			{
				ChannelAdsController.instance.ShowInterstitial("complete");
			}
			break;
		}
		// This is the same condition that showed the coins in CheckUnlock; CoinsFly then closes
		// the dialog and navigates by itself.
		if (level == numLevels - 1 && isLastLevel)
		{
			StartCoroutine(CoinsFly());
			return;
		}
		Close();
		if (level == numLevels - 1)
		{
			MyCanvasController.instance.ShowCanvas(MyCanvasType.MapWorld);
		}
		else
		{
			MainController.instance.ReActive();
		}
	}

	private IEnumerator CoinsFly()
	{
		EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, true, true);
		Transform rubyBalance = AdsOnSaleIconCtrl.instance.coinTransform;
		Vector3 middlePoint = CUtils.GetMiddlePoint(coins.position, rubyBalance.position, -0.4f);
		Vector3[] waypoints = new Vector3[3]
		{
			coins.position,
			middlePoint,
			rubyBalance.position
		};
		// Ten icons are spawned 0.1 s apart, and the balance is credited 25 once, after the sixth
		// icon has been spawned.
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObj = UnityEngine.Object.Instantiate(MonoUtils.instance.rubyFly);
			gameObj.transform.position = waypoints[0];
			gameObj.transform.localScale = 0.5f * Vector3.one;
			Sound.instance.Play(Sound.Others.GetCoin);
			iTween.MoveTo(gameObj, iTween.Hash("path", waypoints, "speed", 30, "oncomplete", "OnMoveComplete"));
			iTween.ScaleTo(gameObj, iTween.Hash("scale", 0.7f * Vector3.one, "time", 0.3f));
			yield return new WaitForSeconds(0.1f);
			if (i == 5)
			{
				CurrencyController.CreditBalance(25);
			}
		}
		Close();
		EventDispatcher.TriggerEvent(GlobalEvents.RubyBalanceSet, false, false);
		if (level == numLevels - 1)
		{
			MyCanvasController.instance.ShowCanvas(MyCanvasType.MapWorld);
		}
		else
		{
			MyCanvasController.instance.ShowCanvas(MyCanvasType.Game);
		}
	}
}
