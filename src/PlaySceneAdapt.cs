/*
 * When CUtils.IsIphoneX is true, sets the top edge of adjustUI and userGuid to 44 units below
 * their top anchors, keeping the x of offsetMax; only these two transforms are changed.
 */
using UnityEngine;

public class PlaySceneAdapt : MonoBehaviour {
    public Transform settingTransform;
    public Transform levelNameTransform;
    public Transform extraWordTransform;
    public Transform scoreTransform;
    public Transform rubyBalanceTransform;
    public Transform panTransform;
    public Transform wordRegionTransform;
    public Transform textPreviewTransform;

    public RectTransform adjustUI;
    public RectTransform userGuid;

    int YDirectionDistance = -50;

	void Start () {
        if (CUtils.IsIphoneX()) {
            adjustUI.offsetMax = new Vector2(adjustUI.offsetMax.x,-44);
            userGuid.offsetMax = new Vector2(userGuid.offsetMax.x, -44);
        }
	}
}
