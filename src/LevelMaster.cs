/*
 * Sets up the level scene and manages the rewarded-video TV button. On start it resets the level
 * position if any saved index key is missing, loads the level and initializes the game. It then
 * watches video availability through a 10-second poll, the IronSource availability event and two
 * global events, and OnDestroy removes those subscriptions. The TV button is shown only when the
 * ad manager reports a game video. It is hidden when a video is shown, when ads are removed, and
 * when videos run out or become unavailable. Other scripts reach it through the static instance
 * and use its two UI groups as parents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class LevelMaster : MonoBehaviour
{

    static LevelMaster _instance = null;
    /// <summary>
    /// Finds the scene's LevelMaster on first use and caches it. While none exists it returns null
    /// and searches again on each access.
    /// </summary>
    public static LevelMaster instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelMaster>();
            }
            return _instance;
        }
    }

    public Transform BaseUIGroup;
    public Transform PriorUIGroup;

    public GameObject shopButtonLimitSale;

    public GameTV gameTV;

    public PlayLogic.UserGuid userGuide;

    public BaseGame gamePtr;


    void Start()
    {
        // Runs before LoadGameLevel, so a fresh save has its starting level set before loading.
        CheckLevelIndex();

        AppFacade.Instance.GetDataManager().LevelData.LoadGameLevel();

        gamePtr.Init();

        OtherStatusInit();

        StartCoroutine(CycleCheckTVButton());

        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.RemoveAd, DisableTVButton);
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.RewardVideoRunOutOf, DisableTVButton);

        ReportDataManager.Loading_level();
    }

    public void JoinBaseUIGroup(Transform transform)
    {
        transform.SetParent(BaseUIGroup);
    }

    public void JoinPriorUIGroup(Transform transform)
    {
        transform.SetParent(PriorUIGroup);
    }


    void CheckLevelIndex()
    {
        // Missing any one of the three keys counts as no saved position. Play then restarts at
        // Classic world 0, sub-world 0, level 0.
        if (!CPlayerPrefs.HasKey("current_world") || !CPlayerPrefs.HasKey("current_sub_world") || !CPlayerPrefs.HasKey("current_level") )
        {
            AppFacade.Instance.GetDataManager().LevelData.gameMode = LevelData.GameMode.Classic;

            AppFacade.Instance.GetDataManager().LevelData.CurrentWorld = 0;
            AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld = 0;
            AppFacade.Instance.GetDataManager().LevelData.CurrentLevel = 0;

            if (AppFacade.Instance.GetDataManager() && AppFacade.Instance.GetDataManager().ProcessData != null)
            {
                AppFacade.Instance.GetDataManager().ProcessData.LevelTemp = 1;
            }
        }
    }

    private void OnDestroy()
    {
        // Matches the subscription in OtherStatusInit, so the static event no longer calls into a
        // destroyed object.
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;

        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.RemoveAd, DisableTVButton);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.RewardVideoRunOutOf, DisableTVButton);

    }

    #region Private

    void OtherStatusInit()
    {
        // The button starts hidden, and SetTVButton shows it after one second if a game video is
        // ready.
        gameTV.gameObject.SetActive(false);

        if (AppFacade.Instance.GetDataManager().ShopData.LimitSaleIsActive)
        {
            shopButtonLimitSale.SetActive(true);
        }
        StartCoroutine(SetTVButton());



        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
    }

    void DisableTVButton()
    {
        gameTV.gameObject.SetActive(false);
    }

    IEnumerator SetTVButton()
    {
        yield return new WaitForSeconds(1);

        if (AppFacade.Instance.GetAdManager().GameVideoIsAvailable())
        {
            // Activation and the appear effect happen only when the button is hidden, so repeated
            // checks do not restart the effect on a visible button.
            if (!gameTV.gameObject.activeSelf)
            {
                gameTV.gameObject.SetActive(true);
                gameTV.SetAppearEffect();
            }
        }
    }

    public void TVButtonClick()
    {
        AppFacade.Instance.GetAdManager().ShowGameRewardVideo();
        gameTV.gameObject.SetActive(false);
    }

    public void CheckTVButton()
    {
        if (AppFacade.Instance.GetAdManager().GameVideoIsAvailable())
        {
            if (!gameTV.gameObject.activeSelf)
            {
                gameTV.gameObject.SetActive(true);
                gameTV.SetAppearEffect();
            }
        }
    }

    /// <summary>
    /// Unlike CheckTVButton, this uses the availability check that ignores the cooldown. It also
    /// plays the normal effect and the Shake trigger, and it hides the button when no video is
    /// available.
    /// </summary>
    public void CheckTVButton_IgnoreCD()
    {
        if (AppFacade.Instance.GetAdManager().GameVideoIsAvailable_IgnoreCD())
        { 
            if (!gameTV.gameObject.activeSelf)
            {
                gameTV.gameObject.SetActive(true);
                gameTV.SetAppearEffect();
                gameTV.SetNormalEffect();
                gameTV.ani.SetTrigger("Shake");
            }
        }
        else
        {
            gameTV.gameObject.SetActive(false); 
        }
    }

    /// <summary>
    /// Polls every 10 seconds for as long as this component runs. It only shows the button and
    /// never hides it.
    /// </summary>
    IEnumerator CycleCheckTVButton()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            CheckTVButton();
        }
    }

    /// <summary>
    /// When a video becomes available, the one-second delayed show starts again; when none is
    /// available, the button hides at once.
    /// </summary>
    void OnRewardedVideoAvailabilityChanged(bool isAvailable)
    {
        if (isAvailable == true)
        {
            StartCoroutine(SetTVButton());
        }
        else
        {
            gameTV.gameObject.SetActive(false);
        }
    }

    void TestLevelFunc()
    {
        AppFacade.Instance.GetDataManager().LevelData.gameMode = LevelData.GameMode.Classic;
        AppFacade.Instance.GetDataManager().LevelData.CurrentWorld = 0;
        AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld = 0;
        AppFacade.Instance.GetDataManager().LevelData.CurrentLevel = 6;
    }

    void TestLevelFuncDaily()
    {
        AppFacade.Instance.GetDataManager().LevelData.gameMode = LevelData.GameMode.Daily;
    }



    #endregion
}
