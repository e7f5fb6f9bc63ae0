/*
 * Fills a share card with the player's profile picture, name and total score, plus a rank value
 * taken from the dialog data's coin field. It then asks the resource manager for a background
 * image matching the unlocked world and sub-world, which arrives later through OnIconLoaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareRankDialog : Dialog
{
    public Text nameText;
    public Text ScoreText;
    public Text rankText;
    public RawImage imagePhoto;
    public Photo photo;

    public Image icon;
    public Sprite crossyIcon;

    void Start()
    {

        photo.url = AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl;
        photo.Load();

        nameText.text = AppFacade.Instance.GetDataManager().FireBaseData.FBUsername;
        ScoreText.text = PlayerScore.All_PlayerScore.ToString();
        // The rank shown here is whatever coin value the caller put into the dialog data when
        // opening the dialog.
        rankText.text = dialogData.coin.ToString();

        LoadBackGround();


        icon.overrideSprite = crossyIcon;
    }

    void LoadBackGround()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder( "http://cdn.assets.example/word/puzzlebg/");
        // World and sub-world indices are zero-based and the file name is one-based, so world 0
        // with sub-world 2 gives s_1_3.png.
        stringBuilder.AppendFormat("sharebg/s_{0}_{1}.png", AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld + 1, AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld + 1);
        AppFacade.Instance.GetResourceManager().LoadTexture(stringBuilder.ToString(), OnIconLoaded, 480, 252, true);
    }

    void OnIconLoaded(string url, Texture2D texture)
    {
        // The callback may arrive after the dialog is gone, and Unity's destroyed objects compare
        // equal to null, so the texture is dropped then.
        if (imagePhoto == null)
        {
            return;

        }

        imagePhoto.texture = texture;

    }


}
