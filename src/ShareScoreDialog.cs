/*
 * Shows the current absolute unlocked level and total score on a share card and loads the same
 * world-based background as the rank share, but requested at 480x360 instead of 480x252. A help
 * button stacks the how-to-play dialog on top.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareScoreDialog : Dialog
{
    public Text LevelText;
    public Text ScoreText;
    public RawImage imagePhoto;
    public Image icon;
    public Sprite crossyIcon;
    void Start()
    {
        LevelText.text = "LV " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        ScoreText.text = PlayerScore.All_PlayerScore.ToString();

        LoadBackGround();

        icon.overrideSprite = crossyIcon;
    }

    void LoadBackGround()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("http://cdn.assets.example/word/puzzlebg/");
        stringBuilder.AppendFormat("sharebg/s_{0}_{1}.png", AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld + 1, AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld + 1);
        AppFacade.Instance.GetResourceManager().LoadTexture(stringBuilder.ToString(), OnIconLoaded, 480, 360, true);
    }

    void OnIconLoaded(string url, Texture2D texture)
    {
        // A null texture is also ignored here, so a failed load leaves whatever texture the image
        // already had.
        if (imagePhoto == null || texture==null)
        {
            return;

        }

        imagePhoto.texture = texture;

    }

    public void HelpClick()
    {
        // STACK keeps this dialog underneath, and imageIndex 3 is handed to the how-to-play dialog
        // as an extra.
        DialogController.instance.ShowDialog(DialogType.HowToPlayGoodScoreDialog, DialogShow.STACK, new DialogParams().putExtraInt("imageIndex", 3) as DialogParams);

    }

}
