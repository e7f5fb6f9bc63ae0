using UnityEngine;

/// <summary>
/// Asks whether to leave the game (Escape on Login): OK quits the application; Escape or the close
/// button dismisses it.
/// </summary>
public class QuitDialog : OkDialog {
    protected override void Awake () {
        base.Awake ();
        onOkClick = Application.Quit;
    }
}
