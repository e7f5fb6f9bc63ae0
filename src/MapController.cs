/*
 * Runs the map screen. On reactivation it enables the map, slides its side panels in by groups,
 * and sets up the daily-puzzle entry. That entry is locked below unlock level 22, gets a one-time
 * guide and a badge when today's puzzle is unplayed, and is hidden outside EN. Two events drive a
 * one-time new-subworld guide: the ready event creates it, and the unlock event positions and
 * starts it 0.8 s later.
 */
using System;
using DG.Tweening;
using EventUtil;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapController : BaseController
{
    public MapWorld mapWorld;
    public GameObject blockObj;
    public GameObject NewDailyIcon;
    public Button DailyButton;
    public GameObject DailyLock;
    public GameObject DailyGameObject;
    public Transform[] slideAniList;
    public int[] slideSliceNum;

    public static MapController instance;

    public GameObject newSubworldGuidePrefab;

    private SubGuideScript subGuideScript;

    protected override void Awake()
    {
        instance = this;
    }
    
    void Start()
    {
        EventDispatcher.AddEventListener<Vector3>(GlobalEvents.UnlockNewSubword, OnNewSubwordGuide);
        EventDispatcher.AddEventListener(GlobalEvents.ReadyUnlockNewSubword, ReadyNewSubwordGuide);
    }

    void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<Vector3>(GlobalEvents.UnlockNewSubword, OnNewSubwordGuide);
        EventDispatcher.RemoveEventListener(GlobalEvents.ReadyUnlockNewSubword, ReadyNewSubwordGuide);
    }

    /// <summary>
    /// The guide is marked passed as soon as it is created, so the prefab is instantiated at most
    /// once across sessions.
    /// </summary>
    void ReadyNewSubwordGuide()
    {
        if (!Prefs.hasPassGuide(UserGuid.GuideNewSubworld))
        {
            Prefs.setPassGuide(UserGuid.GuideNewSubworld);
            var go = Instantiate(newSubworldGuidePrefab);
            subGuideScript = go.GetComponent<SubGuideScript>();
        }
    }
    
    void OnNewSubwordGuide(Vector3 vec)
    {
        StartCoroutine(GuideCor(vec));
    }

    IEnumerator GuideCor(Vector3 vec)
    {
        yield return new WaitForSeconds(0.8f);
        // subGuideScript is only set by ReadyNewSubwordGuide, so the ready event must arrive
        // before this 0.8 second wait ends. Once guide 6 has been passed no guide is made.
        if (subGuideScript == null)
        {
            yield break;
        }
        subGuideScript.SetMaplevelPosition(vec);
        subGuideScript.StartGuide();
    }

    public override void CloseNeedDo()
    {
        mapWorld.enabled = false;
        SlideOptAtOnce(false);
    }

    public override void ReActive()
    {
        int world = DataManager.Instance.LevelData.CurrentWorld;
        int subWorld = DataManager.Instance.LevelData.CurrentSubWorld;
        int level = DataManager.Instance.LevelData.CurrentLevel;

        SlideOptAtOnce(false);
        HandleShouldHide(true, 0f);
        // Any exception from enabling the map is ignored, and setup continues.
        try
        {
            mapWorld.enabled = true;
        }
        catch (Exception)
        {
        }

            DailyGameObject.SetActive(true);

            // Unlock level 21 keeps the daily lock shown, while 22 removes it.
            if (DataManager.Instance.LevelData.CurrentAbsUnlockLevel < 22)
            {
                DailyLock.SetActive(true);
            }
            else
            {
                DailyLock.SetActive(false);
                // The flag is set even for non-EN players, so the daily guide is never shown to
                // them later.
                if (!CPlayerPrefs.GetBool("DailyHaveZhiYin", false))
                {
                    ////引导一次点击每日挑战
                    //每日挑战的时候才有一次引导
                    if (Language.settings.defaultLangCode == "EN")
                    {
                        UserGuid.instance.ShowBoard(UserGuid.Daily2, string.Empty);
                        HomeController.TipsForButterFly = true;
                    }
                    CPlayerPrefs.SetBool("DailyHaveZhiYin", true);
                }
                if (CUtils.IsDailyPlayed(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day))
                {
                    NewDailyIcon.SetActive(false);
                }
                else
                {
                    NewDailyIcon.SetActive(true);
                }
            }

        // Outside EN, the daily entry is hidden at the end, overriding the earlier
        // SetActive(true).
        if (Language.settings.defaultLangCode != "EN")
        {
            DailyGameObject.SetActive(false);
        }
    }

    public void BlockMap(bool isBlock)
    {
        blockObj.SetActive(isBlock);
    }

    /// <summary>
    /// Unlike the game screen, this does not snap panels out first. ReActive calls SlideOptAtOnce
    /// itself before this.
    /// </summary>
    public void HandleShouldHide(bool show, float delay = 0f)
    {
        if (show)
        {
            StartCoroutine(SlideOpt(show, delay + 0.5f));
        }
        else
        {
            StartCoroutine(SlideOpt(show, delay));
        }
    }

    public void SlideOptAtOnce(bool isIn)
    {
        for (int i = 0; i < slideAniList.Length; i++)
        {
            if (isIn)
            {
                slideAniList[i].SetLocalX(0);
            }
            else
            {
                slideAniList[i].SetLocalX(220);
            }
        }
    }

    /// <summary>
    /// Groups of 2, 3 and 2 panels. With seven panels, the in-slide moves {0,1}, {2,3,4} and {5,6},
    /// each group followed by a 0.15 s pause.
    /// </summary>
    void ResetSlideSlice()
    {
        slideSliceNum[0] = 2;
        slideSliceNum[1] = 3;
        slideSliceNum[2] = 2;
    }

    /// <summary>
    /// Slides in take 0.5 s and slides out 0.3 s. Once all group counts are used up, any remaining
    /// panels are skipped and stay where they are.
    /// </summary>
    IEnumerator SlideOpt(bool isIn, float delay = 0f)
    {
        int slideSliceIndex = 0;
        ResetSlideSlice();

        yield return new WaitForSeconds(delay);

        if (slideSliceIndex >= slideSliceNum.Length)
        {
            yield break;
        }

        if (isIn)
        {
            for (int i = 0; i < slideAniList.Length; i++)
            {
                if (slideSliceIndex >= slideSliceNum.Length)
                {
                    continue;
                }
                slideSliceNum[slideSliceIndex]--;
                slideAniList[i].DOLocalMoveX(0, 0.5f);
                if (slideSliceNum[slideSliceIndex] <= 0)
                {
                    yield return new WaitForSeconds(0.15f);
                    slideSliceIndex++;
                }
            }
        }
        else
        {
            for (int i = 0; i < slideAniList.Length; i++)
            {
                if (slideSliceIndex >= slideSliceNum.Length)
                {
                    continue;
                }
                slideSliceNum[slideSliceIndex]--;
                slideAniList[i].DOLocalMoveX(220, 0.3f);
                if (slideSliceNum[slideSliceIndex] <= 0)
                {
                    yield return new WaitForSeconds(0.15f);
                    slideSliceIndex++;
                }
            }
        }
    }
}
