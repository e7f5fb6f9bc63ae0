/*
 * Shows the world map. Start creates one worldPrefab instance per world under scrollContent,
 * passes that list to worldScrollCtrl and records the unlocked world and sub-world. Each later
 * ReActive hides the guide board and calls CheckSubWorldState, which compares current unlock
 * progress with that record. It marks the finished sub-world item complete and the next one
 * unlocked, then updates the record. WorldListAppear and WorldItemAppear stagger Show triggers,
 * first for each world in worldListIndex order, then for each item inside it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EventUtil;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WorldController : BaseController {

    public GameObject GuideNewSubworldBoard;
    public Transform the2rdSubWorldTransform;
    public GameObject RawImage;
    public ScrollRect scrollRect;
    public List<GameObject> WorldList;		// list for each world details
    public List<int> worldListIndex;
    public Image backGroundImage;
    public Button backButton;

    public Transform scrollContent;
	public GameObject worldPrefab;
    public WorldScrollCtrl worldScrollCtrl;

    public float WorldListShowInterval = 0.5f;
    public float WorldItemShowInterval = 0.5f;

    private int world, subWorld;		
    /// <summary>
    /// Unlock progress as of the last check, so each completion is animated only once.
    /// </summary>
    private int SavedUnlockWorld, SavedUnlockSubWorld;
    private int worldCount;
    
    private Vector3 the2rdSubWorldPos;

    public override void ReActive()
    {
        var worldLevel = MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld;
        GuideNewSubworldBoard.SetActive (false);
        CheckSubWorldState (); 

        JudgeWorldFromContent();

        TriggerWorldListAnimation();
    }

    public void JudgeWorldFromContent()
    {
    }

    /// <summary>
    /// Builds a rotated order, so StartIndex 2 and IndexCount 5 give 2, 3, 4, 0, 1. IndexCount acts
    /// as an exclusive end, not a count.
    /// </summary>
    public void SetWorldListIndex(int StartIndex, int IndexCount)
    {
        worldListIndex.Clear();
        for (int i = StartIndex; i < IndexCount; ++i)
        {
            worldListIndex.Add(i);
        }

        for (int i = 0; i < StartIndex; ++i)
            worldListIndex.Add(i);
    }

    public void TriggerWorldListAnimation()
    {
    }

    private IEnumerator WorldListAppear()
    {
        // Reads WorldList.Count entries from worldListIndex, so that list must be at least as
        // long.
        for (int i = 0; i < WorldList.Count; ++i)
        {
            WorldList[worldListIndex[i]].GetComponent<Animator>().SetTrigger("Show");
            yield return new WaitForSeconds(WorldListShowInterval);
            StartCoroutine(WorldItemAppear(WorldList[worldListIndex[i]]));
        }
    }

    private IEnumerator WorldItemAppear(GameObject WorldObject)
    {
        Animator[] AllAnimatorComponents = WorldObject.GetComponentsInChildren<Animator>();
        // Starts at 1 because GetComponentsInChildren lists the world object's own Animator first,
        // and WorldListAppear has already triggered it.
        for (int i = 1; i < AllAnimatorComponents.Length; ++i)
        {
            yield return new WaitForSeconds(WorldItemShowInterval);
            AllAnimatorComponents[i].SetTrigger("Show");
        }
    }

    public void ResetAnimator()
    {
    }

    public override void CloseNeedDo()
    {
        ResetAnimator();
    }

    public void CheckSubWorldState()
    {
        world = MonoSingleton<DataManager>.Instance.LevelData.CurrentWorld;
        subWorld = MonoSingleton<DataManager>.Instance.LevelData.CurrentSubWorld;

        var unlockWorld = MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld;
        var unlockSubWorld = MonoSingleton<DataManager>.Instance.LevelData.UnlockedSubWorld;

        // Child s + 1 of a world object is sub-world s. Going from the recorded (0, 1) to (0, 2)
        // completes child 2 and unlocks child 3.
        if (unlockSubWorld > SavedUnlockSubWorld)
        {
            Debug.LogError("unlockworldnow" + unlockWorld + "unlocksubworldnow" + unlockSubWorld);
            var NewCompleteSubWorldOnCurrentWorld = WorldList[unlockWorld].transform.GetChild(unlockSubWorld).GetComponent<NewWorldItem>();
            NewCompleteSubWorldOnCurrentWorld.CompleteSubWorld();
            
            WorldList[unlockWorld].transform.GetChild(unlockSubWorld + 1).GetComponent<NewWorldItem>().UnlockSubWorld();

            // Shown only for the first world's second sub-world, and the stored pass keeps it from
            // appearing again.
            if (unlockWorld == 0 && unlockSubWorld == 1 && !Prefs.hasPassGuide(UserGuid.GuideNewSubworld))
            {
                ShowGuideBoard();
            }

            SavedUnlockWorld = unlockWorld;
            SavedUnlockSubWorld = unlockSubWorld;
        }
        else if (unlockWorld > SavedUnlockWorld)
        {
            // Beyond the last world there is no next world object, so only the previous world's
            // last item is completed and the method returns before the indexing below.
            if (unlockWorld > worldCount - 1)
            {
                var NewCompleteSubWorldOnCurrentWorld = WorldList[unlockWorld - 1].transform.GetChild(5).GetComponent<NewWorldItem>();
                NewCompleteSubWorldOnCurrentWorld.CompleteSubWorld();
                return;
            }
            var NewCompleteSubWorldOnPreviousWorld = WorldList[unlockWorld - 1].transform.GetChild(5).GetComponent<NewWorldItem>();
            NewCompleteSubWorldOnPreviousWorld.CompleteSubWorld();

            // Child 1 is the new world's first sub-world, so the recorded sub-world resets to 0 to
            // match.
            WorldList[unlockWorld].transform.GetChild(1).GetComponent<NewWorldItem>().UnlockSubWorld();

            SavedUnlockWorld = unlockWorld;
            SavedUnlockSubWorld = 0;
        }
        
        // Runs on every check, even with no change, to mark the unlocked sub-world as current.
        WorldList[unlockWorld].transform.GetChild(unlockSubWorld + 1).GetComponent<NewWorldItem>().ResetCurrentSubworld();
    }


    private void ShowGuideBoard()
    {
        GuideNewSubworldBoard.SetActive(true);
        Prefs.setPassGuide(UserGuid.GuideNewSubworld);
    }

    /// <summary>
    /// Also plays the button sound, which ShowGuideBoard does not, and both record the guide as
    /// passed.
    /// </summary>
    public void HideGuideBoard()
    {
        GuideNewSubworldBoard.SetActive(false);
        Prefs.setPassGuide(UserGuid.GuideNewSubworld);
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    private void Start() {
        world = MonoSingleton<DataManager>.Instance.LevelData.CurrentWorld;
        subWorld = MonoSingleton<DataManager>.Instance.LevelData.CurrentSubWorld;
   
        SavedUnlockWorld = MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld;
        SavedUnlockSubWorld = MonoSingleton<DataManager>.Instance.LevelData.UnlockedSubWorld;
        
        worldCount = GameLib.Instance.GetWordLib().worldCount;
        int width = Screen.width;

        for (int i = 0; i < worldCount; i++)
        {
            var worldObject = Instantiate(worldPrefab, scrollContent);
            WorldList.Add(worldObject);
        }
        worldScrollCtrl.worldList = WorldList;

        // Converts a fixed screen point at depth 100 into world space.
        the2rdSubWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(249.4f,966.5f,100));

    }

    public void ClickBackButton()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        // Clears the blur at once before returning to the Home canvas.
        EventDispatcher.TriggerEvent<BlurType, Action>(GlobalEvents.BlurEffect, BlurType.DisBlurAtOnce, null);
        MyCanvasController.instance.ShowCanvas(MyCanvasType.Home, false);
    }
}
