/*
 * A row of a friend list. Build fills the name and either the level or the count text, then starts
 * loading the avatar at 120×120. CheckDisableOrShow hides or shows needDisableObjs depending on
 * whether the row's screen height lies inside the band given by SetUpDownPos. Both bounds start at
 * zero, so SetUpDownPos has to be called before the checks.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UIInteractions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZKWCryptoPlayerPrefs;

public class FriendItem : MonoBehaviour
{
    public Photo photo;
    public string id;
    public Text nameText;
    public Text currentLevelText;
    public Text numberText;
    public RectTransform rectTransform;
    public Toggle toggle;
    public Button collect;
    public Text count;
    public GameObject[] needDisableObjs;

    private float posUpY;
    private float posDownY;
    private bool isShown = true;
    public void CheckDisableOrShow()
    {
        StartCoroutine(CheckSelf());
    }

    IEnumerator CheckSelf()
    {
        // Samples the position half a second after the call. isShown keeps objects that are
        // already in the wanted state from being toggled again. With a band of 100 to 900 and the
        // row at y 950, the first check hides them and a later check at 960 does nothing.
        yield return new WaitForSeconds(0.5f);
        float posYself = Camera.main.WorldToScreenPoint(this.transform.position).y;
        if (posYself >= this.posDownY && posYself <= this.posUpY)
        {
            if (!this.isShown)
            {
                for (int i = 0; i < needDisableObjs.Length; i++)
                {
                    needDisableObjs[i].SetActive(true);
                }
                isShown = true;
            }
        }
        else if (this.isShown)
        {
            for (int i = 0; i < needDisableObjs.Length; i++)
            {
                needDisableObjs[i].SetActive(false);
            }
            isShown = false;
            
        }
    }

    public void SetUpDownPos(float uppos,float downpos)
    {
        this.posUpY = uppos;
        this.posDownY = downpos;
    }

    public void Build(string id, string name,string level, string avatarUrl,int index)
    {
        this.id = id;
        nameText.text = name;
        currentLevelText.text = level;
        photo.url = avatarUrl;
        photo.SetSize(120, 120);
        photo.Load();
        // The row number is one-based: index 0 shows 1.
        CExtension.SetText(numberText, (index + 1).ToString());
    }

    /// <summary>
    /// This overload is for rows that show a count instead of a level, and it leaves the number
    /// text unchanged.
    /// </summary>
    public void Build(string id, string name, string count, string avatarUrl)
    {
        this.id = id;
        nameText.text = name;
        this.count.text = count;
        photo.url = avatarUrl;
        photo.SetSize(120, 120);
        photo.Load();
    }
}
