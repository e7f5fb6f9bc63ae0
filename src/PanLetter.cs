/*
 * A letter tile on the letter pan, animated with DOTween. Selection scales it to 1.2 and shows its
 * backdrop; a wrong pick shakes it, a right pick flashes and bounces it, and a level-pass event
 * shakes it for 3 seconds. The listener added in Start is removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using EventUtil;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanLetter : MonoBehaviour {

	public Animator ani;
	public Text letterText;
    public Image backImage;
	string m_letter;

	public string letter
	{
		get{
			return m_letter;
		}
		set{
			m_letter = value;
		}
	}

	public void IsSelected(bool isSelected){
        backImage.enabled = isSelected;
        SetLetterBig(isSelected);
	}

	void SetLetterBig(bool isBig){

        // The animator is disabled before each tween on the transform and is not re-enabled
        // anywhere here.
        ani.enabled = false;
		if (isBig) {
			transform.DOScale (1.2f, .2f);
		} else {
			transform.DOScale (1, .2f);
		}
	}

	public void WrongLettersEffect(){
		// A zero-duration rotation snaps the tile upright first, so punches do not start from a
		// tilted pose.
		transform.DORotate(new Vector3(0,0,0),0);
		transform.DOPunchRotation (new Vector3(0,0,15), 0.7f);
	}

	public void RightLettersEffect(){
		StartCoroutine (RightLetterCorEffect());
	}

	/// <summary>
	/// Flashes the letter white, then back to black after 0.1s; 0.4s later the scale settles to 1.
	/// </summary>
	IEnumerator RightLetterCorEffect(){
        letterText.DOColor(Color.white, 0.1f).SetEase(Ease.Linear);
        transform.DOScale(1, 0);
		transform.DOPunchScale (new Vector3(0.45f, 0.45f, 0.45f), 0.55f, 8, 0);
		yield return new WaitForSeconds (0.1f);
		letterText.DOColor (Color.black, 0.1f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.4f);
        transform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);
		
	}

    void Start()
    {
        EventDispatcher.AddEventListener(GlobalEvents.PassLevelItemShake, PassLevelShake);
    }

    void PassLevelShake()
    {
        ani.enabled = false;
        transform.DOPunchRotation(new Vector3(0, 0, 15), 3f).SetEase(Ease.InOutQuad);
    }

    void OnDestroy()
    {
        EventDispatcher.RemoveEventListener(GlobalEvents.PassLevelItemShake, PassLevelShake);
    }
}
