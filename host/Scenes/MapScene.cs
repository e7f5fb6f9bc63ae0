using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static SceneParts;

/// <summary>
/// "Map": the level map and what sits over it.
///   Map        MapWorld; its nodes "Level1", "Level2", ... (the number a node shows): send Level3 OnClick
///   MapView    the side buttons that slide away while the daily panel shows
///   Sidebar    MapSidebar: send Sidebar ShowPanel 0 (the worlds panel), ShowPanel 1 (the inbox:
///              send InBoxItem1 ClickClaim claims its first row), send Sidebar HidePanel
///   Activities MapActivityCanvas: send Activities ShowPanel 0 (the weekly rank panel), ClosePanel,
///              ClickMapSceneGuid (a tap on the daily guide)
///   Daily      MapDailySlider: send Daily ShowDailyPanel (the daily button), CloseDailyPanel, ClickHelp
///   Calendar   DailySelectController, inside the daily panel: PlayClick, NestMonth, LastMonth,
///              ClickStone n
/// The daily panel's content stays active while parked beside the screen, as the calendar must have
/// started before the map shows the stars a daily win brings back.
/// </summary>
public static class MapScene
{
    private const int CalendarCells = 42;
    private const int Stones = 30;
    private const int StarsADay = 3;

    public static void Build()
    {
        // The reward icons RewardUtils makes (the rank panel's reward preview), by reward id.
        for (int id = 0; id < 5; id++)
        {
            Prefabs.Register("Rewards/Reward_" + id, RewardPrefab);
        }

        MainCamera();

        GameObject map = new GameObject("Map");
        MapWorld mapWorld = map.AddComponent<MapWorld>();
        mapWorld.levelContent = Child(map, "Levels").transform;
        mapWorld.levelPrefab = LevelNodePrefab();

        GameObject ui = new GameObject("MapUI");
        GameObject sidebarObject = Child(ui, "Sidebar");
        GameObject activitiesObject = Child(ui, "Activities");
        GameObject dailyObject = Child(ui, "Daily");

        MapSidebar sidebar = sidebarObject.AddComponent<MapSidebar>();
        sidebar.panelPrefabs = new GameObject[] { WorldsPanelPrefab(), InBoxPanelPrefab() };
        Button worldsButton = Child(sidebarObject, "WorldsButton").AddComponent<Button>();
        worldsButton.onClick.AddListener(() => sidebar.ShowPanel(0));
        Child(sidebarObject, "InboxButton").AddComponent<Button>().onClick.AddListener(() => sidebar.ShowPanel(1));

        MapActivityCanvas activities = activitiesObject.AddComponent<MapActivityCanvas>();
        activities.panelPrefabs = new GameObject[] { RankPanelPrefab() };
        activities.mapSidebar = sidebar;
        Button rankButton = Child(activitiesObject, "RankButton").AddComponent<Button>();
        rankButton.onClick.AddListener(() => activities.ShowPanel(0));

        // The calendar is made before the slider, so it starts first.
        GameObject dailyButton = Child(dailyObject, "DailyButton");
        GameObject content = Child(dailyObject, "DailyPanel");
        DailySelectController calendar = BuildCalendar(Child(content, "Calendar"));
        MapDailySlider daily = dailyObject.AddComponent<MapDailySlider>();
        daily.content = content.transform;
        daily.MapWorld = mapWorld;
        daily.MapDailyGuid = Child(dailyObject, "DailyGuide");
        daily.MapDailyGuid.SetActive(false);
        daily.MapDailyGuid.AddComponent<Button>().onClick.AddListener(activities.ClickMapSceneGuid);
        dailyButton.AddComponent<Button>().onClick.AddListener(daily.ShowDailyPanel);
        calendar.exitButton.onClick.AddListener(daily.CloseDailyPanel);
        activities.mapDailySlider = daily;

        MapView view = Child(ui, "MapView").AddComponent<MapView>();
        view.mapWorld = mapWorld;
        view.slideAniList = new Transform[] { worldsButton.transform, rankButton.transform, dailyButton.transform };
        view.slideSliceNum = new int[3];
        view.DailyGameObject = dailyObject;
        view.DailyButton = dailyButton.GetComponent<Button>();
        view.NewDailyIcon = Inactive(dailyButton, "NewDaily");
        view.DailyLock = Inactive(dailyButton, "Lock");
        view.blockObj = Inactive(ui, "Block");
        view.newSubworldGuidePrefab = Prefabs.Build<SubGuideScript>("SubWorldGuide").gameObject;
        daily.mapView = view;
    }

    private static DailySelectController BuildCalendar(GameObject root)
    {
        DailySelectController calendar = root.AddComponent<DailySelectController>();
        calendar.monthNameText = Child(root, "Month").AddComponent<Text>();

        // Day numbers and, cell by cell, the stars: cell/Stars/Star n/Image.
        calendar.textcontent = Child(root, "Days");
        calendar.Imagecontent = Child(root, "Cells");
        for (int i = 0; i < CalendarCells; i++)
        {
            Child(calendar.textcontent, "Day" + (i + 1)).AddComponent<Text>();
            GameObject stars = Child(Child(calendar.Imagecontent, "Cell" + (i + 1)), "Stars");
            calendar.starsTransform[i] = stars.transform;
            for (int s = 0; s < StarsADay; s++)
            {
                // Off until SetStarNums lights the day's stars, so the grey days show none.
                Child(Child(stars, "Star" + (s + 1)), "Image").AddComponent<Image>().enabled = false;
            }
        }
        calendar.curser = Child(root, "Cursor");

        // Today: the play button, or the stars earned, from which new stars fly to the total.
        GameObject today = Child(root, "Today");
        today.AddComponent<Image>();
        calendar.PlayButtonGameObject = Child(today, "PlayButton");
        calendar.PlayButtonGameObject.AddComponent<Button>().onClick.AddListener(calendar.PlayClick);
        GameObject todayStars = Child(today, "TodayStars");
        calendar.TodayGameObject = todayStars.AddComponent<Image>();
        MapDailyTodayStars shownStars = todayStars.AddComponent<MapDailyTodayStars>();
        shownStars.stars = new GameObject[StarsADay];
        for (int s = 0; s < StarsADay; s++)
        {
            shownStars.stars[s] = Child(todayStars, "Star" + (s + 1));
            Child(todayStars, "pos" + (s + 1));
        }
        calendar.FlyStarGameObject = Prefabs.Build(() => new GameObject("FlyStar"));

        GameObject total = Child(root, "TotalStars");
        calendar.AllstarsText = Child(total, "Count").AddComponent<Text>();
        Child(total, "Image").AddComponent<Image>();

        calendar.StoneGameObject = Child(root, "Stones");
        for (int i = 0; i < Stones; i++)
        {
            GameObject stone = Child(calendar.StoneGameObject, "Stone" + (i + 1));
            Child(stone, "Text").AddComponent<Text>();
            Child(stone, "Image").AddComponent<Image>();
        }
        calendar.StoneUnlockToast = Child(root, "StoneLockedToast").AddComponent<CanvasGroup>();
        calendar.StoneUnlockToast.alpha = 0;
        calendar.exitButton = Child(root, "Back").AddComponent<Button>();
        return calendar;
    }

    /// <summary>
    /// A level node. Its renderers carry no sprite until Initialize gives them the solved, current or
    /// locked one.
    /// </summary>
    private static MapNormalLevel LevelNodePrefab()
    {
        GameObject currentParticle = Prefabs.Build(() => new GameObject("CurrentLevel"));
        GameObject unlockParticle = Prefabs.Build(() => new GameObject("UnlockEffect"));
        return Prefabs.Build(() =>
        {
            GameObject node = new GameObject("Level");
            MapNormalLevel level = node.AddComponent<MapNormalLevel>();
            level.solvedSprite = new Sprite { name = "solved" };
            level.currentSprite = new Sprite { name = "current" };
            level.lockedSprite = new Sprite { name = "locked" };
            level.lockedRender = Child(node, "Locked").AddComponent<SpriteRenderer>();
            level.unlockedRender = Child(node, "Unlocked").AddComponent<SpriteRenderer>();
            level.coinsRenderer = Child(node, "Coins").AddComponent<SpriteRenderer>();
            level.levelText = Child(node, "Number").AddComponent<TextMesh>();
            level.unlockAnimator = node.AddComponent<Animator>();
            level.unlockClip = new AnimationClip { length = 1f };
            level.curLevelParticlePrefab = currentParticle;
            level.unlockParticlePrefab = unlockParticle;
            level.selfFriendItem = FriendHead(node, "MyHead");
            level.lessFriendItem = FriendHead(node, "FriendHead");
            level.moreFriendItem = FriendHead(node, "FriendHeads");
            return node;
        }).GetComponent<MapNormalLevel>();
    }

    private static MapFBFriendItem FriendHead(GameObject node, string name)
    {
        GameObject head = Inactive(node, name);
        MapFBFriendItem item = head.AddComponent<MapFBFriendItem>();
        item.headIcon = Child(head, "Photo").AddComponent<SpriteRenderer>();
        return item;
    }

    /// <summary>
    /// The worlds panel: one card per world with its progress.
    /// </summary>
    private static GameObject WorldsPanelPrefab()
    {
        GameObject friend = Prefabs.Build<ButtonFbFriend>("FriendPhoto").gameObject;
        GameObject card = Prefabs.Build(() =>
        {
            GameObject root = new GameObject("WorldCard");
            WorldsInfoCard info = root.AddComponent<WorldsInfoCard>();
            info.worldNameText = Child(root, "WorldName").AddComponent<Text>();
            info.levelProgrcessBar = Child(root, "ProgressBar").AddComponent<Image>();
            info.progressText = Child(root, "Progress").AddComponent<Text>();
            info.rawImage = Child(root, "Icon").AddComponent<RawImage>();
            info.fbContent = Child(root, "Friends").transform;
            info.lineUp = Child(root, "LineUp");
            info.lineDown = Child(root, "LineDown");
            info.fbFriendObj = friend;
            return root;
        });
        return Prefabs.Build(() =>
        {
            GameObject root = new GameObject("WorldsPanel");
            WorldsPanel panel = root.AddComponent<WorldsPanel>();
            panel.ContenTransform = Child(root, "Content").transform;
            panel.infocard_worlds = card;
            return root;
        });
    }

    /// <summary>
    /// The inbox: a row per friend's gifts or rank reward, with its claim button.
    /// </summary>
    private static GameObject InBoxPanelPrefab()
    {
        InBoxItem item = Prefabs.Build<InBoxItem>("InBoxItem", row =>
        {
            row.NameText = Child(row.gameObject, "Name").AddComponent<Text>();
            row.DesText = Child(row.gameObject, "Description").AddComponent<Text>();
            row.buton = Child(row.gameObject, "ClaimButton").AddComponent<Button>();
            row.buton.onClick.AddPersistentListener(row, "ClickClaim");
        });
        return Prefabs.Build(() =>
        {
            GameObject root = new GameObject("InBoxPanel");
            InBoxPanel panel = root.AddComponent<InBoxPanel>();
            panel.content = Child(root, "Content").transform;
            panel.itemPrefab = item;
            return root;
        });
    }

    /// <summary>
    /// The weekly rank panel: the global list (tab 0) and the friends list (tab 1).
    /// </summary>
    private static GameObject RankPanelPrefab()
    {
        GameObject rankItem = Prefabs.Build<RankGloInfoCard>("RankItem").gameObject;
        GameObject friendsTab = Prefabs.Build<LocalFriendsPanel>("FriendsRank").gameObject;
        GameObject globalTab = Prefabs.Build(() =>
        {
            GameObject root = new GameObject("GlobalRank");
            GloFriendsPanel list = root.AddComponent<GloFriendsPanel>();
            UIWarpContent players = Child(root, "Players").AddComponent<UIWarpContent>();
            players.goItemPrefab = rankItem;
            Set(list, "warpContent", players);
            GameObject self = Child(root, "MyRankItem");
            self.AddComponent<CanvasGroup>();
            Set(list, "selfGameObject", self.AddComponent<RankGloInfoCard>());
            PreviewItem[] lastWeekTop = new PreviewItem[3];
            Transform[] rewards = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                lastWeekTop[i] = Child(root, "LastWeekTop" + (i + 1)).AddComponent<PreviewItem>();
                rewards[i] = Child(root, "Reward" + (i + 1)).transform;
            }
            Set(list, "previewItems", lastWeekTop);
            Set(list, "rewardGifts", rewards);
            Set(list, "Loading", Inactive(root, "Loading"));
            return root;
        });
        return Prefabs.Build(() =>
        {
            GameObject root = new GameObject("RankPanel");
            GlobalRankPanel panel = root.AddComponent<GlobalRankPanel>();
            panel.anim = root.AddComponent<Animator>();
            Set(panel, "gloPanel", globalTab);
            Set(panel, "localPanel", friendsTab);
            Toggle[] tabs = new Toggle[2];
            GameObject[] tabButtons = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                tabs[i] = Child(root, "Tab" + (i + 1)).AddComponent<Toggle>();
                tabButtons[i] = Child(tabs[i].gameObject, "Selected");
            }
            tabs[0].isOn = true;
            Set(panel, "toggles", tabs);
            Set(panel, "buttons", tabButtons);
            return root;
        });
    }

    private static GameObject RewardPrefab()
    {
        GameObject root = new GameObject("Reward");
        root.AddComponent<Image>();
        root.AddComponent<GiftItem>().numText = Child(root, "Count").AddComponent<Text>();
        return root;
    }

    private static GameObject Inactive(GameObject parent, string name)
    {
        GameObject child = Child(parent, name);
        child.SetActive(false);
        return child;
    }

    /// <summary>
    /// Sets a private serialized field, as the editor would.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
