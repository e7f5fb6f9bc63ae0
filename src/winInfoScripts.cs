/*
 * One player card in the win strip. SetInfo writes score and rank, sets the photo URL and starts
 * the photo load. SetNo changes only the rank text. ScaleAni pulses the card on every second call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// key:winInfoScripts
/// function:show basic infomationn of players
/// </summary>
public class winInfoScripts : MonoBehaviour
{
    public Text _score;
    public Photo _photo;
    public Text _No;
    int num;
    public void SetInfo(string score, string url, int no)
    {
        _score.text = score;
        _photo.url = url;
        _No.text = no.ToString();
        _photo.Load();
    }

    public void SetNo(int no)
    {
        _No.text = no.ToString();
    }

    public void ScaleAni()
    {
        // num counts calls, and only odd counts pulse. The first call does nothing and the second
        // shrinks to 0.8 in 0.05 s, then returns to 1.
        if (num % 2 == 1)
        {
            transform.DOScale(0.8f, 0.05f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                transform.DOScale(1.0f, 0.05f);
            });
        }
        num++;
    }
    
}
