/*
 * Closes through the base Dialog, then shows the shared settings button and score panel again.
 */
using UnityEngine;

public class SevenDialog : Dialog
{
    public void Close()
    {
        base.Close();
        TogetherCanvasController.instance.settingBtn.SetActive(true);
        TogetherCanvasController.instance.scorePart.SetActive(true);
    }
}
