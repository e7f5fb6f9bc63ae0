/*
 * When CUtils.IsIphoneX is true, shifts the setting button, the map button list and the daily
 * button down by 50 units each, once at Start.
 */
using UnityEngine;

public class MapSceneAdapt : MonoBehaviour {
    public Transform settingTransform;
    public Transform MapButtonList;
    public Transform DailyButtonTransform;
    int YDirectionDistance = -50;

	void Start () {
        if (CUtils.IsIphoneX()) {
            settingTransform.localPosition += new Vector3(0, YDirectionDistance, 0);
            MapButtonList.localPosition += new Vector3(0, YDirectionDistance, 0);
            DailyButtonTransform.localPosition += new Vector3(0, YDirectionDistance, 0);

        }
	}
}
