using UnityEngine;

/// <summary>
/// The page view of the how-to-play dialog's scroll view.
/// </summary>
public class PageView : MonoBehaviour
{
}
