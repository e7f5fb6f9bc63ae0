/*
 * UI butterfly driven by its Animator and DOTween. It can be sized to a parent rect on the second
 * base canvas, and once caught it flies to the daily progress bar's centre point and removes
 * itself.
 */
using UnityEngine;
using DG.Tweening;
using EventUtil;

public class Butterfly : MonoBehaviour {

	public RectTransform recttransform;

    public Animator Animatorself;

    void Start () {
		
	}

    public void SetparentTrans(Transform parenTransform){
      this.transform.SetParent(parenTransform,false);
    }

    /// <summary>
    /// Centres the anchors and copies only the parent's size, then reparents to baseCanvas[1]
    /// keeping local values.
    /// </summary>
    public void setRect(RectTransform parenTransform){

		recttransform.anchorMax = Vector2.one * 0.5f;
        recttransform.anchorMin = Vector2.one * 0.5f;

        recttransform.sizeDelta = parenTransform.sizeDelta;
        this.transform.SetParent(MyCanvasController.instance.baseCanvas[1].transform,false);
    }

    public void AnimatorFly(string name)
    {
		Animatorself.SetTrigger(name);
    }

	public void AnimBol(string name)
	{
		Animatorself.SetBool(name,true);
	}
    
    public void MoveBeCatched()
    {
		// After a 0.4 s delay the move bool is set and the flight takes 1 s. The flower effect
		// then plays, and the butterfly shrinks for 1 s before its object is destroyed.
		transform.DOMove(DailyProgressBar.instance.DailyGameObject.transform.Find("CenterPoint").transform.position, 1f,false).OnComplete(()=> {
			DailyProgressBar.instance.GetFlowerEffect();
			transform.DOScale(Vector3.zero, 1f).OnComplete(()=> {
				Destroy(gameObject);
			});
		}).SetDelay(0.4f).OnStart(()=> {
			AnimBol("move");
		});
    }
}
