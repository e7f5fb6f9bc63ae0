/*
 * At Start, fires onActionReached if at least dayInterval days have passed since it last fired
 * under the same actionName, and stores today's day number in player prefs; the check runs only
 * once per object.
 */
using UnityEngine;
using UnityEngine.Events;

public class DayAction : MonoBehaviour {

	public UnityEvent onActionReached;

	public int dayInterval = 1;
	public string actionName = string.Empty;

	void Start () {

		int cur = (int)CUtils.GetCurrentTimeInDays();
		int last = CPlayerPrefs.GetInt ("day_action_" + actionName, -1);

		if ((cur - last) >= dayInterval) {
			CPlayerPrefs.SetInt("day_action_" + actionName, cur);
			if(onActionReached != null){
				onActionReached.Invoke();
			}
		}
	}


}
