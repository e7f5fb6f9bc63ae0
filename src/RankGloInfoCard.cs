using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player card of the weekly ranking: place, name (the Facebook name, else the temporary
/// name), score and picture. selfCard is the panel's own card; the player's row in the list is
/// marked by selfMark.
/// </summary>
public class RankGloInfoCard : MonoBehaviour
{
    public Text rankText;
    public Text nameText;
    public Text scoreText;
    public Photo photo;
    public GameObject selfMark;

    private GloInfoCardModel info;
    private RankGloInfoCard selfCard;
    private int rank;

    /// <summary>
    /// info is null for a player not ranked this week: the card is left as it is.
    /// </summary>
    public void Init(GloInfoCardModel info, RankGloInfoCard selfCard, int rank)
    {
        this.info = info;
        this.selfCard = selfCard;
        this.rank = rank;
        if (info == null)
        {
            return;
        }
        rankText.text = rank.ToString();
        nameText.text = string.IsNullOrEmpty(info.fbName) ? info.tempName : info.fbName;
        scoreText.text = info.score;
        selfMark.SetActive(this != selfCard && info.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
        photo.url = info.headUrl;
        photo.Load();
    }

    /// <summary>
    /// Shows the card's player again, as when the list reuses the card.
    /// </summary>
    public void ReInit()
    {
        Init(info, selfCard, rank);
    }
}
