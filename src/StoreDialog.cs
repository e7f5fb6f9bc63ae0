/*
 * Builds the in-app purchase list for the configured store inside a scroll view, with an optional
 * sale section at the top. Init chooses items by store id and the player's remove-ads state, Build
 * instantiates a prefab per item type, and two coroutines later size the sale background and
 * auto-scroll the list. While the store exists it hides the banner, shakes the balance on coin
 * pack events, and points the on-sale icon controller's coin target at this dialog, which
 * OnDestroy restores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class StoreDialog : ShopBaseDialog
{
    public RectTransform saleBg;
    public GameObject loadingObj;
    public GameObject content;

    public AnimationClip dialogShowClip;
    /// <summary>
    /// Everything Build instantiates is kept here, so the next Build can destroy the previous list
    /// before adding new objects.
    /// </summary>
    public List<GameObject> listPoolObj = new List<GameObject>();
    /// <summary>
    /// Indexed by position: 0 normal, 1 no-ads, 2 promotion, 3 half hint, 4 free hint, 5 sale
    /// title, 6 promotion no-ads, 7 the object inserted where sale items end, 8 subscription, 9
    /// festival normal. At least ten entries are required.
    /// </summary>
    public List<GameObject> listPrefabs = new List<GameObject>();

    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1f));

    public float scrollMoveDuration = 0.5f;
    public Transform scrollContent;
    public Transform ShopCoinTransform;

    public ScrollRect scrollRect;
    /// <summary>
    /// Auto-scroll tween from AutoMove; it is killed on disable or on any input so the player can
    /// take over scrolling.
    /// </summary>
    Tweener tweener;

    public Transform[] IphonexTransforms;

    //Animator 
    public Animator RubyBalanceAni;

    public override void ReActive()
    {
        base.ReActive();

        content.SetActive(true);
    }

    /// <summary>
    /// The GameObject is re-activated after the base call with only content hidden, so coroutines
    /// and listeners keep running while another dialog covers the store; ReActive shows content
    /// again.
    /// </summary>
    protected override void Leave()
    {
        base.Leave();
        gameObject.SetActive(true);
        content.SetActive(false);
    }

    void ReViewIphoneX()
    {
        if (CUtils.IsIphoneX())
        {
            for (int i = 0; i < IphonexTransforms.Length; i++)
            {
                // A zero duration makes this an instant relative move of 30 units down for each
                // listed transform.
                IphonexTransforms[i].DOBlendableLocalMoveBy(new Vector3(0, -30, 0), 0, false);
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        ReViewIphoneX();
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.ShopCoinAniPack, TriggerRubyAni);

        // OnDestroy puts the controller's own coinTransform back.
        AdsOnSaleIconCtrl.instance.ShopCoinTransform = ShopCoinTransform;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        StopAllCoroutines();
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.ShopCoinAniPack, TriggerRubyAni);

        AdsOnSaleIconCtrl.instance.ShopCoinTransform = AdsOnSaleIconCtrl.instance.coinTransform;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (tweener != null)
            tweener.Kill(false);
        StopAllCoroutines();
    }

    protected override void Init()
    {
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.HideBanner);
        IapStore store = AppFacade.Instance.GetDataManager().BusinessData.ConfigData.IapStore;
        // Without store config only the loading indicator is shown and nothing is built;
        // StopLoading hides it.
        if (store == null)
        {
            StartLoading();
            return;
        }
        string storeId = AppFacade.Instance.GetDataManager().ShopData.StoreId;

        bool haveSub = AppFacade.Instance.GetDataManager().PlayerData.IsSubscription;
        int saleCount = store.GetSaleItemsCount(storeId, haveSub);

        // Players who have removed ads get the attach list, and others get the no-attach list.
        List<IapItem> items = AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd ? store.GetAttatchItemsById(storeId) : store.GetNoAttatchItemsById(storeId);
        Build(items, saleCount);

        StartCoroutine(AutoMove());

        // The open count and the success report happen only after the list has been built.
        AppFacade.Instance.GetDataManager().PlayerData.OpenShopTimes++;
        ReportDataManager.ShopDialogOpenSuccess();
    }

    public void Build(List<IapItem> items, int saleCount)
    {
        for (int i = 0; i < listPoolObj.Count; i++)
        {
            Destroy(listPoolObj[i]);
        }
        listPoolObj.Clear();

        // The sale title is always created first, but its children show only when saleCount is
        // above zero.
        GameObject saleTitleObj = GameObject.Instantiate(listPrefabs[5], scrollContent);
        for (int i = 0; i < saleTitleObj.transform.childCount; i++)
        {
            saleTitleObj.transform.GetChild(i).gameObject.SetActive(saleCount > 0);
        }
        listPoolObj.Add(saleTitleObj);

        for (int i = 0; i < items.Count; i++)
        {

            // The first saleCount items form the sale section, so saleCount 2 inserts the
            // separator just before items[2]. With no sales, no separator is added.
            if (saleCount != 0 && i == saleCount)
            {
                GameObject goRegular = GameObject.Instantiate(listPrefabs[7], scrollContent);
                listPoolObj.Add(goRegular);
                // Coroutines cannot start on an inactive GameObject, so background sizing is
                // skipped when Build runs while hidden.
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(SetSaleBgSize(goRegular.GetComponent<RectTransform>()));
                }
            }
            GameObject obj = null;
            // iapType must be a numeric string; non-numeric text makes int.Parse throw
            // FormatException.
            IapType type = (IapType)(int.Parse(items[i].iapType));
            switch (type)
            {
                case IapType.e_Normal:
                    // The festival variant is used only when isFestivalSale parses to 1, and an
                    // empty value falls back to the plain prefab.
                    if (!string.IsNullOrEmpty(items[i].isFestivalSale) && int.Parse(items[i].isFestivalSale) == 1)
                    {
                        obj = GameObject.Instantiate(listPrefabs[9], scrollContent);
                    }
                    else
                    {
                        obj = GameObject.Instantiate(listPrefabs[0], scrollContent);
                    }
                    break;
                case IapType.e_NoAds:
                    // No-ads offers produce nothing once the player has already removed ads.
                    if(!AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
                    {
                        obj = GameObject.Instantiate(listPrefabs[1], scrollContent);
                    }
                    
                    break;
                case IapType.e_Promotion:
                    obj = GameObject.Instantiate(listPrefabs[2], scrollContent);
                    break;
                case IapType.e_Promotion_NoAds:
                    obj = GameObject.Instantiate(listPrefabs[6], scrollContent);
                    break;
                case IapType.e_Promotion_HalfHint:
                    obj = GameObject.Instantiate(listPrefabs[3], scrollContent);
                    break;
                case IapType.e_Promotion_FreeHint:
                    obj = GameObject.Instantiate(listPrefabs[4], scrollContent);
                    break;
                case IapType.e_Subscription:
                    // A subscription card needs both dates to be valid, and it appears only when
                    // the current UTC time is outside the start-to-end window and the player has
                    // no subscription.
                    if(XUtils.IsValidDate(items[i].startTime) && XUtils.IsValidDate(items[i].endTime))
                    {
                        System.DateTime startTime = System.Convert.ToDateTime(items[i].startTime);
                        System.DateTime endTime = System.Convert.ToDateTime(items[i].endTime);
                        if (!(System.DateTime.UtcNow > startTime && System.DateTime.UtcNow < endTime))
                        {
                            if(!AppFacade.Instance.GetDataManager().PlayerData.IsSubscription)
                            {
                                obj = GameObject.Instantiate(listPrefabs[8], scrollContent);
                            }
                        }
                    }
                    break;
                case IapType.e_LimitSale:
                    // Limit-sale and unknown types leave obj null and are skipped below.
                    break;
                default:
                    break;
            }

            if (obj == null)
                continue;
            listPoolObj.Add(obj);

            ShopBaseItem item = obj.GetComponent<ShopBaseItem>();
            if (item)
            {
                item.iapItem = items[i];
                // isNoAds is converted to an int and then to a bool, so any nonzero value counts
                // as true.
                int ad = System.Convert.ToInt32(item.iapItem.isNoAds);
                // The item is treated as ad-free if the player already removed ads or the item is
                // not flagged no-ads.
                item.isRemoveAds = AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd || !System.Convert.ToBoolean(ad);
                item.dialog = this;
            }
            // Content is reset to position zero after every item that was actually added.
            scrollContent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        }
    }

    public override void StartLoading()
    {
        if (loadingObj != null)
            loadingObj.SetActive(true);
    }

    public override void StopLoading()
    {
        if (loadingObj != null)
            loadingObj.SetActive(false);
    }

    public IEnumerator SetSaleBgSize(RectTransform rectTrans)
    {
        yield return new WaitForSeconds(0.6f);
        
        // After the 0.6 s wait, the height becomes the separator's distance from the top plus the
        // background's own y; a separator at y -400 with the background at y 20 gives 420.
        saleBg.sizeDelta = new Vector2(saleBg.sizeDelta.x, Mathf.Abs(rectTrans.anchoredPosition3D.y) + saleBg.anchoredPosition3D.y);
        // Fades the image alpha to 0.75 over 0.2 s.
        saleBg.GetComponent<Image>().DOFade(0.75f, 0.2f);
    }

    public void CloseButtonClick()
    {
        Close();
        // If the ad manager reports a shop video is ready, the reward video dialog replaces the
        // store; otherwise the manager is asked to load one.
        if (AppFacade.Instance.GetAdManager().ShopVideoIsAvailable())
        {
            DialogController.instance.ShowDialog(DialogType.RewardVideoDialog, DialogShow.REPLACE_CURRENT);
        }
        else
        {
            AppFacade.Instance.GetAdManager().LoadRewardVideo();
        }
        Debug.LogError("close button click logic");
    }

    public override void Close()
    {
        base.Close();
        // Restores the banner hidden in Init.
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ShowBanner);
        saleBg.gameObject.SetActive(false);
    }

    public void TriggerRubyAni()
    {
        RubyBalanceAni.SetTrigger("Shake");
    }

    IEnumerator AutoMove()
    {
        // Waits one fixed update before reading rect heights, and scrolls only when the content is
        // taller than the viewport.
        yield return new WaitForFixedUpdate();
        if (scrollRect.content.rect.height > scrollRect.viewport.rect.height)
        {
            // The tween starts after the show animation's length, then moves content to local y 0
            // over scrollMoveDuration along easeCurve.
            tweener = scrollContent.DOLocalMoveY(0, scrollMoveDuration).SetEase(easeCurve).SetDelay(dialogShowClip.length);
        }
    }

    protected override void Update()
    {
        // Any key or mouse press cancels the auto-scroll so it doesn't fight the player.
        if (Input.anyKeyDown)
        {
            if (tweener != null)
                tweener.Kill(false);
        }

        base.Update();
    }
}
