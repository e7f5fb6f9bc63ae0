/*
 * When CUtils.IsIphoneX is true, moves the setting button down 50 units once at Start.
 */
using UnityEngine;

public class LoginSceneAdapt : MonoBehaviour {

    public Transform settingButtonTransform;
    int YDirectionDistance = -50;
	void Start () {
        if (CUtils.IsIphoneX())
        {
            settingButtonTransform.localPosition += new Vector3(0, YDirectionDistance, 0);
        }
	}	
}
