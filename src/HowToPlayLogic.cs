/*
 * Opens the good-score how-to-play dialog on image index 3, using the SHOW_PREVIOUS option.
 */
using UnityEngine;

public class HowToPlayLogic : MonoBehaviour
{
    public void ScoreClick()
    {
        DialogController.instance.ShowDialog(DialogType.HowToPlayGoodScoreDialog, DialogShow.SHOW_PREVIOUS, new DialogParams().putExtraInt("imageIndex", 3));
    }
}
