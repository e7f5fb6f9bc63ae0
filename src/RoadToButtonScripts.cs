/*
 * Alternates two buttons without end. After waitTime the first shrinks horizontally to zero over
 * durationTime, then the second grows back to full width. After another wait, the roles swap. Two
 * coroutines restart each other from tween completion callbacks, so the cycle never stops by
 * itself. With the defaults, each half takes 0.5 + 0.3 + 0.3 = 1.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RoadToButtonScripts : MonoBehaviour
{
    public Transform RoadToXButton1;
    public Transform RoadToXButton2;

    public float waitTime = 0.5f;
    public float durationTime = 0.3f;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Button1ScaleZero());
    }

    // Update is called once per frame
    void Update()
    {

    }


    IEnumerator Button1ScaleZero()
    {
        yield return new WaitForSeconds(waitTime);
        RoadToXButton1.DOScaleX(0, durationTime).OnComplete(() =>
        {
            RoadToXButton2.DOScaleX(1, durationTime).OnComplete(() =>
            {
                StartCoroutine(Button2ScaleZero());
            });
        });

    }

    IEnumerator Button2ScaleZero()
    {
        yield return new WaitForSeconds(waitTime);
        RoadToXButton2.DOScaleX(0, durationTime).OnComplete(() =>
        {
            RoadToXButton1.DOScaleX(1, durationTime).OnComplete(() =>
            {
                StartCoroutine(Button1ScaleZero());
            });
        });
    }

}
