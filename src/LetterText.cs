/*
 * When the level-passed shake event fires, the letter disables its animator and plays a 3-second,
 * 15-degree punch rotation. The listener is removed again on destroy.
 */
using UnityEngine;
using DG.Tweening;

public class LetterText : MonoBehaviour
{
    public Animator ani;
    void Start()
    {
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.PassLevelItemShake, PassLevelShake);
    }

    void PassLevelShake()
    {
        ani.enabled = false;
        transform.DOPunchRotation(new Vector3(0, 0, 15), 3f, 10, 1f).SetEase(Ease.InOutQuad);
    }

    private void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.PassLevelItemShake, PassLevelShake);
    }
}
