/*
 * Builds the letter wheel for one word. Load first returns every previous letter to the pool. It
 * then takes one pooled letter per character and places it on a circle of radius units around this
 * transform. letters and fakeImageList are filled in step, so index i in each refers to the same
 * letter. PanLineDrawer stores these indexes in its selections.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 字母转盘：把关卡的字母摆成一圈，lineDrawer 负责选字母和提交单词
/// <para>fakeImageList holds each letter's highlight, in letter order.</para>
/// </summary>
public class Pan : MonoBehaviour
{
    public static Pan instance;

    public PanLetterPool panLetterPool;
    public PanLineDrawer lineDrawer;
    public float radius = 150f;

    public List<PanLetter> letters = new List<PanLetter>();
    public List<Image> fakeImageList = new List<Image>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Lays the letters round the circle, the first at the top, going clockwise.
    /// </summary>
    public void Load(string word)
    {
        foreach (PanLetter old in letters)
        {
            old.gameObject.SetActive(false);
            // Deactivated letters go back to the pool's unused list so GetPanLetter can hand them
            // out again.
            panLetterPool.unUsedPanLetterList.Add(old);
        }
        letters.Clear();
        fakeImageList.Clear();

        for (int i = 0; i < word.Length; i++)
        {
            PanLetter panLetter = panLetterPool.GetPanLetter();
            panLetter.transform.SetParent(transform, false);
            panLetter.gameObject.SetActive(true);
            panLetter.name = "Letter_" + i;
            panLetter.letter = word[i].ToString();
            panLetter.letterText.text = panLetter.letter;
            // Start at the top and step clockwise. With four letters, i=0 gives π/2 (top), i=1
            // gives 0 (right), i=2 gives −π/2 (bottom), and i=3 gives −π (left).
            float angle = Mathf.PI * 0.5f - 2f * Mathf.PI * i / word.Length;
            panLetter.transform.localPosition = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), 0);
            // Highlights start hidden; HideFakeImage hides them all again after a selection
            // clears.
            panLetter.backImage.enabled = false;
            letters.Add(panLetter);
            fakeImageList.Add(panLetter.backImage);
        }
    }

    public void HideFakeImage()
    {
        foreach (Image image in fakeImageList)
        {
            image.enabled = false;
        }
    }
}
