using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时执行
/// <para>The delay runs as a coroutine of its owner, so it is dropped when the owner is destroyed
/// or deactivated.</para>
/// </summary>
public class Timer
{
    public static void Schedule(MonoBehaviour owner, float delay, Action task)
    {
        owner.StartCoroutine(DoTask(delay, task));
    }

    private static IEnumerator DoTask(float delay, Action task)
    {
        yield return new WaitForSeconds(delay);
        task();
    }
}
