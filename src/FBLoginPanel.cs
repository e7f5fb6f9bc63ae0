using UnityEngine;

/// <summary>
/// The panel the older bottom bar (ButtonListController) opens instead of a friends panel while the
/// player is not logged in to Facebook; SetFrom tells it which bar button asked.
/// </summary>
public class FBLoginPanel : MonoBehaviour
{
    public GameObject[] tips;

    public void SetFrom(int from)
    {
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i].SetActive(i == from);
        }
    }
}
