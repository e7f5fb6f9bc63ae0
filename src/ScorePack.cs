/*
 * Plays the level-win sequence around the score pack. TriggerWinAni pulses the pack, then a
 * coroutine starts the flower animation, fires the item-shake event with sounds, flies a flower
 * along an editor path and spawns the win particles. It finally sends five small flowers to the
 * story or daily target and zeroes the score. ResetPack returns the pack to scale 1 and stops the
 * flower animation. Flying flowers come from FlyFlowerPool and are destroyed when their tweens
 * finish.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using EventUtil;
using UnityEngine;
using UnityEngine.UI;

public class ScorePack : MonoBehaviour {

    public Animator flowerAni;
	private Vector3 originPos;
	public Transform flower;
	public Transform flyFlowerTarget;
	public Transform flowerTarget;
    public Transform dailyFlowerTarget;
    public DOTweenPath path;
	List<Vector3> flyFlowerList;
	public FlyFlowerPool _flyFlowerPool;
	public GameObject WinParticle;
	public AnimationCurve flyCurve;

	void Start(){
		originPos = flower.localPosition;
	}

	public void PackScale(){
		transform.DOScale (1.2f,0.2f).OnComplete (() => {
			transform.DOScale (1f, 0.3f);
		});
	}

	public void TriggerWinAni(){
		transform.DOScale (1.2f,0.2f).OnComplete (() => {
			transform.DOScale (1f, 0.3f).OnComplete (()=>{
				StartCoroutine(TotalAniCor());
			});
		});
	}

	public void ResetPack(){
        transform.localScale = Vector3.one;
        SetFlowerAni(false);
	}

	/// <summary>
	/// Timing: the flower shows at 0, the shake and flight start at 0.3s and the particles at 0.5s.
	/// The score flowers start at 3.8s, as the flown flower's 0.5s fade ends. The score is zeroed
	/// as soon as AddScore starts, not after its flowers land.
	/// </summary>
	IEnumerator TotalAniCor(){
		SetFlowerAni (true);
		yield return new WaitForSeconds (0.3f);
		ItemsShake ();
		FlowerFly ();
		yield return new WaitForSeconds (0.2f);
		ParticleStart ();
		yield return new WaitForSeconds (3.3f);
		StartCoroutine (AddScore ());
        PlayerScore.Playerscore = 0;
	}


    public void SetFlowerAni(bool show)
    {
        if(flowerAni == null)
        {
            return;
        }

        if (show)
        {
            // The opposite trigger is reset first, so a pending, unconsumed one cannot fire after
            // the new state.
            flowerAni.ResetTrigger("Stop");
            flowerAni.SetTrigger("Show");
            
        }
        else
        {
            flowerAni.ResetTrigger("Show");
            flowerAni.SetTrigger("Stop");
        }
    }


	void FlowerFly(){
		GameObject _flyFlower = _flyFlowerPool.GetFlyFlower ();
		_flyFlower.transform.position = flower.transform.position;
		// Only the inner waypoints come from the editor path; ToArray copies them, and the first
		// and last are replaced with the live flower and target positions. Over the 3 seconds the
		// flower also spins 160 degrees and shrinks to 0.7, then fades and shrinks for 0.5s before
		// being destroyed.
		flyFlowerList = path.wps;
		Vector3[] pathPoints = flyFlowerList.ToArray ();
		pathPoints [0] = flower.position;
		pathPoints [pathPoints.Length - 1] = flyFlowerTarget.position;
		_flyFlower.GetComponent<SpriteRenderer> ().DOFade (1, 0.2f);
		_flyFlower.transform.DOPath (pathPoints, 3, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(flyCurve).OnComplete (() => {
			_flyFlower.transform.DOScale (0.4f, 0.5f);
			_flyFlower.GetComponent<SpriteRenderer>().DOFade(0,0.5f).OnComplete(()=>{
				Destroy (_flyFlower);
			});

            Sound.instance.Play(Sound.Others.WinScoreFlowerSound,1);
		});
		_flyFlower.transform.DORotate (new Vector3 (0, 0, 160), 3,RotateMode.FastBeyond360);
		_flyFlower.transform.DOScale (0.7f, 3).OnComplete(()=>{

		});
	}

	IEnumerator AddScore(){
        Transform tempTrans;
        if ((GameMode)AppFacade.Instance.GetDataManager().LevelData.gameMode == GameMode.Story)
        {
            tempTrans = flowerTarget;
        }
        else
        {
            tempTrans = dailyFlowerTarget;
        }

        // The three-point path bends through a midpoint between the pack and the target, with
        // offset -0.4. Five flowers launch 0.15s apart, at 0, 0.15, 0.3, 0.45 and 0.6s, each
        // flying 0.5s, so the last lands about 1.1s in.
        Vector3 middlePoint = XUtils.GetMiddlePoint(transform.position, tempTrans.position, -0.4f);
        Vector3[] waypoints= new Vector3[3] {flower.transform.position, middlePoint, tempTrans.position};
		for (int i = 0; i < 5; i++) {
			GameObject _flyFlower = _flyFlowerPool.GetFlyFlower ();
			_flyFlower.transform.localScale = Vector3.one * 0.5f;
			_flyFlower.GetComponent<SpriteRenderer> ().DOFade (1, 0);
			_flyFlower.transform.position = waypoints [0];
			Sound.instance.Play(Sound.Others.GetCoin,1);
			_flyFlower.transform.DOPath (waypoints, 0.5f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete (() => {
				Destroy (_flyFlower);
			});
			_flyFlower.transform.DOScale(0.6f, 0.5f);

			_flyFlower.transform.DORotate (new Vector3 (0, 0, 360), 0.5f);
			yield return new WaitForSeconds (0.15f);
		}
	}

	void ParticleStart(){
		Instantiate (WinParticle);
	}
    
	void ItemsShake(){
		// PanLetter tiles listen for this event and shake.
		EventDispatcher.TriggerEvent (GlobalEvents.PassLevelItemShake);
        Sound.instance.Play(Sound.Others.WinShakeScreen,1);
        Sound.instance.Play(Sound.Others.LevelWin, 1);
    }
}
