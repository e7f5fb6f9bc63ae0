/*
 * Dialog that only runs the base Start; OnContinue does nothing.
 */
using UnityEngine;

public class ChalengeWinDialog : Dialog
{
    protected override void Start()
    {
        base.Start();
    }
    public void OnContinue() 
    {
    }
}
