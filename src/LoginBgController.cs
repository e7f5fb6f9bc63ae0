/*
 * Keeps the login background alive across scene loads, showing its children only in the Login and
 * Init scenes, and plays the appear Spine animation when StartSpine is raised.
 */
using DG.Tweening;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoginBgController : MonoBehaviour {

	public SkeletonAnimation animator;
    
	void Awake () {
		// Because the object survives scene loads, the sceneLoaded handler is what hides its
		// children elsewhere.
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start () {
		EventUtil.EventDispatcher.AddEventListener(GlobalEvents.StartSpine,SpineStart);
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

    void OnDestroy()
    {
		EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.StartSpine, SpineStart);
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

	private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		SetChildActive(scene.name == "Login" || scene.name == "Init");
	}

	private void SetChildActive(bool active){
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (active);
		}
	}

	void SpineStart(){
		string animationName = "appear";
		// Track 1 with loop false, so the animation plays once.
		animator.AnimationState.SetAnimation (1, animationName, false);
	}
}
