/*
 * Drives the level-select screen for the current sub-world. Each activation runs ReActive, which
 * calls loadData to read the current world, sub-world and unlocked level from DataManager.
 * loadData then sets the icon and background, sizes the scroll content, places the level buttons
 * in a zig-zag column, starts their staggered show animation and tweens the scroll to the current
 * level. Start caches the scroll view height and sets hasStart, and button placement waits until
 * that flag is set.
 */
using UnityEngine;
using DG.Tweening;
using EventUtil;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class SelectLevelController : BaseController {

    public RectTransform mainUI;
    public RectTransform scrollContent;
    public VerticalLayoutGroup contentGridGroup;//文档网格组
    public int numRow;//每行个数
    public VerticalLayoutGroup woodGroup;//木头组
    public List<GameObject> levelButtonList;
    public Text levelTitle;
    public Image subWorldIcon; // image for current world
    public Image progressImage;
    public float LevelButtonShowInterval = 0.5f;
    public GameObject levelEnd;

    private bool hasStart;
    /// <summary>
    /// Horizontal offsets picked by level index modulo 4, giving a centre, left, centre, right
    /// zig-zag.
    /// </summary>
    private float[] positionX = new float[] { 0, -100, 0, 100 };//左右摆位
    private float positionY;
    private float scrollViewHight;
    private Image progress;
    private int worldCount;

    public override void ReActive()
    {
        loadData();
        setLevelName();
    }

    /// <summary>
    /// Hides the shared current-level marker and stops the animation on every button in
    /// levelButtonList, not only the visible ones.
    /// </summary>
    public override void CloseNeedDo()
    {
        MonoUtils.instance.currentlevelpar.SetActive(false);
        for (int i = 0; i < levelButtonList.Count; ++i) {
            levelButtonList[i].GetComponent<LevelButton>().StopLevelButtonAni();
        }
    }

    public void setLevelName(){
    }

    void loadData()
    {
        var world = MonoSingleton<DataManager>.Instance.LevelData.CurrentWorld;
        var subWorld = MonoSingleton<DataManager>.Instance.LevelData.CurrentSubWorld;
        var lvl = MonoSingleton<DataManager>.Instance.LevelData.UnlockedLevel;
        // ReActive can come before Start, so the world count and the progress image are read here.
        worldCount = GameLib.Instance.GetWordLib().worldCount;
        progress = subWorldIcon.transform.Find("progress").GetComponent<Image>();

        // Progress beyond the last world is shown as that world's last sub-world.
        if (world >= worldCount)
        {
            world = worldCount - 1;
            subWorld = 4;
        }

        // Icons are stored five per world, so world 2, sub-world 3 uses icon 13.
        subWorldIcon.sprite = IconPool.instance.IconList[world * 5 + subWorld];
      
        var totalLevel = Bravivio.Utils.GetNumLevels(world, subWorld);
        // One spacing slot per level plus one for levelEnd, so spacing 100 and 10 levels give a
        // height of 1100.
        scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x, contentGridGroup.spacing * (totalLevel + 1));


        // Keys are 1-based, and only the first sub-world appends the level, so level 2 there gives
        // "1_13" while world 1, sub-world 3 gives "2_4".
        if (world == 0 && subWorld == 0)
        {
            EventDispatcher.TriggerEvent<string, System.Action>(
                    GlobalEvents.BackgroundChanged,
                    (world + 1)+"_"+(subWorld + 1)+(lvl+1),
                    null
                    );
        }
        else
        {
            EventDispatcher.TriggerEvent<string, System.Action>(
                    GlobalEvents.BackgroundChanged,
                    (world + 1)+"_"+(subWorld + 1),
                    null
                    );
        }

        // Layout needs the scroll height from Start, so the first activation before Start skips
        // repositioning.
        if (hasStart)
        {
            // Assumes levelButtonList holds at least 18 buttons, and hides those past totalLevel.
            for (int i = 0; i < 18; ++i)
            {
                if (i < totalLevel)
                {
                    levelButtonList[i].SetActive(true);
                    levelButtonList[i].GetComponent<LevelButton>().LoadData();
                    // Each button is centred in its slot counting from -height/2: with spacing 100
                    // and height 1100, button 5 gets y = 5.5 * 100 - 550 = 0 and x = -100.
                    levelButtonList[i].transform.localPosition = new Vector3(positionX[i % 4], (i + 0.5f) * contentGridGroup.spacing - scrollContent.sizeDelta.y / 2);
                }
                else
                {
                    levelButtonList[i].SetActive(false);
                }
            }
            // The end marker takes the slot after the last level, continuing the zig-zag.
            levelEnd.transform.localPosition = new Vector3(positionX[totalLevel % 4], (totalLevel + 0.5f) * contentGridGroup.spacing - scrollContent.sizeDelta.y / 2);
        }
        TriggerAllLevelButtonAni(totalLevel);

        if (world == MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld && subWorld == MonoSingleton<DataManager>.Instance.LevelData.UnlockedSubWorld)
        {
            // Mid-range levels shift the target by one spacing per level past 3, so lvl 6 shifts
            // three spacings; late levels pin to -height/2.
            if (lvl > 3 && lvl < (totalLevel - 3))
                positionY = scrollContent.sizeDelta.y / 2 - scrollViewHight - (lvl - 3) * contentGridGroup.spacing;
            else if (lvl >= totalLevel - 3)
                positionY = -scrollContent.sizeDelta.y / 2;
            else
                positionY = scrollContent.sizeDelta.y / 2 - scrollViewHight;
            // For example, level 5 of 20 fills 0.25, while a sub-world the player has already
            // passed shows full.
            progress.fillAmount = (float)lvl / totalLevel;
        }
        else
        {
            progress.fillAmount = 1;
            positionY = scrollContent.sizeDelta.y / 2 - scrollViewHight;
        }

        scrollContent.DOLocalMoveY(positionY, 1); 
    }

    public void TriggerAllLevelButtonAni(int levelCount)
    {
        StartCoroutine(TriggerLevelButtonAni(levelCount));
    }

    /// <summary>
    /// Fires each visible button's Show trigger in order, LevelButtonShowInterval seconds apart.
    /// </summary>
    private IEnumerator TriggerLevelButtonAni(int levelCount)
    {
        for (int i = 0; i < levelCount; i++)
        {
            levelButtonList[i].GetComponent<Animator>().SetTrigger("Show");
            yield return new WaitForSeconds(LevelButtonShowInterval);
        }
    }

    protected override void Start() {
        base.Start();
        // loadData reads this for the scroll target, and it stays 0 until Start runs.
        scrollViewHight = mainUI.Find("Scroll View").GetComponent<RectTransform>().sizeDelta.y;
        progress = subWorldIcon.transform.Find("progress").GetComponent<Image>();
        hasStart = true;
        worldCount = GameLib.Instance.GetWordLib().worldCount;
    }

    public void ClickBackButton()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
   }
}
