/*
 * Shrinks to 0.4 scale while fading out over half a second, then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class flyFlower : MonoBehaviour
{
    public void SelfDestroy()
    {
        transform.DOScale(0.4f,0.5f);
        transform.GetComponent<SpriteRenderer>().DOFade(0,0.5f).OnComplete(()=>{
            Destroy(this.gameObject);
        });
    }
}
