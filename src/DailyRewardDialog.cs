/*
 * Reports the daily gift popup, then reveals two Spine objects one after the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardDialog : Dialog {

	public GameObject[] SpinesGameObjects;
	// Use this for initialization
	void Start () {
        base.Start();
		ReportDataManager.DailyGiftPopup ();
		StartCoroutine (GoOut ());
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
		}
	}
	/// <summary>
	/// Both objects start at zero scale. The first is activated at 0.3 s and set to half scale at
	/// 0.4 s, the second at 0.7 s and 0.8 s. The array needs at least two entries.
	/// </summary>
	IEnumerator GoOut(){
		
		SpinesGameObjects [0].gameObject.transform.localScale =  Vector3.zero;
		SpinesGameObjects [1].gameObject.transform.localScale =  Vector3.zero;
		yield return new WaitForSeconds(0.3f);
		SpinesGameObjects[0].gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		SpinesGameObjects [0].gameObject.transform.localScale = Vector3.one*0.5f;
		yield return new WaitForSeconds(0.3f);
		SpinesGameObjects[1].gameObject.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		SpinesGameObjects [1].gameObject.transform.localScale = Vector3.one*0.5f;
	}
}
