/*
 * Switches the TV button's effects: either the appear effect alone at once, or the normal effect
 * at once with the appear effect reactivated 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GameTV : MonoBehaviour
{
    public Animator ani;
    public GameObject NormalEffect;
    public GameObject AppearEffect;

    public void SetAppearEffect()
    {
        AppearEffect.SetActive(true);
        NormalEffect.SetActive(false);
    }

    public void SetNormalEffect()
    {
        StartCoroutine(SetNormalEffectCor());
    }

    IEnumerator SetNormalEffectCor()
    {
        NormalEffect.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        AppearEffect.SetActive(true);
    }

}
