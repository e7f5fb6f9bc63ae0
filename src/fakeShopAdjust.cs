/*
 * Keeps fakeShop on the shop's position for the 1.5 seconds of a score tween; with disable set,
 * the real shop stays transparent until this component is disabled.
 */
using UnityEngine;
using DG.Tweening;
public class fakeShopAdjust : MonoBehaviour {

    public Transform shop, fakeShop;
    public bool disable;
    void Start () {
		if (disable)
		{
            shop.GetComponent<CanvasGroup>().alpha = 0;
		}
         int OldScore = 0;
         DOTween.To(()=> OldScore, x=> OldScore = x, PlayerScore.Playerscore, 1.5f).OnUpdate(()=>{
         fakeShop.position = shop.position;
         });
     }

    private void OnDisable()
    {
		if (disable)
		{
            shop.GetComponent<CanvasGroup>().alpha = 1;
		}
    }
}
