/*
 * Drives one level node on the map: picks its solved, current or locked look from absLevel against
 * unlockedMapLevel, decides clickability from unlockedLevel, and shows friends' avatars for that
 * level. Initialize sets the look and registers the node with MapWorld.main when it is the current
 * level. PlayUnlockedAnimation later switches to the unlocked look with particles and an Animator
 * trigger. Clicking an unlocked node writes world, subWorld and level into level data and loads
 * PlayScene. Facebook friend callbacks are queued under a lock and run from Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapNormalLevel : MapBaseLevel, IFBListener
{
    public MapFBFriendItem selfFriendItem;
    public MapFBFriendItem lessFriendItem;
    public MapFBFriendItem moreFriendItem;

    public SpriteRenderer lockedRender;
    public SpriteRenderer unlockedRender;
    public SpriteRenderer coinsRenderer;

    public Animator unlockAnimator;
    public AnimationClip unlockClip;

    public GameObject unlockParticlePrefab;
    public GameObject curLevelParticlePrefab;

    public TextMesh levelText;

    public int world;
    public int subWorld;
    public int level;
    public int absLevel;
    public int unlockedLevel;
    public int unlockedMapLevel;

    private bool isUnlocked;
    private GameObject curLevelParticleObj;

    public void Awake()
    {
        // The animator stays off until Initialize picks the current look or PlayUnlockedAnimation
        // runs.
        this.unlockAnimator.enabled = false;
    }

    public override void Start()
    {
        base.Start();
        // Registered here and removed in OnDestroy, so no friend callbacks reach a destroyed node.
        FaceBookManager.RegisterListener(this);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        DestroyResources();
        FaceBookManager.RemoveListener(this);
    }

    public void DestroyResources()
    {
        if (this.curLevelParticleObj != null)
        {
            GameObject.Destroy(this.curLevelParticleObj);
        }
    }

    public override void Initialize()
    {
        // Randomize rotation
        int angle = UnityEngine.Random.Range(0, 360);
        // Only the unlocked sprite is rotated; the int overload of Range gives 0 to 359.
        this.unlockedRender.transform.localEulerAngles = new Vector3(0, 0, angle);

        Color color = Color.black;

        // level sprite & unlock animation & particle
        if (absLevel < this.unlockedMapLevel)
        {
            // Alpha 0 hides the number in every state; PlayUnlockedAnimation later sets an opaque
            // color.
            levelText.color = new Color(0.3f, 0.3f, 0.332f, 0f);
            this.unlockedRender.sprite = this.solvedSprite;
            this.lockedRender.gameObject.SetActive(false);
            this.unlockedRender.gameObject.SetActive(true);
        }
        else if (absLevel == this.unlockedMapLevel)
        {
            levelText.color = new Color(1f, 1f, 1f, 0);
            this.lockedRender.gameObject.SetActive(false);
            this.unlockedRender.gameObject.SetActive(true);
            this.unlockedRender.sprite = this.currentSprite;
            this.unlockAnimator.enabled = true;
            // This particle is kept in curLevelParticleObj so DestroyResources can remove it.
            this.curLevelParticleObj = GameObject.Instantiate<GameObject>(this.curLevelParticlePrefab, this.transform.position, Quaternion.identity, this.transform);
        }
        else
        {
            levelText.color = new Color(0.3f, 0.3f, 0.332f, 0);
            this.lockedRender.sprite = this.lockedSprite;
            this.lockedRender.gameObject.SetActive(true);
            this.unlockedRender.gameObject.SetActive(false);
        }

        // is unlocked
        if (absLevel < this.unlockedLevel)
        {
            this.isUnlocked = true;
            this.coinsRenderer.gameObject.SetActive(false);
        }
        else if (absLevel == this.unlockedLevel)
        {
            this.isUnlocked = true;
            this.coinsRenderer.gameObject.SetActive(false);
        }
        else
        {
            this.isUnlocked = false;
        }

        // is current level
        if (this.IsCurrentLevel())
        {
            MapWorld.main.SetCurrentLevel(this);
        }

        // text
        this.levelText.text = (absLevel + 1).ToString();

        // friendItem
        InitializeFriendItem();
    }

    public void InitializeFriendItem()
    {
        // Returns only when the download is unfinished and the player is not logged in; either one
        // being true lets it continue.
        if (!AppFacade.Instance.GetDataManager().FireBaseData.FireBaseFriendDownLoadFinished && !AppFacade.Instance.GetDataManager().PlayerData.FbLogined)
        {
            return;
        }

        List<FBFriendItem> friendList = FaceBookManager.GetFriendsByLevel(this.world, this.subWorld, this.level);
        // Swaps the player's own entry to index 0, because MapFBFriendItem shows listFriend[0];
        // e.g. [A, B, Me] becomes [Me, B, A].
        var myIndex = friendList.FindIndex(x => x.id == AppFacade.Instance.GetDataManager().FireBaseData.FBUserID);
        if (friendList.Count > 1 && myIndex != -1)
        {
            FBFriendItem front = friendList[0];
            FBFriendItem my = friendList[myIndex];
            friendList[0] = my;
            friendList[myIndex] = front;
        }

        // The current level always uses selfFriendItem, even with an empty list, in which case
        // Load loads nothing.
        if (this.IsCurrentLevel())
        {
            this.selfFriendItem.gameObject.SetActive(true);
            this.lessFriendItem.gameObject.SetActive(false);
            this.moreFriendItem.gameObject.SetActive(false);

            this.selfFriendItem.listFriend = friendList;
            this.selfFriendItem.Initialized();
        }
        else
        {
            // 0 friends hides all three items, 1 uses lessFriendItem, 2 or more use
            // moreFriendItem.
            if (friendList.Count == 0)
            {
                this.selfFriendItem.gameObject.SetActive(false);
                this.lessFriendItem.gameObject.SetActive(false);
                this.moreFriendItem.gameObject.SetActive(false);
            }
            else if (friendList.Count == 1)
            {
                this.selfFriendItem.gameObject.SetActive(false);
                this.lessFriendItem.gameObject.SetActive(true);
                this.moreFriendItem.gameObject.SetActive(false);

                this.lessFriendItem.listFriend = friendList;
                this.lessFriendItem.Initialized();
            }
            else
            {
                this.selfFriendItem.gameObject.SetActive(false);
                this.lessFriendItem.gameObject.SetActive(false);
                this.moreFriendItem.gameObject.SetActive(true);

                this.moreFriendItem.listFriend = friendList;
                this.moreFriendItem.Initialized();
            }
        }
    }
    public override void OnClick()
    {
        // Nodes above unlockedLevel ignore clicks.
        if (!this.isUnlocked)
        {
            return;
        }

        Sound.instance.Play(Sound.Others.EnterGame);
        AppFacade.Instance.GetDataManager().LevelData.gameMode = LevelData.GameMode.Classic;
        AppFacade.Instance.GetDataManager().LevelData.CurrentWorld = this.world;
        AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld = this.subWorld;
        AppFacade.Instance.GetDataManager().LevelData.CurrentLevel = this.level;

        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("PlayScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    public bool IsCurrentLevel()
    {
        return this.absLevel == this.unlockedLevel;
    }

    public bool IsUnlockedMapLevel()
    {
        // With unlockedMapLevel 5 and unlockedLevel 7 this is true for 5, 6 and 7.
        return absLevel >= unlockedMapLevel && absLevel <= unlockedLevel;
    }

    public void PlayUnlockedAnimation()
    {
        // Removes any kept current-level particle first, so a node moving from current to solved
        // does not keep it.
        this.DestroyResources();

        if (this.unlockAnimator != null)
        {
            this.unlockAnimator.enabled = true;
        }

        // The current node gets the current sprite and a kept particle; other nodes get the solved
        // sprite and a one-shot particle that is not stored, so DestroyResources does not remove
        // it.
        if (absLevel == unlockedLevel)
        {
            if (unlockedRender != null && currentSprite != null && curLevelParticlePrefab != null)
            {
                unlockedRender.sprite = currentSprite;
                this.curLevelParticleObj = GameObject.Instantiate<GameObject>(this.curLevelParticlePrefab, this.transform.position, Quaternion.identity, this.transform);
                levelText.color = Color.white;
            }
        }
        else
        {
            if (unlockedRender != null && solvedSprite != null)
            {
                unlockedRender.sprite = solvedSprite;
                GameObject.Instantiate<GameObject>(this.unlockParticlePrefab, this.transform.position, Quaternion.identity, this.transform);
                levelText.color = Color.black;
            }
        }

        if (unlockedRender != null)
        {
            unlockedRender.gameObject.SetActive(true);
        }

        if (this.unlockAnimator != null)
        {
            this.unlockAnimator.SetTrigger("isPlay");
            // After the clip length plus 1.5 s the locked sprite is hidden; the animator stays
            // enabled only on the current level. The null checks cover the node being destroyed
            // before the timer fires.
            Timer.Schedule(this, this.unlockClip.length + 1.5f, () =>
            {
                if (this.gameObject == null || this.lockedRender == null || this.lockedRender.gameObject == null || this.unlockAnimator == null)
                {
                    return;
                }

                this.lockedRender.gameObject.SetActive(false);
                if (
                    absLevel != unlockedLevel
                    )
                {
                    this.unlockAnimator.enabled = false;
                }
            });
        }
    }

    public void SetCoinsActive(bool active)
    {
        this.coinsRenderer.gameObject.SetActive(active);
    }

    //================================ 关于Fb好友的回调 ================================
    public void OnFBFriendGetSuccess()
    {
        // Queued rather than called directly; Update runs it on a later frame.
        AddActionForUnityMainThread(InitializeFriendItem);
    }

    public void OnFBFriendGetFailer()
    {

    }

    /// <summary>
    /// Set after each enqueue and read by Update without the lock.
    /// </summary>
    bool checkNewActions;
    public void Update()
    {
        if (checkNewActions)
        {
            this.checkNewActions = false;
            CheckThreading();
        }
    }

    private object thisLock = new object();
    private List<Action> unityMainThreadActionList = new List<Action>();
    private void CheckThreading()
    {
        lock (this.thisLock)
        {
            if (unityMainThreadActionList.Count > 0)
            {
                // Actions run while the lock is held, and the list is cleared only after all have
                // run.
                foreach (Action action in unityMainThreadActionList)
                {
                    action();
                }
                this.unityMainThreadActionList.Clear();
            }
        }
    }

    private void AddActionForUnityMainThread(Action a)
    {
        lock (this.thisLock)
        {
            this.unityMainThreadActionList.Add(a);
        }
        this.checkNewActions = true;
    }
}
