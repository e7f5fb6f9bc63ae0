/*
 * Dialog whose play button opens a fixed store page in the external browser.
 */
using UnityEngine;
using BetaLog;

public class AdDialog : Dialog
{
    protected override void Start()
    {
        base.Start();
    }

    public void OnClickPlay()
    {
        Log.Info("Click AdDialog");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }
}
