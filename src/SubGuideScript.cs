using UnityEngine;

/// <summary>
/// The new sub-world guide of the older map screen (MapController): a finger pointing at the first
/// level of the sub-world just unlocked.
/// </summary>
public class SubGuideScript : MonoBehaviour
{
    public Transform finger;

    private Vector3 levelPosition;

    public void SetMaplevelPosition(Vector3 worldPos)
    {
        levelPosition = worldPos;
    }

    public void StartGuide()
    {
        finger.position = levelPosition;
        gameObject.SetActive(true);
    }
}
