/*
 * Shows the player's total score on start and each time the score-changed event fires. It also
 * uploads the score when the user is logged in to Facebook and has a stored user ID longer than
 * two characters.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class Score : MonoBehaviour
{
    private Text txt;

    void Start()
    {
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.PlayerScoreChanged, OnValueChanged);

        txt = GetComponent<Text>();
        // Without a Text component the display update is skipped, but uploads in OnValueChanged
        // still run.
        if (txt)
        {
            txt.text = PlayerScore.All_PlayerScore.ToString();
        }
    }

    void OnValueChanged()
    {
        if (txt)
        {
            txt.text = PlayerScore.All_PlayerScore.ToString();
        }
        if (FB.IsLoggedIn && AppFacade.Instance.GetDataManager().FireBaseData.FBUserID.Length > 2)
        {
            AppFacade.Instance.GetFireBaseManager().UploadScore(PlayerScore.All_PlayerScore.ToString());
        }
    }

    protected virtual void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.PlayerScoreChanged, OnValueChanged);
    }

}
