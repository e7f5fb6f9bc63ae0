using UnityEngine;

namespace PlayLogic
{
    /// <summary>
    /// 新手引导：每种引导一块面板，同一时间最多显示一块
    /// <para>Boards are indexed by GuideType (guideBoards[1] is FirstWord). A guide is shown once:
    /// its flag is saved when it shows. None closes whatever shows.</para>
    /// </summary>
    public class UserGuid : MonoBehaviour
    {
        public enum GuideType
        {
            None,
            FirstWord,
            ChallengeWord,
            DailyWord,
            DailyMore
        }

        public GameObject[] guideBoards;

        private static readonly string[] guideKeys =
        {
            string.Empty,
            "noviceguidance_firstlevel",
            "noviceguidance_challengeword",
            "noviceguidance_dailyword",
            "noviceguidance_dailymore"
        };

        public void InitUserGuide(GuideType type)
        {
            if (type == GuideType.None)
            {
                CloseGuide();
                return;
            }
            // The other callers test the flag themselves; the butterfly catch does not.
            if (type == GuideType.DailyMore && CPlayerPrefs.GetBool(guideKeys[(int)type], false))
            {
                return;
            }
            CloseGuide();
            CPlayerPrefs.SetBool(guideKeys[(int)type], true);
            gameObject.SetActive(true);
            guideBoards[(int)type].SetActive(true);
            MonoSingleton<StaticUI>.Instance.isUserGuideShowing = true;
        }

        private void CloseGuide()
        {
            for (int i = 0; i < guideBoards.Length; i++)
            {
                guideBoards[i].SetActive(false);
            }
            MonoSingleton<StaticUI>.Instance.isUserGuideShowing = false;
        }
    }
}
