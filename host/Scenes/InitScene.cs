using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static SceneParts;

/// <summary>
/// The loading scene: Main shows the bar while StartApp starts the game. The persistent
/// GameManagers object holds the scene singletons every later scene uses (StartApp with its
/// AppConnectSer, StaticUI with the settings panel, DialogController with one prefab per
/// DialogType, Sound, Music, Toast, ConsoleManager, PromoteController, MonoUtils, DialogOverlay,
/// the coin balance); LoginBg keeps the login background.
/// </summary>
public static class InitScene
{
    public static void Build()
    {
        BuildMain();
        BuildGameManagers();
        BuildLoginBg();
    }

    private static void BuildMain()
    {
        GameObject root = new GameObject("Main", typeof(Canvas));
        Main main = root.AddComponent<Main>();
        main.loading = Child(root, "Loading").AddComponent<Image>();
        // Image.fillAmount runs from 0 to 1, so the loading bar starts empty.
        main.loading.fillAmount = 0f;
        main.progressText = Child(root, "ProgressText").AddComponent<Text>();
    }

    private static void BuildGameManagers()
    {
        GameObject root = new GameObject("GameManagers");
        // The singletons below are children of this object, so they share its lifetime.
        root.AddComponent<GameManagers>();

        // StartApp lives here, not in the scene: its 0.3 s Facebook timer and the AppConnectSer that
        // Facebook's start reports to must outlive "Init".
        GameObject startApp = Child(root, "StartApp");
        startApp.AddComponent<AppConnectSer>();
        startApp.AddComponent<StartApp>();

        StaticUI staticUI = Child(root, "StaticUI", typeof(Canvas)).AddComponent<StaticUI>();
        // The settings panel is built as a child of the StaticUI canvas and comes back already
        // inactive.
        staticUI.settingPanel = BuildSettingPanel(staticUI.gameObject);

        // baseDialogs is indexed by (int)DialogType; slots that no Put call fills stay null.
        Child(root, "DialogController").AddComponent<DialogController>().baseDialogs = BuildDialogs();

        GameObject soundObject = Child(root, "Sound");
        Sound sound = soundObject.AddComponent<Sound>();
        sound.audioSource = soundObject.AddComponent<AudioSource>();
        // Clips makes one clip per enum name, named after it, so each enum value has a matching
        // clip; for example, a three-member enum gives a three-clip array.
        sound.buttonClips = Clips(typeof(Sound.Button));
        sound.othersClips = Clips(typeof(Sound.Others));

        GameObject musicObject = Child(root, "Music");
        Music music = musicObject.AddComponent<Music>();
        music.audioSource = musicObject.AddComponent<AudioSource>();
        music.musicClips = Clips(typeof(Music.Type));

        Toast toast = Child(root, "Toast", typeof(Canvas)).AddComponent<Toast>();
        toast.panel = Child(toast.gameObject, "ToastPanel");
        toast.messageText = Child(toast.panel, "Message").AddComponent<Text>();
        // The toast panel starts hidden, and only its own Toast component holds a reference to it.
        toast.panel.SetActive(false);

        Child(root, "ConsoleManager").AddComponent<ConsoleManager>();
        Child(root, "PromoteController").AddComponent<PromoteController>();

        MonoUtils monoUtils = Child(root, "MonoUtils").AddComponent<MonoUtils>();
        monoUtils.rubyFly = RubyFlyPrefab();
        monoUtils.rubypar_shop = Prefabs.Build(() => new GameObject("RubyParShop", typeof(ParticleSystem)));
        // Unlike rubypar_shop, this particle object is a scene child rather than a prefab, and it
        // starts inactive.
        monoUtils.currentlevelpar = Child(monoUtils.gameObject, "CurrentLevelPar", typeof(ParticleSystem));
        monoUtils.currentlevelpar.SetActive(false);

        GameObject overlayObject = Child(root, "DialogOverlay", typeof(Image));
        Canvas overlayCanvas = overlayObject.AddComponent<Canvas>();
        // A sorting order of -1 places the overlay canvas below canvases left at the default order
        // 0.
        overlayCanvas.sortingOrder = -1;
        // The overlay's Image starts disabled, so the overlay draws nothing at first.
        overlayObject.GetComponent<Image>().enabled = false;
        overlayObject.AddComponent<DialogOverlay>().overlayCanvas = overlayCanvas;

        GameObject balance = Child(root, "CoinBalance", typeof(Canvas));
        AdsOnSaleIconCtrl coins = balance.AddComponent<AdsOnSaleIconCtrl>();
        // The coin icon's transform, the Animator on the balance root and the hidden sale icon are
        // all handed to one AdsOnSaleIconCtrl.
        coins.coinTransform = Child(balance, "Coin", typeof(Image)).transform;
        coins.rubyAni = balance.AddComponent<Animator>();
        coins.saleIcon = Child(balance, "SaleIcon", typeof(Image));
        coins.saleIcon.SetActive(false);
    }

    /// <summary>
    /// The settings menu: its content slides over the panel; inactive until StaticUI.InitStatUI.
    /// </summary>
    private static SettingPanel BuildSettingPanel(GameObject parent)
    {
        GameObject panelObject = Child(parent, "SettingPanel");
        ((RectTransform)panelObject.transform).sizeDelta = new Vector2(1080f, 1920f);
        SettingPanel panel = panelObject.AddComponent<SettingPanel>();
        panel.canvasGroup = panelObject.AddComponent<CanvasGroup>();
        // The panel starts fully transparent through its CanvasGroup.
        panel.canvasGroup.alpha = 0f;
        panel.OverMask = Child(panelObject, "OverMask").AddComponent<Image>();

        panel.content = Child(panelObject, "Content");
        ((RectTransform)panel.content.transform).sizeDelta = new Vector2(800f, 1920f);
        // Each button calls the named SettingPanel method when clicked; only the buttons the panel
        // must reach later are kept in its fields.
        AddButton(panel.content, "HowToPlayButton", panel, "ClickSelectHowToPlay");
        panel.ConsoleEntryGameObject = AddButton(panel.content, "ConsoleButton", panel, "ClickCommondButton");
        AddButton(panel.content, "ShopButton", panel, "OnClickShop");
        AddButton(panel.content, "EmailButton", panel, "OnClickEmail");
        // SettingButtons sits on the panel object itself, and the Facebook button's object is
        // shared between it and the panel's click handler.
        panelObject.AddComponent<SettingButtons>().fbButton = AddButton(panel.content, "FacebookButton", panel, "OnClickFaceBook");
        panel.rateButton = AddButton(panel.content, "RateButton", panel, "OnClickRate");
        panel.RestoreButton = AddButton(panel.content, "RestoreButton", panel, "RestoreButtonClick");
        panel.EmailGift = AddButton(panel.content, "EmailGift", panel, "EmailGiftClick");
        panel.EmailGift.SetActive(false);
        AddButton(panel.content, "CloseButton", panel, "CloseSetting");
        GameObject bottom = AddButton(panel.content, "BottomButton", panel, "BottomButtonClick");
        panel.bottomButton = bottom.GetComponent<Button>();
        // The bottom button's Button and Image come from the one object AddButton made, and its
        // icon is a separate child Image.
        panel.bottomButtonFatherImage = bottom.GetComponent<Image>();
        panel.bottomButtonImage = Child(bottom, "Icon").AddComponent<Image>();
        // These sprites carry only names, so the bottom icon can be told apart by which one is
        // set.
        panel.backSprite = NewSprite("Back");
        panel.homeSprite = NewSprite("Home");
        panel.logoSprite = NewSprite("Logo");
        panel.close_Iphonex = Child(panel.content, "CloseIphoneX");
        panel.close_Iphonex.SetActive(false);
        panel.VersionText = Child(panel.content, "Version").AddComponent<Text>();

        // The panel is deactivated only after every child and field is set; its children then
        // count as inactive through activeInHierarchy.
        panelObject.SetActive(false);
        return panel;
    }

    private static void BuildLoginBg()
    {
        GameObject root = new GameObject("LoginBg");
        LoginBgController controller = root.AddComponent<LoginBgController>();
        Child(root, "Background", typeof(Image));
        // The Spine SkeletonAnimation sits on its own child, apart from the background Image.
        controller.animator = Child(root, "Spine").AddComponent<SkeletonAnimation>();
    }

    // ---- dialogs ----

    /// <summary>
    /// One prefab per DialogType, named after it, holding the dialog's class (a plain Dialog where
    /// the game has none) on a Canvas, a CloseButton and the button of its main action.
    /// </summary>
    private static Dialog[] BuildDialogs()
    {
        // The array has one slot per DialogType member, so indexing by (int)type needs the enum
        // values to run from 0 up without gaps.
        Dialog[] dialogs = new Dialog[Enum.GetValues(typeof(DialogType)).Length];

        // Each call builds a prefab from the factory and stores its Dialog component (the T just
        // added) in that type's slot.
        void Put<T>(DialogType type, string action = null, Action<T> setup = null) where T : Dialog
        {
            dialogs[(int)type] = Prefabs.Build(() =>
            {
                GameObject go = new GameObject(type.ToString(), typeof(Canvas));
                T dialog = go.AddComponent<T>();
                // Only the Shop dialog's close handler is named CloseButtonClick; every other
                // dialog uses CloseButton.
                AddButton(go, "CloseButton", dialog, type == DialogType.Shop ? "CloseButtonClick" : "CloseButton");
                if (action != null)
                    AddButton(go, action + "Button", dialog, action);
                if (setup != null)
                    setup(dialog);
                return go;
            }).GetComponent<Dialog>();
        }

        Put<AnswerDialog>(DialogType.AnswerDialog, "Claim");
        Put<BackDialog>(DialogType.BackDialog, "Claim");
        Put<ChooseSyncDataDialog>(DialogType.ChooseSyncDataDialog, "ChooseLocal", d =>
        {
            // The local choice is wired through Put's action argument, and the online choice is
            // added here.
            AddButton(d.gameObject, "ChooseOnlineButton", d, "ChooseOnline");
            d.localLevel = Child(d.gameObject, "LocalLevel").AddComponent<Text>();
            d.onlineLevel = Child(d.gameObject, "OnlineLevel").AddComponent<Text>();
        });
        Put<ConsoleDialog>(DialogType.ConsoleDialog, "ClickCommond", d =>
        {
            InputField input = Child(d.gameObject, "CommandInput").AddComponent<InputField>();
            d.commondText = Child(input.gameObject, "Text").AddComponent<Text>();
            // The same Text serves as the input field's display and as the dialog's commondText.
            input.textComponent = d.commondText;
        });
        Put<DailyRewardCoinDialog>(DialogType.DailyRewardCoinDialog, "Claim");
        Put<DailyRewardCostLessDialog>(DialogType.DailyRewardCostLessDialog, "Claim");
        Put<DailyWinDialog>(DialogType.DailyWinDialog, "NextButton");
        Put<Dialog>(DialogType.FBLoginFail);
        Put<FBLoginGiftDialog>(DialogType.FBLoginGift, "Claim", d => d.coin = 100);
        Put<FBSignInDialog>(DialogType.FBSignIn, "Login");
        Put<Dialog>(DialogType.Friends, null, d =>
        {
            InviteSuccessGift gift = Child(d.gameObject, "InviteSuccessGift").AddComponent<InviteSuccessGift>();
            // All six arrays have five entries, and index i in each refers to Tier i; inviteCount
            // and coinCount are left at zero here.
            gift.inviteCount = new int[5];
            gift.coinCount = new int[5];
            gift.buttons = new Button[5];
            gift.buttonValue = new Text[5];
            gift.buttonDes = new Text[5];
            gift.check = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject tier = Child(gift.gameObject, "Tier" + i, typeof(Image));
                gift.buttons[i] = tier.AddComponent<Button>();
                gift.buttonValue[i] = Child(tier, "Value").AddComponent<Text>();
                gift.buttonDes[i] = Child(tier, "Des").AddComponent<Text>();
                gift.check[i] = Child(tier, "Check");
            }
        });
        Put<GiftDialog>(DialogType.Gift, "Claim");
        Put<HintRewardDialog>(DialogType.HintRewardDialog);
        Put<HowToPlayDialog>(DialogType.HowToPlayGoodScoreDialog);
        Put<InviteFriendDialog>(DialogType.InviteFriends, "SendAll", d =>
        {
            // Index 0 of tap, panel and viewport is the invite side, and index 1 is the friends
            // side.
            d.tap = new Toggle[] { Child(d.gameObject, "InviteTap").AddComponent<Toggle>(), Child(d.gameObject, "FriendsTap").AddComponent<Toggle>() };
            d.panel = new GameObject[] { Child(d.gameObject, "InvitePanel"), Child(d.gameObject, "FriendsPanel") };
            d.viewport = new Transform[] { Child(d.gameObject, "ViewportTop").transform, Child(d.gameObject, "ViewportBottom").transform };
            // The list's top and bottom edges, apart as on a screen: they bound the rows' band.
            d.viewport[0].localPosition = new Vector3(0, 400, 0);
            d.viewport[1].localPosition = new Vector3(0, -400, 0);
            // Every friend starts checked: the rows' toggles and the check-all toggle are on.
            Child(Child(Child(d.gameObject, "Content"), "Panel_friend"), "Toggle", typeof(Toggle)).GetComponent<Toggle>().isOn = true;
            d.friendItem = Child(d.gameObject, "FriendItem").AddComponent<FriendItem>();
            d.friendItem.toggle = Child(d.friendItem.gameObject, "Toggle").AddComponent<Toggle>();
            d.friendItem.toggle.isOn = true;
            // The friend row is hidden, and the dialog keeps it only through friendItem.
            d.friendItem.gameObject.SetActive(false);
        });
        // The PromotionRow method group fits Action<LimitSaleDialog> only because LimitSaleDialog
        // is a PromoteDialog.
        Put<LimitSaleDialog>(DialogType.LimitSale, null, PromotionRow);
        Put<LuckyDialog>(DialogType.LuckyDialog);
        Put<MultiHintGuideDialog>(DialogType.MultiHintGuideDialog);
        Put<OldRateDialog>(DialogType.OldRateDialog, "OnClickRate", d =>
        {
            d.toggles = new Toggle[5];
            // Five star toggles are made, named Star0 to Star4, in toggles order.
            for (int i = 0; i < 5; i++)
                d.toggles[i] = Child(d.gameObject, "Star" + i).AddComponent<Toggle>();
        });
        // These four types share the PromoteDialog class and the same row; they differ only in the
        // prefab's name.
        Put<PromoteDialog>(DialogType.PromotionFreeHint, null, PromotionRow);
        Put<PromoteDialog>(DialogType.PromotionHalfHint, null, PromotionRow);
        Put<Dialog>(DialogType.PromotionIphoneX);
        Put<PromoteDialog>(DialogType.PromotionNoAds, null, PromotionRow);
        Put<PromoteDialog>(DialogType.PromotionNormal, null, PromotionRow);
        Put<Dialog>(DialogType.PushContinueDialog);
        Put<Dialog>(DialogType.PushDialog);
        Put<Dialog>(DialogType.PushDisAbleDialog);
        Put<QuitDialog>(DialogType.QuitDialog, "OnOkClick");
        Put<GiftDialog>(DialogType.RateGiftDialog, "Claim");
        // The shop's video offer: its button plays the shop video and closes the dialog (the older
        // RewardedVideoDialog class credits coins on any close, so it is not this prefab's).
        Put<Dialog>(DialogType.RewardVideoDialog, null, d =>
        {
            GameObject watch = Child(d.gameObject, "RewardedButton", typeof(Image));
            RewardedButton rewarded = watch.AddComponent<RewardedButton>();
            rewarded.rewardButton = watch;
            rewarded.buttonType = RewardedButton.RewardVideoType.ShopVideo;
            // The click goes to RewardedButton.OnClick on the same object, not to the dialog.
            watch.AddComponent<Button>().onClick.AddPersistentListener(rewarded, "OnClick");
        });
        Put<Dialog>(DialogType.SelectHowToPlayDialog, null, d =>
        {
            GameObject score = Child(d.gameObject, "ScoreButton", typeof(Image));
            // HowToPlayLogic sits on the score button itself and receives its ScoreClick.
            score.AddComponent<Button>().onClick.AddPersistentListener(score.AddComponent<HowToPlayLogic>(), "ScoreClick");
        });
        Put<ShareScoreDialog>(DialogType.ShareScoreDialog, "HelpClick");
        Put<StoreDialog>(DialogType.Shop, null, d =>
        {
            // Every item row is given this dialog d, the one built inside this prefab; the two
            // PlainRow entries carry no item.
            d.listPrefabs = new System.Collections.Generic.List<GameObject>
            {
                ShopRow<ShopBaseItem>("NormalItem", d),
                ShopRow<ShopRemoveAdItem>("NoAdsItem", d),
                ShopRow<ShopSaleItem>("PromotionItem", d),
                ShopRow<ShopSaleItem>("HalfHintItem", d),
                ShopRow<ShopSaleItem>("FreeHintItem", d),
                PlainRow("SaleTitle"),
                ShopRow<ShopSaleItem>("PromotionNoAdsItem", d),
                PlainRow("RegularDivider"),
                ShopRow<ShopSubscriptionItem>("SubscriptionItem", d),
                ShopRow<ShopSaleItem>("FestivalItem", d)
            };
            d.content = Child(d.gameObject, "Content");
            // These casts need the children to carry RectTransforms, as the settings panel's cast
            // above does.
            d.saleBg = (RectTransform)Child(d.content, "SaleBg", typeof(Image)).transform;
            d.scrollRect = Child(d.content, "ScrollView").AddComponent<ScrollRect>();
            d.scrollRect.viewport = (RectTransform)Child(d.scrollRect.gameObject, "Viewport").transform;
            d.scrollContent = Child(d.scrollRect.viewport.gameObject, "ScrollContent").transform;
            // The scroll content and the dialog's scrollContent are the same transform.
            d.scrollRect.content = (RectTransform)d.scrollContent;
        });
        Put<ShopAccountSuccessDialog>(DialogType.ShopAccountSuccessDialog, "Claim");
        // The jar's buy row, and its free claim row whose claim button shows while a claim is due.
        Put<ShopPiggyBankDialog>(DialogType.ShopPiggyBankDialog, null, d =>
        {
            d.piggyBankItem = ShopRowIn<ShopPiggyBankItem>(d, "PiggyBankItem");
            d.piggyBankItem.sprites = new Sprite[] { NewSprite("Cat0"), NewSprite("Cat1"), NewSprite("Cat2") };
            // One ruby-fly prefab is made and shared by both rows.
            d.piggyBankItem.rubyFly = RubyFlyPrefab();
            d.claimItem = ShopRowIn<ShopPiggyBankClaimItem>(d, "PiggyBankClaimItem");
            d.claimItem.rubyFly = d.piggyBankItem.rubyFly;
            // ShopRowIn puts a Button only on the row's BuyButton child, so that buy button
            // becomes the claim button, wired to Claim.
            d.claimItem.claimButton = d.claimItem.GetComponentInChildren<Button>();
            d.claimItem.claimButton.onClick.AddPersistentListener(d.claimItem, "Claim");
            d.claimItem.claimObject = d.claimItem.claimButton.gameObject;
        });
        Put<ShopSuccessDialog>(DialogType.ShopSuccessDialog, "Claim");
        Put<Dialog>(DialogType.SpecialLevelDialog);
        Put<HalfHintDialog>(DialogType.SpecialOfferGift);
        Put<StoneClickDialog>(DialogType.StoneDialog);
        // The subscription dialog sells through its own in-dialog row, in the same way
        // PromotionRow does for promotions.
        Put<SubscriptionDialog>(DialogType.SubscriptionDialog, "ShowSubscriptionPrivilegeDialog", d => d.promotionItem = ShopRowIn<ShopSubscriptionItem>(d, "PromotionItem"));
        Put<SubscriptionPrivilegeDialog>(DialogType.SubscriptionPrivilegeDialog);
        Put<WaitDialog>(DialogType.WaitDialog);
        Put<WinDialog>(DialogType.Win, "NextClick");
        Put<WinVideoRewardDialog>(DialogType.WinVideoRewardDialog, "ClaimButtonClick");
        Put<CommentDialog>(DialogType.rate, "OnClickComment", d =>
        {
            d.input = Child(d.gameObject, "CommentInput").AddComponent<InputField>();
            // The comment field's display Text sits on its own child.
            d.input.textComponent = Child(d.input.gameObject, "Text").AddComponent<Text>();
        });
        return dialogs;
    }

    /// <summary>
    /// A shop row prefab: the row's item class with its buy button, and the dialog it sells for
    /// (without one, each row would get a blank dialog of its own, with no Canvas for its Start).
    /// </summary>
    private static GameObject ShopRow<T>(string name, ShopBaseDialog dialog) where T : ShopBaseItem
    {
        return Prefabs.Build(() =>
        {
            GameObject row = new GameObject(name, typeof(Image));
            // The item is added before the BuyButton child here, while ShopRowIn makes the button
            // first.
            row.AddComponent<T>().dialog = dialog;
            Child(row, "BuyButton", typeof(Image)).AddComponent<Button>();
            return row;
        });
    }

    /// <summary>
    /// The row a promotion dialog sells its offer through.
    /// </summary>
    private static void PromotionRow(PromoteDialog dialog)
    {
        // The row is a child inside the dialog's prefab, not a separate prefab like ShopRow makes.
        dialog.promotionItem = ShopRowIn<ShopSaleItem>(dialog, "PromotionItem");
    }

    private static T ShopRowIn<T>(ShopBaseDialog dialog, string name) where T : ShopBaseItem
    {
        // The row gets an Image, then its BuyButton child, then the item class, and finally the
        // link back to the dialog.
        GameObject row = Child(dialog.gameObject, name, typeof(Image));
        Child(row, "BuyButton", typeof(Image)).AddComponent<Button>();
        T item = row.AddComponent<T>();
        item.dialog = dialog;
        return item;
    }

    /// <summary>
    /// A row without an item: the sale title and the divider, shown through their children.
    /// </summary>
    private static GameObject PlainRow(string name)
    {
        return Prefabs.Build(() =>
        {
            GameObject row = new GameObject(name, typeof(Image));
            // The row shows only through its Title child's Text.
            Child(row, "Title").AddComponent<Text>();
            return row;
        });
    }

    // ---- helpers ----

    /// <summary>
    /// A button wired, as the editor would, to a method of target.
    /// </summary>
    private static GameObject AddButton(GameObject parent, string name, UnityEngine.Object target, string method)
    {
        GameObject go = Child(parent, name, typeof(Image));
        // The listener is stored as the target and method name, so it resolves only when the
        // button is clicked.
        go.AddComponent<Button>().onClick.AddPersistentListener(target, method);
        return go;
    }

    private static AudioClip[] Clips(Type clipEnum)
    {
        // Enum.GetNames returns names in order of their values, which keeps the clip order aligned
        // with the enum.
        string[] names = Enum.GetNames(clipEnum);
        AudioClip[] clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++)
            clips[i] = new AudioClip { name = names[i] };
        return clips;
    }

    private static Sprite NewSprite(string name)
    {
        // The sprite carries only its name.
        return new Sprite { name = name };
    }
}
