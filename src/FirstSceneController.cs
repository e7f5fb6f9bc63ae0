using System;
using UnityEngine;

/// <summary>
/// Root of the older version's first scene. ButtonListController sets HidePanelAction while a
/// bottom panel is open.
/// </summary>
public class FirstSceneController : MonoBehaviour
{
    public static FirstSceneController instance;

    public Action HidePanelAction;

    void Awake()
    {
        instance = this;
    }
}
