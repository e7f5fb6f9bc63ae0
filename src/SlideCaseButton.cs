using UnityEngine;

/// <summary>
/// A button of the older bottom bar (ButtonListController); toggle is on while its panel is open.
/// </summary>
public class SlideCaseButton : MonoBehaviour
{
    public bool toggle;
    public GameObject selected;

    public void ChangeButtonStatus()
    {
        toggle = !toggle;
        selected.SetActive(toggle);
    }
}
