/*
 * Pages horizontally through worlds laid side by side, one canvas width each. Start sizes the
 * content to worldCount pages, adds one colour tag per world, and defers FuncAfterStart, which
 * colours the pages, jumps to the unlocked world and plays its entry animations. NextPage and
 * PrePage move currentIndex by one, set the isNext direction flag, resize the colour tags and call
 * SetPositionByIndex. That method hides the theme labels, plays the old page's exit and the new
 * page's entry, and tweens the content; when the tween completes, SetThemeStatus fills in the
 * theme title and the neighbour icons.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WorldScrollCtrl : MonoBehaviour
{
    private const int baseWorldHeight = 100;//世界高度
    /// <summary>
    /// This is only a default; Start replaces it with the canvas width.
    /// </summary>
    private float baseWorldWidth = 720;//世界宽度

    public Transform scrollContent;//世界内容公共父节点
    public RectTransform contentRect;//父节点rect
    public RectTransform canvasRect;//画布rect

    public float WorldItemShowInterval;


    public List<GameObject> worldList;//内容列表



    public CanvasGroup themeCanvas;
    public Text themeText;
    public Image themePic;
    public Sprite[] themePicList;


    public Sprite[] themeList;
    public Image leftTheme;
    public Image rightTheme;
    public Image rightThemeCircle1;
    public Image rightThemeCircle2;
    public GameObject colorTagPrefab;
    public Transform colorTagTransform;

    public List<GameObject> colorTagList;
    public Color[] colorList;

    private Tweener scrollTweener;
    private Tweener leftThemeTweener;
    private Tweener rightThemeTweener;
    private float worldDelta;
    private string[] colorHexList = new string[9]
    {
        "FFCE41",
        "E9C280",
        "EBA073",
        "FF8600",
        "FF6300",
        "FF1B1B",
        "FD5B6B",
        "DB3777",
        "AE1577"
    };
    private int currentIndex = 0;
    private float targetXPosition;

    private int worldCount;
    public Sprite themeStart;
    public Sprite themeEnd;



    // Start is called before the first frame update
    void Start()
    {
        baseWorldWidth = canvasRect.sizeDelta.x;
        worldCount = AppFacade.Instance.GetDataManager().WordData.WordInfo.worldCount;
        // The content width is worldCount pages: 5 worlds on a 720-wide canvas give 3600.
        contentRect.sizeDelta = new Vector2(worldCount * baseWorldWidth, baseWorldHeight);
        for (int i = 0; i < worldCount; i++)
        {
            GameObject go = Instantiate(colorTagPrefab, colorTagTransform);
            // colorList needs at least worldCount entries, because it colours both the tags and
            // the pages.
            go.GetComponent<Image>().color = colorList[i];
            colorTagList.Add(go);
        }

        // FuncAfterStart runs through a zero-delay Timer.Schedule rather than inline.
        Timer.Schedule(this, 0f, () =>
        {
            FuncAfterStart();
        });
    }

    void FuncAfterStart()
    {
        worldDelta = baseWorldWidth;

        for (int i = 0; i < worldCount; i++)
        {
            worldList[i].GetComponentInChildren<Image>().color = colorList[i];
        }
        int index = AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld;
        // Clamps to the last world: with 5 worlds and UnlockedWorld 7, the index becomes 4 and the
        // content sits at x = −4 × width.
        if (index > worldCount-1)
        {
            index = worldCount - 1;
        }
        // The content opens on that world's page, and paging goes on from it.
        currentIndex = index;
        scrollContent.SetLocalX(-(index * worldDelta));
        SetThemeStatus(index);
        // isNext is still false here, so the first page's animators play in reverse child order.
        StartCoroutine(WorldItemAppear(worldList[index]));
    }

    /// <summary>
    /// 根据世界标签设置界面位置
    /// </summary>
    /// <param name="index"></param>
    private void SetPositionByIndex(int index)
    {

        leftTheme.transform.localScale = Vector3.zero;
        rightTheme.transform.localScale = Vector3.zero;
        // The circles on the right theme show only on the last world.
        if (index == worldCount - 1)
        {
            rightThemeCircle1.enabled = true;
            rightThemeCircle2.enabled = true;
        }
        else
        {
            rightThemeCircle1.enabled = false;
            rightThemeCircle2.enabled = false;
        }
        themeCanvas.alpha = 0f;
        targetXPosition = -(index * worldDelta);

        //上一个世界如果要消失 有动画
        if (isNext)
        {

            // The page being left depends on isNext: it is index − 1 after NextPage and index + 1
            // after PrePage. ResetPage reuses whatever direction the last page turn set.
            WorldItemDisappear(worldList[index - 1]);
        }
        else
        {
            WorldItemDisappear(worldList[index + 1]);
        }
        StartCoroutine(WorldItemAppear(worldList[index]));
        // currentIndex is updated at once, but the theme title and icons appear only when the 0.5
        // s move finishes.
        scrollTweener = scrollContent.DOLocalMoveX(targetXPosition, 0.5f).OnComplete(() =>
       {
           if (scrollTweener.IsComplete())
           {
               SetThemeStatus(index);
           }
       });
        currentIndex = index;
    }

    private void SetColorTag(int index, int beforeIndex)
    {
        // A beforeIndex of −1 skips shrinking a previous tag; ResetPage uses it to enlarge only
        // the current tag.
        if (beforeIndex != -1)
            colorTagList[beforeIndex].transform.DOScaleY(0.5f, 0.1f);
        colorTagList[index].transform.DOScaleY(1f, 0.1f);
    }

    /// <summary>
    /// Sets the worldLine's width delta to −100 (WorldItemDisappear sets 100), then fires Show on
    /// each Animator in turn, one every WorldItemShowInterval.
    /// </summary>
    IEnumerator WorldItemAppear(GameObject WorldObject)
    {
        (WorldObject.transform.Find("worldLine").GetComponent<RectTransform>()).sizeDelta = new Vector2(-100, 4);
        Animator[] AllAnimatorComponents = WorldObject.GetComponentsInChildren<Animator>();
        int aniCount = AllAnimatorComponents.Length;
        int directIndex = 0;
        for (int i = 0; i < aniCount; i++)
        {
            yield return new WaitForSeconds(WorldItemShowInterval);
            if (isNext)
            {
                directIndex = i;
            }
            else
            {
                // Moving back plays the animators in reverse child order, so with 4 animators the
                // order is 3, 2, 1, 0.
                directIndex = aniCount - i - 1;
            }
            // Clears any Stop trigger still pending from an earlier exit before setting Show.
            AllAnimatorComponents[directIndex].ResetTrigger("Stop");
            AllAnimatorComponents[directIndex].SetTrigger("Show");

        }
    }

    void WorldItemDisappear(GameObject WorldObject)
    {
        (WorldObject.transform.Find("worldLine").GetComponent<RectTransform>()).sizeDelta = new Vector2(100, 4);
        Animator[] AllAnimatorComponents = WorldObject.GetComponentsInChildren<Animator>();
        // All animators stop at once, unlike the staggered entry.
        foreach (Animator p in AllAnimatorComponents)
        {
            p.ResetTrigger("Show");
            p.SetTrigger("Stop");
        }
    }

    /// <summary>
    /// 设置左右两个主题标识的状态
    /// </summary>
    /// <param name="index">世界序号</param>
    private void SetThemeStatus(int index)
    {


        // worldName needs an entry for every world index.
        themeText.text = AppFacade.Instance.GetDataManager().WordData.WordInfo.worldName[index];
        // The icon is placed 40 units past the text's width, which is read inside a zero-delay
        // Timer.Schedule rather than right after the text is set.
        Timer.Schedule(this, 0f, () =>
         {
             //设置图片的动画
             float textWidth = themeText.GetComponent<RectTransform>().sizeDelta.x;
             themePic.transform.localPosition = new Vector3(textWidth + 40f, themePic.transform.localPosition.y, 0);
         });
        themePic.sprite = themePicList[index];
        themeCanvas.DOFade(1f, 0.3f);

        // The left icon is the previous world's theme and the right one is the next world's. The
        // first world uses themeStart on the left, and the last world uses themeEnd on the right.
        if (index <= 0)
        {
            leftTheme.transform.localScale = Vector3.zero;
            leftThemeTweener = leftTheme.transform.DOScale(1f, 0.3f);
            rightThemeTweener = rightTheme.transform.DOScale(1f, 0.3f);
            leftTheme.sprite = themeStart;
            rightTheme.sprite = themeList[1];
        }
        else if (index >= worldCount - 1)
        {
            leftThemeTweener = leftTheme.transform.DOScale(1f, 0.3f);
            rightThemeTweener = rightTheme.transform.DOScale(1f, 0.3f);
            leftTheme.sprite = themeList[index - 1];

            rightTheme.sprite = themeEnd;
        }
        else
        {
            leftThemeTweener = leftTheme.transform.DOScale(1f, 0.3f);
            rightThemeTweener = rightTheme.transform.DOScale(1f, 0.3f);
            leftTheme.sprite = themeList[index - 1];
            rightTheme.sprite = themeList[index + 1];
        }
    }

    public void ResetPage()
    {

        // Replays the current page in place: the content tweens back to its own position and its
        // tag is enlarged.
        SetPositionByIndex(currentIndex);
        SetColorTag(currentIndex, -1);
    }

    /// <summary>
    /// Direction of the last page turn. It stays false until NextPage runs and is read by
    /// SetPositionByIndex and WorldItemAppear.
    /// </summary>
    bool isNext;

    public void NextPage()
    {
        if (currentIndex >= worldCount - 1)
        {
            return;
        }
        isNext = true;
        // Arguments are evaluated left to right, so from currentIndex 2 this calls SetColorTag(3,
        // 2).
        SetColorTag(++currentIndex, currentIndex - 1);
        SetPositionByIndex(currentIndex);
    }

    public void PrePage()
    {
        if (currentIndex <= 0)
        {
            return;
        }
        isNext = false;
        // In the same way, from currentIndex 2 this calls SetColorTag(1, 2).
        SetColorTag(--currentIndex, currentIndex + 1);
        SetPositionByIndex(currentIndex);
    }

    public HorizontalLayoutGroup hori;
}
