/*
 * Shows the player's score and animates it on each PlayerScoreChanged event, counting OldScore to
 * the new value over half a second. Start subscribes and shows the current score at once;
 * OnDestroy unsubscribes and kills the tween.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class ScoreComp : MonoBehaviour {

	public Text scoreText;
	int OldScore;
	Tweener scoreTween;

    void Start () {
		EventUtil.EventDispatcher.AddEventListener (GlobalEvents.PlayerScoreChanged, PlayerScoreChanged);
		GetOldScore ();
	}

	void OnDestroy(){
		EventUtil.EventDispatcher.RemoveEventListener (GlobalEvents.PlayerScoreChanged, PlayerScoreChanged);
		scoreTween.Kill ();
	}

	void PlayerScoreChanged(){
        if (scoreText != null)
        {
            // In story mode a zero score shows blank text unless this is the last level.
            if (PlayerScore.Playerscore == 0 && !AppFacade.Instance.GetDataManager().LevelData.IsLastLevel() && (GameMode)(AppFacade.Instance.GetDataManager().LevelData.gameMode) == GameMode.Story)
            {
                scoreText.text = string.Empty;
            }
            else
            {
                // The tween writes into OldScore itself, so the next change stops it and starts
                // counting from where it stopped.
                scoreTween.Kill();
                // The digits start at size 43 and grow to size 50 in the highlight colour while
                // counting, then revert to plain text when done.
                scoreTween = DOTween.To(() => OldScore, x => OldScore = x, PlayerScore.Playerscore, 0.5f).OnUpdate(() => {
                    scoreText.text = "<size=50><color=#fbdb30>" + OldScore + "</color></size>";
                } ).OnComplete(() => {
                    scoreText.text = String.Format("{0}", OldScore);
                } ).OnStart(() => {
                    scoreText.text = "<size=43><color=#fbdb30>" + OldScore + "</color></size>";
                } );

            }
        }
	}

    void GetOldScore (){
        OldScore = PlayerScore.Playerscore;
        scoreText.text = OldScore.ToString();
    }

	public void GetOneWord(){
		PlayerScore.GetOneWord();
	}
}
