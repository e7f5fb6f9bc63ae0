/*
 * A static flag makes only the first instance persist across scene loads.
 */
using UnityEngine;

public class GameManagers : MonoBehaviour {
	private static bool BeExist = false;
	// Use this for initialization
	void Awake () {
		if (!BeExist) {
			BeExist = true;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
