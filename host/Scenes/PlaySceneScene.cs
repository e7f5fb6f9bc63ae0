/*
 * Builds the whole level screen in code as a tree of GameObjects under one Canvas, adds
 * components, fills their fields and hooks button clicks to methods named by string. BuildLevel
 * lays out the parts both modes share, calls BuildHints and BuildEffects, and then hands off to
 * BuildClassic or BuildDaily according to its flag. Several objects are made once and passed
 * along: the rubyFly prefab goes to cells, the bonus box and the win dialogs, and the GameAniComp
 * returned by BuildEffects goes to both win dialogs. Later steps read fields that earlier steps
 * set on the game, such as rubyBalance and scorePack, so the call order inside BuildLevel matters.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static SceneParts;

/// <summary>
/// The level scene "PlayScene" (LevelMaster + ClassicGame); DailyGameScene builds the same screen
/// with DailyGame. Objects a player sends to:
///   Pan PlayWord WORD                      joins the word's letters on the pan and submits them
///   NormalHint HintClick, MultiHint MultiHintClick
///   SpecificHint SpecificHintClick, then Cell_ROW_COL SpecificClick, SpecificHint YesButtonClick / NoButtonClick
///   ExtraWord ExtraWordClick               the bonus-word list; ExtraWordBox Close / WatchVideo
///   LevelMaster TVButtonClick              the TV (rewarded video) button
///   WinDialog NextClick, DailyWinDialog NextButton
///   Guide_FirstWord (and the other guide boards) OnButtonClick
/// </summary>
public static class PlaySceneScene
{
    /// <summary>
    /// Passes false, which gives the level a ClassicGame together with the bonus-word parts and
    /// WinDialog that BuildClassic adds.
    /// </summary>
    public static void Build()
    {
        BuildLevel(false);
    }

    /// <summary>
    /// The daily flag is checked twice: once to choose the BaseGame component and again to choose
    /// the mode-specific builder. The casts at the end depend on both checks using the same value.
    /// </summary>
    internal static void BuildLevel(bool daily)
    {
        MainCamera();

        // Everything that follows hangs under this one Canvas, including the pools and the dialog
        // prefabs' targets.
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        Transform baseGroup = Make<Transform>("BaseUIGroup", canvas.transform);
        // PriorUIGroup is created after BaseUIGroup, so it is the later sibling and Unity UI draws
        // its contents (dialogs, guides, the win mask) over the gameplay HUD.
        Transform priorGroup = Make<Transform>("PriorUIGroup", canvas.transform);

        // The level's controller and its game.
        GameObject master = new GameObject("LevelMaster");
        LevelMaster levelMaster = master.AddComponent<LevelMaster>();
        // The game component shares a GameObject with LevelMaster. Its concrete type is what lets
        // BuildDaily and BuildClassic cast it further down.
        BaseGame game = daily ? master.AddComponent<DailyGame>() : master.AddComponent<ClassicGame>();
        levelMaster.BaseUIGroup = baseGroup;
        levelMaster.PriorUIGroup = priorGroup;
        levelMaster.gamePtr = game;

        // Top bar: level name, coins, score, TV and sale buttons.
        AnimationStatus topBar = Make<AnimationStatus>("TopBar", baseGroup);
        // Positions are local offsets inside the Canvas. With the top bar at y 560, coins sit to
        // the right at x 260 and score to the left at x -260 on the same row.
        topBar.transform.localPosition = new Vector3(0, 560, 0);
        game.levelName = Make<Text>("LevelName", topBar.transform);
        AnimationStatus coinBar = Make<AnimationStatus>("CoinBalance", baseGroup);
        coinBar.transform.localPosition = new Vector3(260, 560, 0);
        coinBar.gameObject.AddComponent<AdsOnSaleIconCtrl>();
        // The coin bar's transform becomes game.rubyBalance. BuildClassic later copies this into
        // the bonus box, so it has to be set before that call.
        game.rubyBalance = coinBar.transform;
        AnimationStatus scoreBar = Make<AnimationStatus>("ScoreBar", baseGroup);
        scoreBar.transform.localPosition = new Vector3(-260, 560, 0);
        ScoreComp scoreComp = Make<ScoreComp>("Score", scoreBar.transform);
        // The score Text goes on the same GameObject as ScoreComp, not on a child.
        scoreComp.scoreText = scoreComp.gameObject.AddComponent<Text>();
        game.scoreComp = scoreComp;

        GameTV gameTV = Make<GameTV>("TVButton", baseGroup);
        gameTV.ani = gameTV.gameObject.AddComponent<Animator>();
        // Both TV effects are made with the false flag, unlike the TV button itself.
        gameTV.NormalEffect = Make<Transform>("NormalEffect", gameTV.transform, false).gameObject;
        gameTV.AppearEffect = Make<Transform>("AppearEffect", gameTV.transform, false).gameObject;
        Button tvButton = gameTV.gameObject.AddComponent<Button>();
        // The target method is given as a string. The compiler cannot check it, so renaming
        // TVButtonClick on LevelMaster silently breaks this link.
        tvButton.onClick.AddPersistentListener(levelMaster, "TVButtonClick");
        levelMaster.gameTV = gameTV;
        // LevelMaster only receives the GameObject, not a component.
        levelMaster.shopButtonLimitSale = Make<Transform>("ShopButtonLimitSale", baseGroup, false).gameObject;

        // The board: cells are laid out in WordRegion, hidden ones under CellsHidden.
        RectTransform wordRegion = Make<RectTransform>("WordRegion", baseGroup);
        wordRegion.localPosition = new Vector3(0, 200, 0);
        wordRegion.sizeDelta = new Vector2(640, 560);
        game.wordRegion = wordRegion;
        // The three containers are children of wordRegion, created in the order hidden, shown,
        // fly-middle.
        game.cellNotShowTrans = Make<Transform>("CellsHidden", wordRegion);
        game.cellShowTrans = Make<Transform>("CellsShown", wordRegion);
        game.flyMidTrans = Make<Transform>("FlyMid", wordRegion);
        // The pool hangs off the canvas rather than the board, so clearing wordRegion's children
        // leaves it in place.
        CellPool cellPool = Make<CellPool>("CellPool", canvas.transform);
        Make<Transform>("Pool", cellPool.transform, false);
        // Only one rubyFly prefab is built per level. This same reference is handed to every cell,
        // the bonus box, the bonus dialog and the win dialog.
        GameObject rubyFly = RubyFlyPrefab();
        cellPool.cellPrefab = CellPrefab(rubyFly);
        game.cellPool = cellPool;

        // The pan, its line and the preview of the word being joined.
        TextPreview textPreview = Make<TextPreview>("TextPreview", baseGroup);
        textPreview.transform.localPosition = new Vector3(0, -120, 0);
        textPreview.text = textPreview.gameObject.AddComponent<Text>();
        game.textPreviewTrans = textPreview.transform;
        Pan pan = Make<Pan>("Pan", baseGroup);
        pan.transform.localPosition = new Vector3(0, -380, 0);
        // The drawer and its LineRenderer live on the Pan object itself, and the drawer and pan
        // point at each other.
        PanLineDrawer lineDrawer = pan.gameObject.AddComponent<PanLineDrawer>();
        lineDrawer.lineRenderer = pan.gameObject.AddComponent<LineRenderer>();
        lineDrawer.pan = pan;
        // The drawer is also given the preview, which ties the line being drawn to the preview of
        // the word being joined.
        lineDrawer.textPreview = textPreview;
        pan.lineDrawer = lineDrawer;
        // Like CellPool, the letter pool sits under the canvas and not under the pan.
        PanLetterPool letterPool = Make<PanLetterPool>("PanLetterPool", canvas.transform);
        letterPool.panLetterPrefab = PanLetterPrefab();
        pan.panLetterPool = letterPool;
        game._pan = pan;

        AnimationStatus skillBar = Make<AnimationStatus>("SkillBar", baseGroup);
        skillBar.transform.localPosition = new Vector3(0, -180, 0);
        // The skill bar is given its own hide offset of -300, set directly on the AnimationStatus.
        skillBar.hideOffsetY = -300f;
        // BuildHints runs before BuildEffects, although neither one reads what the other sets.
        BuildHints(game, levelMaster, skillBar.transform, wordRegion);
        GameAniComp gameAniComp = BuildEffects(game, baseGroup, canvas.transform);
        // Only the top bar and skill bar go into animationList. The score and coin bars are handed
        // over through their own fields.
        gameAniComp.animationList = new[] { topBar, skillBar };
        gameAniComp.scoreAnimation = scoreBar;
        gameAniComp.rubyBalanceAnimation = coinBar;
        gameAniComp.wordRegion = wordRegion.gameObject;
        gameAniComp.pan = pan.gameObject;
        // The win mask lives in the prior group so it covers the board, and its image starts
        // disabled.
        gameAniComp._winMask = Make<RawImage>("WinMask", priorGroup);
        gameAniComp._winMask.enabled = false;

        // Tutorial boards, one a GuideType (index 0, None, has none shown).
        PlayLogic.UserGuid userGuide = Make<PlayLogic.UserGuid>("UserGuide", priorGroup);
        // A board's index in guideBoards is its position in this array. Inserting or reordering
        // names shifts every later index.
        string[] guides = { "Guide_None", "Guide_FirstWord", "Guide_ChallengeWord", "Guide_DailyWord", "Guide_DailyMore" };
        userGuide.guideBoards = new GameObject[guides.Length];
        for (int i = 0; i < guides.Length; i++)
        {
            // Each board gets a GotItButton and a bare Button. No click listener is added here,
            // unlike the other buttons in this scene.
            GotItButton gotIt = Make<GotItButton>(guides[i], userGuide.transform, false);
            gotIt.gameObject.AddComponent<Button>();
            userGuide.guideBoards[i] = gotIt.gameObject;
        }
        levelMaster.userGuide = userGuide;

        if (daily)
        {
            BuildDaily((DailyGame)game, baseGroup, priorGroup, gameAniComp, rubyFly);
        }
        else
        {
            BuildClassic((ClassicGame)game, baseGroup, priorGroup, gameAniComp, rubyFly);
        }
    }

    /// <summary>
    /// Builds the three hint buttons under one SkillManager on the skill bar. Each gets its
    /// LevelMaster, its own transform and its coin-cost Text from the HintHalfComp that
    /// Hint&lt;T&gt; creates.
    /// </summary>
    private static void BuildHints(BaseGame game, LevelMaster levelMaster, Transform skillBar, Transform wordRegion)
    {
        SkillManager skillManager = Make<SkillManager>("SkillManager", skillBar);
        skillManager.BackSkill = Make<Transform>("BackSkill", skillManager.transform).gameObject;

        NormalHint normalHint = Hint<NormalHint>("NormalHint", skillManager.transform);
        normalHint._levelMaster = levelMaster;
        normalHint._hintTrans = normalHint.transform;
        // _hint_Cost is the same Text object as the half-price component's coinCost. Both refer to
        // the Cost label under Coins, so this read only works after Hint<T> has filled it.
        normalHint._hint_Cost = normalHint._hintHalfComp.coinCost;

        MultiHint multiHint = Hint<MultiHint>("MultiHint", skillManager.transform);
        multiHint._levelMaster = levelMaster;
        multiHint._hintTrans = multiHint.transform;
        multiHint._hint_Cost = multiHint._hintHalfComp.coinCost;
        multiHint._hintClickEffect = Make<Transform>("ClickEffect", multiHint.transform, false).gameObject;
        // The lock image is created as a child and then disabled.
        multiHint.unlockImage = Make<Image>("Lock", multiHint.transform);
        multiHint.unlockImage.enabled = false;
        // This finds the Image that Hint<T> added to the hint's own GameObject.
        multiHint.hintImage = multiHint.GetComponent<Image>();

        SpecificHint specificHint = Hint<SpecificHint>("SpecificHint", skillManager.transform);
        specificHint._levelMaster = levelMaster;
        specificHint._hintTrans = specificHint.transform;
        specificHint._hint_Cost = specificHint._hintHalfComp.coinCost;
        // SpecificHint is given the board so it can work on cells there. The hint pack is simply
        // the hint's own transform.
        specificHint.wordRegion = wordRegion;
        specificHint.specificHintPack = specificHint.transform;
        // Yes and No sit inside the confirm box, so their visibility follows it.
        specificHint._confirmBox = Make<Transform>("ConfirmBox", specificHint.transform, false).gameObject;
        Button yes = Make<Button>("Yes", specificHint._confirmBox.transform);
        yes.onClick.AddPersistentListener(specificHint, "YesButtonClick");
        Button no = Make<Button>("No", specificHint._confirmBox.transform);
        no.onClick.AddPersistentListener(specificHint, "NoButtonClick");
        specificHint._chooseALetter = Make<Text>("ChooseALetter", specificHint.transform);
        specificHint._chooseALetter.enabled = false;
        specificHint.SpecificHintEffect = Make<Transform>("SpecificHintEffect", specificHint.transform, false).gameObject;
        // The dim overlays and the choose-a-letter text all start with their graphics disabled.
        specificHint._rawImage = Make<RawImage>("Dim", specificHint.transform);
        specificHint._rawImage.enabled = false;
        specificHint._rawImageslice = Make<RawImage>("DimSlice", specificHint.transform);
        specificHint._rawImageslice.enabled = false;

        // The click listeners are added last, after every field is set. GetComponent finds the
        // Button that Hint<T> added to each hint.
        normalHint.GetComponent<Button>().onClick.AddPersistentListener(normalHint, "HintClick");
        multiHint.GetComponent<Button>().onClick.AddPersistentListener(multiHint, "MultiHintClick");
        specificHint.GetComponent<Button>().onClick.AddPersistentListener(specificHint, "SpecificHintClick");

        // The manager keeps one reference per hint type, and the game reaches the hints only
        // through _skillManager.
        skillManager._normalHint = normalHint;
        skillManager._multiHint = multiHint;
        skillManager._specificHint = specificHint;
        game._skillManager = skillManager;
    }

    /// <summary>
    /// A hint button: free-use count, coin price and its half-price countdown.
    /// </summary>
    private static T Hint<T>(string name, Transform parent) where T : HintBase
    {
        // Image and Button are added to the hint's own object. BuildHints relies on this when it
        // calls GetComponent for both.
        T hint = Make<T>(name, parent);
        hint.gameObject.AddComponent<Image>();
        hint.gameObject.AddComponent<Button>();
        hint._skillCountObject = Make<Transform>("Count", hint.transform).gameObject;
        hint._remainCount = Make<Text>("RemainCount", hint._skillCountObject.transform);
        hint._coinsObject = Make<Transform>("Coins", hint.transform).gameObject;
        HintHalfComp half = Make<HintHalfComp>("HalfPrice", hint.transform);
        // The Cost text sits under the Coins object in the hierarchy but is owned by the
        // half-price component, so hiding Coins also hides the price.
        half.coinCost = Make<Text>("Cost", hint._coinsObject.transform);
        half.hintHalfObject = Make<Transform>("HalfTime", half.transform, false).gameObject;
        half.hintHalfTime = Make<Text>("Time", half.hintHalfObject.transform);
        half._hintBase = hint;
        // The half-price component is created disabled, and the hint keeps a reference to it
        // through _hintHalfComp.
        half.enabled = false;
        hint._hintHalfComp = half;
        return hint;
    }

    /// <summary>
    /// Combo praise, the score pack and its win flowers, and the panel slides.
    /// </summary>
    private static GameAniComp BuildEffects(BaseGame game, Transform baseGroup, Transform canvas)
    {
        // Builds the score pack and its flower targets, the combo praise and background, and the
        // empty GameAniComp that BuildLevel fills in afterwards.
        ScorePack scorePack = Make<ScorePack>("ScorePack", baseGroup);
        scorePack.transform.localPosition = new Vector3(-260, 480, 0);
        scorePack.flowerAni = scorePack.gameObject.AddComponent<Animator>();
        scorePack.flower = Make<Transform>("Flower", scorePack.transform);
        // The three flower targets are siblings in baseGroup rather than children of the pack, so
        // moving the pack does not move them.
        scorePack.flyFlowerTarget = Make<Transform>("FlyFlowerTarget", baseGroup);
        scorePack.flowerTarget = Make<Transform>("FlowerTarget", baseGroup);
        scorePack.dailyFlowerTarget = Make<Transform>("DailyFlowerTarget", baseGroup);
        scorePack.path = scorePack.gameObject.AddComponent<DOTweenPath>();
        // The path climbs straight up from the pack in two 200-unit steps: 0, then 200, then 400.
        scorePack.path.wps = new List<Vector3> { Vector3.zero, new Vector3(0, 200, 0), new Vector3(0, 400, 0) };
        FlyFlowerPool flyFlowerPool = Make<FlyFlowerPool>("FlyFlowerPool", canvas);
        // The flying flower is kept as a prefab and given to the pool. It is not placed in the
        // scene here.
        flyFlowerPool.flyFlowerPrefab = Prefabs.Build(() =>
        {
            GameObject flower = new GameObject("FlyFlower");
            flower.AddComponent<SpriteRenderer>();
            flower.AddComponent<flyFlower>();
            return flower;
        });
        scorePack._flyFlowerPool = flyFlowerPool;
        scorePack.WinParticle = Prefabs.Build(() => new GameObject("WinParticle"));
        // The fly curve is a new AnimationCurve with no keys added here.
        scorePack.flyCurve = new AnimationCurve();
        game.scorePack = scorePack;

        ComboManager comboManager = Make<ComboManager>("ComboManager", baseGroup);
        PlayLogic.Compliment compliment = Make<PlayLogic.Compliment>("Compliment", comboManager.transform);
        compliment.complimentPackList = new List<complimentPack>();
        // Exactly two compliment packs are made, named Compliment0 and Compliment1, each with its
        // own Text and Animator.
        for (int i = 0; i < 2; i++)
        {
            complimentPack pack = Make<complimentPack>("Compliment" + i, compliment.transform, false);
            pack.complimentText = pack.gameObject.AddComponent<Text>();
            pack.ani = pack.gameObject.AddComponent<Animator>();
            compliment.complimentPackList.Add(pack);
        }
        compliment.addScoreSprite = Prefabs.Build<AddScoreSprite>("AddScoreSprite", s => s.scoreSprite = s.gameObject.AddComponent<Image>());
        // The combo number array has six slots, and all of them are null because no sprites are
        // assigned here.
        compliment.comboNumSpritesList = new Sprite[6];
        compliment.scorePack = scorePack;
        compliment.addScoreParentTrans = compliment.transform;
        // Added-score sprites spawn under the compliment, and scoreFlowerTrans points at the score
        // pack.
        compliment.scoreFlowerTrans = scorePack.transform;
        comboManager._compliment = compliment;
        ComboBGEffect comboBG = Make<ComboBGEffect>("ComboBG", baseGroup);
        comboBG.BG_Combo = Make<Transform>("BG_Combo", comboBG.transform);
        comboBG.BG_Combo_max = Make<Transform>("BG_Combo_max", comboBG.transform);
        comboManager._comboBGEffect = comboBG;
        game._comboManager = comboManager;

        // GameAniComp is returned half-filled. Its animation list, bars, board, pan and win mask
        // are assigned by BuildLevel after this returns.
        GameAniComp gameAniComp = Make<GameAniComp>("GameAniComp", baseGroup);
        game.gameAniComp = gameAniComp;
        return gameAniComp;
    }

    /// <summary>
    /// Adds the classic-only parts: the bonus-word icon, its reward box and list dialog, and the
    /// level win dialog with its friend strip.
    /// </summary>
    private static void BuildClassic(ClassicGame game, Transform baseGroup, Transform priorGroup, GameAniComp gameAniComp, GameObject rubyFly)
    {
        // Bonus words: the icon with its progress, the reward box and the word list dialog.
        ExtraWordComponent extraWord = Make<ExtraWordComponent>("ExtraWord", baseGroup);
        extraWord.extraWordIcon = Make<Transform>("ExtraWordIcon", extraWord.transform, false).gameObject;
        // The click Button sits on the ExtraWord root, not on the icon, so the click still works
        // while the icon is hidden.
        extraWord.gameObject.AddComponent<Button>().onClick.AddPersistentListener(extraWord, "ExtraWordClick");
        extraWord.extraProgress = Make<ExtraProgress>("ExtraProgress", extraWord.extraWordIcon.transform);
        extraWord.progressText = Make<Text>("ExtraProgressText", extraWord.extraWordIcon.transform);
        game._extraWordIcon = extraWord.extraWordIcon;

        // The reward box goes in the prior group so it draws over the board.
        ExtraWordBox box = Make<ExtraWordBox>("ExtraWordBox", priorGroup, false);
        box.ani = box.gameObject.AddComponent<Animator>();
        box.ExtraBoxPar = Make<ParticleSystem>("ExtraBoxPar", box.transform, false);
        box.coinsStartTrans = box.transform;
        // This copies the coin bar transform that BuildLevel stored in game.rubyBalance earlier.
        box.rubyBalance = game.rubyBalance;
        box.rubyFly = rubyFly;
        box.Cover = box.gameObject.AddComponent<Image>();
        box.coinText = Make<Text>("Coins", box.transform);
        box.videoCoinText = Make<Text>("VideoCoins", box.transform);
        box.watchButton = Make<Button>("Watch", box.transform);
        // Watch, Close and the box root each get their own CanvasGroup, so each can be faded or
        // blocked on its own.
        box.watchButton.gameObject.AddComponent<CanvasGroup>();
        box.watchButton.onClick.AddPersistentListener(box, "WatchVideo");
        box.closeButton = Make<Button>("Close", box.transform);
        box.closeButton.gameObject.AddComponent<CanvasGroup>();
        box.closeButton.onClick.AddPersistentListener(box, "Close");
        box.totalCanvasGroup = box.gameObject.AddComponent<CanvasGroup>();
        extraWord.extraWordBox = box;
        // The bonus-word dialog is stored only as a prefab on ExtraWordComponent and is not placed
        // in the scene here.
        extraWord.extraWordDialogPrefab = Prefabs.Build<ExtraWordDialog>("ExtraWordDialog", dialog =>
        {
            dialog.gameObject.AddComponent<Canvas>();
            dialog.BonusWordListText = Make<Text>("BonusWords", dialog.transform);
            dialog.ProgressText = Make<Text>("Progress", dialog.transform);
            dialog.RewardCoinText = Make<Text>("Reward", dialog.transform);
            dialog.ClaimButton = Make<Button>("Claim", dialog.transform);
            dialog.ClaimButton.onClick.AddPersistentListener(dialog, "ClickClaimButton");
            dialog.BonusWordEffect = Make<Transform>("BonusWordEffect", dialog.transform, false).gameObject;
            // The claim button's transform doubles as the coins origin.
            dialog.coins = dialog.ClaimButton.transform;
            dialog.rubyFly = rubyFly;
        });
        game._extraWord = extraWord;

        PlayLogic.WinDialog winDialog = Make<PlayLogic.WinDialog>("WinDialog", priorGroup, false);
        winDialog.levelText = Make<Text>("Level", winDialog.transform);
        winDialog.TotalText = Make<Text>("Total", winDialog.transform);
        winDialog.coins = Make<Transform>("SubWorldCoins", winDialog.transform, false).gameObject;
        winDialog.rubyFly = rubyFly;
        // Next is reached through a CanvasGroup, and its Button is added to the same object to
        // call NextClick.
        winDialog.winNextButton = Make<CanvasGroup>("Next", winDialog.transform);
        winDialog.winNextButton.gameObject.AddComponent<Button>().onClick.AddPersistentListener(winDialog, "NextClick");
        winDialog.ani = winDialog.gameObject.AddComponent<Animator>();
        winDialog.winFlowerPar = Make<ParticleSystem>("WinFlower", winDialog.transform, false);
        winDialog._gameAniComp = gameAniComp;
        // WinFriends builds a separate friend strip for each dialog, so the classic and daily
        // dialogs never share one.
        winDialog._winFriendComp = WinFriends(winDialog.transform);
        game.winDialog = winDialog;
    }

    /// <summary>
    /// Adds the daily-only parts: the progress bar with three stars, the butterfly prefab, and the
    /// daily win dialog. It reads game.scorePack, so BuildEffects must already have run.
    /// </summary>
    private static void BuildDaily(DailyGame game, Transform baseGroup, Transform priorGroup, GameAniComp gameAniComp, GameObject rubyFly)
    {
        DailyProgressBar bar = Make<DailyProgressBar>("DailyProgressBar", baseGroup, false);
        bar.transform.localPosition = new Vector3(0, 480, 0);
        bar.fillImage = bar.gameObject.AddComponent<Image>();
        // The Catched text is a child of the bar, and the fill image sits on the bar itself.
        bar.catchedText = Make<Text>("Catched", bar.transform);
        bar.starObjects = new GameObject[3];
        // The three star objects are named Star0 to Star2, and each index matches its slot in
        // starObjects.
        for (int i = 0; i < 3; i++)
        {
            bar.starObjects[i] = Make<Transform>("Star" + i, bar.transform, false).gameObject;
        }
        bar.ani = bar.gameObject.AddComponent<Animator>();
        bar.flowerEffect = Make<ParticleSystem>("FlowerEffect", bar.transform, false);
        bar.DailyGameObject = bar.gameObject;
        // The bar points at the same score pack that Compliment uses.
        bar.scoreFlowerTrans = game.scorePack.transform;
        bar.scorePack = game.scorePack;
        game._dailyProgressComp = bar;

        // The butterfly is built as a prefab for the game to hold, and its Flower component gets
        // its own transform and Animator.
        game.ButterflyGameObject = Prefabs.Build(() =>
        {
            GameObject butterfly = new GameObject("Butterfly");
            Flower flower = butterfly.AddComponent<Flower>();
            flower.recttransform = (RectTransform)butterfly.transform;
            flower.Animatorself = butterfly.AddComponent<Animator>();
            return butterfly;
        });

        PlayLogic.DailyWinDialog winDialog = Make<PlayLogic.DailyWinDialog>("DailyWinDialog", priorGroup, false);
        winDialog.gameObject.AddComponent<Canvas>();
        winDialog.anim = winDialog.gameObject.AddComponent<Animator>();
        // The win stars are named WinStar0 to WinStar2 and are created with the false flag.
        winDialog.stars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            winDialog.stars[i] = Make<Image>("WinStar" + i, winDialog.transform, false);
        }
        winDialog.LevelText = Make<Text>("Date", winDialog.transform);
        winDialog.TotalText = Make<Text>("Total", winDialog.transform);
        winDialog.GetFlowersText = Make<Text>("Flowers", winDialog.transform);
        winDialog.GetCoinsText = Make<Text>("Coins", winDialog.transform);
        // dailyDateData and LevelText are the same Text, the one named Date.
        winDialog.dailyDateData = winDialog.LevelText;
        winDialog.dailyScore = Make<CanvasGroup>("ScoreGroup", winDialog.transform);
        winDialog.dailyCoreArea = Make<CanvasGroup>("CoreArea", winDialog.transform);
        winDialog.dailyFBRegionPart = Make<CanvasGroup>("FBRegion", winDialog.transform);
        winDialog.dailyNextButton = Make<CanvasGroup>("Next", winDialog.transform);
        // Next starts non-interactable through its CanvasGroup, while the Button below is still
        // wired to NextButton.
        winDialog.dailyNextButton.interactable = false;
        winDialog.dailyNextButton.gameObject.AddComponent<Button>().onClick.AddPersistentListener(winDialog, "NextButton");
        winDialog.ani = winDialog.gameObject.AddComponent<Animator>();
        winDialog.nextButtonAni = winDialog.dailyNextButton.gameObject.AddComponent<Animator>();
        winDialog.winFlowerPar = Make<ParticleSystem>("WinFlower", winDialog.transform, false);
        // rubyButton is the same Button as Next, and the coins start from Next's transform as
        // well.
        winDialog.rubyButton = winDialog.dailyNextButton.GetComponent<Button>();
        winDialog.coinsStartTrans = winDialog.dailyNextButton.transform;
        winDialog.rubyFly = rubyFly;
        winDialog._gameAniComp = gameAniComp;
        winDialog._winFriendComp = WinFriends(winDialog.transform);
        game.dailyWinDialog = winDialog;
    }

    /// <summary>
    /// A win dialog's friend strip: the player's card and the four friend cards that scroll past it.
    /// </summary>
    private static winFriendComp WinFriends(Transform parent)
    {
        // The login panel holds the friends header, while the player's own card sits in a separate
        // SelfWinInfo object beside it.
        winFriendComp strip = Make<winFriendComp>("WinFriends", parent);
        strip.loginPanel = Make<Transform>("LoginPanel", strip.transform).gameObject;
        strip.header = Make<Transform>("Friends", strip.loginPanel.transform);
        // The friend list has a fixed size of four, and the loop takes its length from the array.
        // The names run Friend1 to Friend4 because of the i + 1.
        strip.winInfoList = new winInfoScripts[4];
        for (int i = 0; i < strip.winInfoList.Length; i++)
        {
            strip.winInfoList[i] = WinInfo("Friend" + (i + 1), strip.header);
        }
        strip.selfWinInfo = Make<Transform>("SelfWinInfo", strip.transform).gameObject;
        strip.selfInfo = WinInfo("Self", strip.selfWinInfo.transform);
        return strip;
    }

    private static winInfoScripts WinInfo(string name, Transform parent)
    {
        // Each card is one winInfoScripts component with a Score text and a No text as children.
        winInfoScripts info = Make<winInfoScripts>(name, parent);
        info._score = Make<Text>("Score", info.transform);
        info._No = Make<Text>("No", info.transform);
        return info;
    }

    #region Prefabs

    /// <summary>
    /// One letter square: its letter, coin star, answer colour and the effects a hint plays.
    /// </summary>
    private static Cell CellPrefab(GameObject rubyFly)
    {
        return Prefabs.Build<Cell>("Cell", cell =>
        {
            // Children made with the false flag go under Effects. Because all seven effect objects
            // share that parent, they show or hide together with it.
            Transform t = cell.transform;
            cell.image = cell.gameObject.AddComponent<Image>();
            cell.ani = cell.gameObject.AddComponent<Animator>();
            cell.letterText = Make<Text>("LetterText", t);
            LetterText letterText = cell.letterText.gameObject.AddComponent<LetterText>();
            letterText.ani = cell.letterText.gameObject.AddComponent<Animator>();
            cell.star = Make<Image>("Star", t, false);
            cell.AnswerImage = Make<Image>("AnswerImage", t);
            cell.AnswerImageAni = cell.AnswerImage.gameObject.AddComponent<Animator>();
            Transform effects = Make<Transform>("Effects", t, false);
            cell.ShinkImage = Make<Image>("ShinkImage", effects);
            cell.flyEffect = Make<Transform>("FlyEffect", effects).gameObject;
            cell.downEffect = Make<Transform>("DownEffect", effects).gameObject;
            cell.multiDownEffect = Make<Transform>("MultiDownEffect", effects).gameObject;
            cell.letterSpawnEffect = Make<Transform>("LetterSpawnEffect", effects).gameObject;
            cell.multiHintEffect = Make<Transform>("MultiHintEffect", effects).gameObject;
            cell.specificEffect = Make<Transform>("SpecificEffect", effects).gameObject;
            cell.specificSelectEffect = Make<Transform>("SpecificSelectEffect", effects).gameObject;
            // These casts assume that Make gives the star, answer and shrink images
            // RectTransforms.
            cell.coinImageRect = (RectTransform)cell.star.transform;
            cell.AnswerImageRect = (RectTransform)cell.AnswerImage.transform;
            cell.ShinkImageRect = (RectTransform)cell.ShinkImage.transform;
            // Set to the level's objects when the cell is laid out.
            cell.TextPreviewTrans = t;
            cell.flyMidTrans = t;
            cell.rubyBalance = t;
            cell.rubyFly = rubyFly;
        });
    }

    /// <summary>
    /// A pan letter is an Animator on the root with a Text and a back Image as children, and it
    /// serves as PanLetterPool's prefab.
    /// </summary>
    private static PanLetter PanLetterPrefab()
    {
        return Prefabs.Build<PanLetter>("PanLetter", letter =>
        {
            letter.ani = letter.gameObject.AddComponent<Animator>();
            letter.letterText = Make<Text>("Text", letter.transform);
            letter.backImage = Make<Image>("Back", letter.transform);
        });
    }

    #endregion
}
