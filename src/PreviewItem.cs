using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of last week's best players: place, name, score and picture.
/// </summary>
public class PreviewItem : MonoBehaviour
{
    public Text rankText;
    public Text nameText;
    public Text scoreText;
    public Photo photo;

    public void Init(GloInfoCardModel info, int rank)
    {
        rankText.text = rank.ToString();
        nameText.text = string.IsNullOrEmpty(info.fbName) ? info.tempName : info.fbName;
        scoreText.text = info.score;
        photo.url = info.headUrl;
        photo.Load();
    }
}
