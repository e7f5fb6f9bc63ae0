/*
 * A blocking wait dialog: StartWait stacks it with optional text, and Close does nothing until
 * EndWait has set the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitDialog : Dialog
{
    public Text LoadText;
    bool endWait = false;

    public override void Close()
    {
        if (endWait)
        {
            if (IsShowing())
            {
                base.Close();
            }
            else
            {
                // If the dialog never got shown, it closes directly and still notifies
                // onDialogClosed listeners.
                DoClose();
                if (onDialogClosed != null)
                    onDialogClosed(this);
            }
        }
    }

    public void StartWait(string text = null)
    {
        // Text shows only when both the label and the text exist; otherwise the label's current
        // state stays.
        if (LoadText != null && text != null)
        {
            LoadText.text = text;
            LoadText.gameObject.SetActive(true);
        }

        endWait = false;
        DialogController.instance.ShowDialog(this, DialogShow.STACK);
    }

    public void EndWait()
    {
        endWait = true;
        Close();
    }
}
