/*
 * Gives a singleton instance that reads and writes whether local notifications are enabled; the
 * setting lives in player prefs, defaults to enabled, and IsMuted is simply its inverse.
 */
using UnityEngine;

using UnityEngine.iOS;
using UnityEngine.SceneManagement;

public class LocalNotificationController : MonoBehaviour {

	public static LocalNotificationController instance;

	void Awake(){
		instance = this;
	}

	public bool IsMuted(){

		return !IsEnabled ();
	}

	public bool IsEnabled(){

		return CPlayerPrefs.GetBool ("localnotification_enabled", true);
	}

	public void SetEnabled(bool enabled){

		CPlayerPrefs.SetBool ("localnotification_enabled", enabled);
	}



}
