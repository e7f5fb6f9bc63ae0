using UnityEngine;

/// <summary>
/// Adds nothing beyond the base dialog; its texts are localized in the base Start.
/// </summary>
public class KeyShopDialog : Dialog
{
    // Use this for initialization
    protected override void Start () {
        base.Start ();
    }

}
