/*
 * A dialog with no behavior of its own; Start is overridden as empty, so the base Start does not
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinShareDialog : Dialog
{
    public WinShareDialog()
    {
       
    }


    protected override void Start()
    {
    }
}
