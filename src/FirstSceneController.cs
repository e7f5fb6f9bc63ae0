using System;
using UnityEngine;

/// <summary>
/// Root of the older version's first scene. A tap outside the open bottom panel runs
/// HidePanelAction, which ButtonListController sets while a panel is open.
/// </summary>
public class FirstSceneController : MonoBehaviour
{
    public static FirstSceneController instance;

    public Action HidePanelAction;

    void Awake()
    {
        instance = this;
    }

    public void ClickOutsidePanel()
    {
        if (HidePanelAction != null)
        {
            HidePanelAction();
        }
    }
}
