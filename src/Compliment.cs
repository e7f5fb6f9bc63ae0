/*
 * Shows praise after correct answers. Show raises the combo-state event and plays the next
 * compliment pack, cycling the packs through complimentPackList like a queue. showComboNum spawns
 * a combo number sprite, animates it up and out, flies it to the score flower, then pulses the
 * score pack and credits the combo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using EventUtil;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Compliment : MonoBehaviour
{
    public List<complimentPack> complimentPackList;
    public complimentPack currentPack;
    public AddScoreSprite addScoreSprite;
    public Sprite[] comboNumSpritesList;
    public ScorePack scorePack;
    public Transform addScoreParentTrans;
    public Transform scoreFlowerTrans;
    /// <summary>
    /// The combo event is raised even when the pack list is empty; in that case no pack is shown.
    /// </summary>
    public void Show(int correctTimes)
    {
        EventDispatcher.TriggerEvent<bool,int>(GlobalEvents.ComboStateShow,true,correctTimes);
        if(complimentPackList.Count>0)
        {
			// With A showing and B, C waiting, A is reset and appended, then B is taken from the
			// front, leaving C, A waiting.
			if (currentPack!=null)
			{
				currentPack.ResetComppack();
				complimentPackList.Add(currentPack);
			}
            currentPack = complimentPackList[0];
            complimentPackList.Remove(currentPack);
            currentPack.Show(correctTimes);
        }

    }

    public void showComboNum(int correctTimes)
    {
		// Combo numbers appear only on the last level or a daily level.
		if (DataManager.Instance.LevelData.IsLastLevel() || GlobalGameValue.instance.isDailyLevel)
		{
			StartCoroutine(ShowComboNum(correctTimes));
		}
    }

    IEnumerator ShowComboNum(int correctTimes)
    {
        yield return new WaitForSeconds(0.8f);
        // Sprite index is correctTimes minus two, capped at 6, so correctTimes of 2 to 7 or more
        // picks sprites 0 to 5. A value of 1 or less gives a negative index.
        int score = correctTimes-1;
        if(score>6)
        {
            score = 6;
        }
        Sound.instance.Play(Sound.Others.AddScore);
        AddScoreSprite go = Instantiate(addScoreSprite,addScoreParentTrans);
        Image sr = go.GetImage();
        Transform tf = go.transform;
        tf.localPosition=Vector3.zero;
        sr.sprite = comboNumSpritesList[score-1];
        tf.DOScale(1f,0.3f);
        tf.DOLocalMoveY(tf.localPosition.y + 64f, 0.3f).SetEase(Ease.Linear);
		sr.DOFade(1f, 0.3f).OnComplete(()=> {
			tf.DOScale(1.1f, 0.3f);
			// Each rise target is built from localPosition.y when the stage starts. Starting from
			// 0, the first stage ends near 64, so this target is about 76.8 and the next one about
			// 128.
			tf.DOLocalMoveY(tf.localPosition.y + 12.8f, 0.3f).SetEase(Ease.Linear).OnComplete(()=> {
				tf.DOLocalMoveY(tf.localPosition.y + 51.2f, 0.3f).SetEase(Ease.Linear);
				sr.DOFade(0, 0.3f).OnComplete(()=> {
					tf.DOScale(0.4f, 0.5f);
					// The combo is credited only after the sprite lands on the score flower, using
					// the capped value 1 to 6.
					tf.DOMove(scoreFlowerTrans.position, 0.5f).SetEase(Ease.Linear).OnComplete(()=> {
						scorePack.PackScale();
						PlayerScore.comboword(score);
					});
				});
			});
		});
    }
}
