/*
 * Shows praise banners and flying combo-score popups. Show rotates a pool of complimentPack
 * objects: the current pack is reset and appended, and the head of the list becomes current.
 * showComboNum counts a popup and, after 0.8 s, spawns a sprite chosen by the combo size. The
 * sprite rises, fades and flies into the score flower, where it adds the combo score. When the
 * last pending popup lands, ComboScoreAdded is raised.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PlayLogic
{
    public class Compliment : MonoBehaviour {
        public List<complimentPack> complimentPackList;
        public complimentPack currentPack;
        public AddScoreSprite addScoreSprite;
        public Sprite[] comboNumSpritesList; //切图管理
        public ScorePack scorePack;
        public Transform addScoreParentTrans;
        public Transform scoreFlowerTrans;
        private int addScoreCount;

        /// <summary>
        /// Example with packs A, B, C: the first call shows A and leaves [B, C]. The second call
        /// resets A, appends it to get [B, C, A], then shows B and leaves [C, A]. With an empty
        /// list nothing changes.
        /// </summary>
        public void Show(int correctTimes)
        {
            if (complimentPackList.Count > 0)
            {
                if (currentPack != null)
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
            // Counted only when the combo number is shown, since only its animation decrements
            // the count.
            if (AppFacade.Instance.GetDataManager().LevelData.IsLastLevel()
                || AppFacade.Instance.GetDataManager().LevelData.gameMode == LevelData.GameMode.Daily)
            {
                addScoreCount++;
                StartCoroutine(ShowComboNum(correctTimes));
            }
        }

        private IEnumerator ShowComboNum(int correctTimes)
        {
            yield return new WaitForSeconds(0.8f);

            // The score is capped at 6 and picks sprite score - 1. For example, correctTimes 2
            // gives score 1 and sprite 0, and correctTimes 9 gives score 6 and sprite 5.
            int score = correctTimes - 1;
            if (score > 6)
            {
                score = 6;
            }
            Sound.instance.Play(Sound.Others.AddScore, 1);
            AddScoreSprite go = Instantiate(addScoreSprite, addScoreParentTrans);
            Image sr = go.GetImage();
            Transform tf = go.transform;
            tf.localPosition = Vector3.zero;
            sr.sprite = comboNumSpritesList[score - 1];
                
            // Timeline: 0.3 s rising 64 and fading in, 0.3 s rising 12.8, 0.3 s rising 51.2 and
            // fading out, then 0.5 s shrinking while flying to scoreFlowerTrans. Each stage reads
            // localPosition when it starts.
            tf.DOScale(1f, 0.3f);
            tf.DOLocalMoveY(tf.localPosition.y + 64f, 0.3f).SetEase(Ease.Linear);
            sr.DOFade(1, 0.3f).OnComplete(() =>
            {
                tf.DOScale(1.1f, 0.3f);
                tf.DOLocalMoveY(tf.localPosition.y + 12.8f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    tf.DOLocalMoveY(tf.localPosition.y + 51.2f, 0.3f).SetEase(Ease.Linear);
                    sr.DOFade(0, 0.3f).OnComplete(() =>
                    {
                        tf.DOScale(0.4f, 0.5f);
                        tf.DOMove(scoreFlowerTrans.position, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            scorePack.PackScale();
                            PlayerScore.comboword(score);
                            // The count tracks popups still in flight, so the event fires only
                            // after all of them have landed.
                            addScoreCount--;
                            if (addScoreCount <= 0)
                            {
                                EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.ComboScoreAdded);
                            }
                            StartCoroutine(go.DestroySelf());
                            Sound.instance.Play(Sound.Others.ScoreGet,1);

                        });
                    });
                });
            });
        }
    }
}
