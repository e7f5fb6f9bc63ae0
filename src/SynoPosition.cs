/*
 * For five seconds, snaps pos to targetpos's world position on every tick of a dummy tween.
 */
using UnityEngine;
using DG.Tweening;

public class SynoPosition : MonoBehaviour
{
    public Transform pos;
    public Transform targetpos;

    void Start()
    {
        int x = 0;
        DOTween.To(() => x, curTime => x = curTime, 100, 5f).OnUpdate(() =>
        {
            pos.position = targetpos.position;

        });
    }
}
