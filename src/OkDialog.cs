/*
 * OK dialog: a click plays the button sound, runs the optional onOkClick callback, then closes.
 */
using UnityEngine;

public class OkDialog : Dialog {
    public System.Action onOkClick;
    public virtual void OnOkClick () {
        Sound.instance.PlayButton (Sound.Button.Default);
        if (onOkClick != null) {
            onOkClick ();
        }
        Close ();
    }
}
