using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日挑战顶部进度条：抓到的蝴蝶数和三颗星
/// <para>Each star stands for a third of the day's words: with 6 words, 2, 4 and 6 butterflies
/// light the stars. The count is kept per day, so a puzzle resumed later keeps its stars.</para>
/// </summary>
public class DailyProgressBar : MonoBehaviour
{
    public static DailyProgressBar instance;

    public Image fillImage;
    public Text catchedText;
    public GameObject[] starObjects;
    public Animator ani;
    public ParticleSystem flowerEffect;
    public GameObject DailyGameObject;

    [Header("连击分数飞向的目标")]
    public Sprite threeScoreSprite;
    public Transform scoreFlowerTrans;
    public ScorePack scorePack;

    private int totalCount;

    private void Awake()
    {
        instance = this;
    }

    private static string CatchedKey
    {
        get { return "daily_catched_" + DateTime.Now.ToString("yyyyMMdd"); }
    }

    private int CatchedCount
    {
        get { return CPlayerPrefs.GetInt(CatchedKey, 0); }
        set { CPlayerPrefs.SetInt(CatchedKey, value); }
    }

    public void Init(LevelData.GameLevelData levelData)
    {
        totalCount = levelData.answerList.Count;
        Refresh();
    }

    public void CatchedButterfly(int count)
    {
        CatchedCount += count;
        Refresh();
    }

    /// <summary>
    /// Stars earned so far, 0 to 3.
    /// </summary>
    public int GetCurrentStars()
    {
        int stars = 0;
        for (int i = 1; i <= 3; i++)
        {
            if (CatchedCount * 3 >= totalCount * i)
            {
                stars = i;
            }
        }
        return stars;
    }

    /// <summary>
    /// Butterflies caught today.
    /// </summary>
    public int GetCatchedCount()
    {
        return CatchedCount;
    }

    public void Win()
    {
        ani.SetTrigger("Full");
    }

    public void GetFlowerEffect()
    {
        flowerEffect.Play();
    }

    private void Refresh()
    {
        fillImage.fillAmount = totalCount == 0 ? 0f : Mathf.Clamp01((float)CatchedCount / totalCount);
        catchedText.text = CatchedCount + "/" + totalCount;
        int stars = GetCurrentStars();
        for (int i = 0; i < starObjects.Length; i++)
        {
            starObjects[i].SetActive(i < stars);
        }
    }
}
