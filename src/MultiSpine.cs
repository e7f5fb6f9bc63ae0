/*
 * At start, plays the idle animation once, without looping, on track 1 of the spine graphic.
 */
using UnityEngine;
using Spine.Unity;

public class MultiSpine : MonoBehaviour
{
    public SkeletonGraphic startSpine;

    private string animationName = "idle";

    void Start()
    {
        startSpine.AnimationState.SetAnimation(1, animationName, false);
    }
}
