using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 弹窗管理
/// <para>Opens dialogs from their prefabs (baseDialogs, indexed by DialogType) and keeps the open
/// ones on a stack: the top one is current. How a new dialog meets the current one is the
/// DialogShow option: not shown, replacing it, stacked on it (it hides and comes back when the new
/// one closes), or shown over it.</para>
/// </summary>
public class DialogController : MonoBehaviour
{
    public static DialogController instance;

    public Dialog[] baseDialogs;

    [System.NonSerialized]
    public Dialog current;

    private Stack<Dialog> dialogs = new Stack<Dialog>();
    private bool replacing;

    void Awake()
    {
        instance = this;
    }

    public void ShowDialog(DialogType type, DialogShow option = DialogShow.REPLACE_CURRENT)
    {
        ShowDialog(type, option, null, null);
    }

    public void ShowDialog(DialogType type, DialogParams param)
    {
        ShowDialog(type, DialogShow.REPLACE_CURRENT, null, param);
    }

    public void ShowDialog(DialogType type, DialogShow option, DialogParams param)
    {
        ShowDialog(type, option, null, param);
    }

    /// <summary>
    /// Data and params are handed to the dialog and it refreshes from them before it shows; a
    /// dialog opened without params gets empty ones, so its getters answer their defaults.
    /// </summary>
    public void ShowDialog(DialogType type, DialogShow option, DialogData data, DialogParams param = null)
    {
        if (option == DialogShow.DONT_SHOW_IF_OTHERS_SHOWING && IsDialogShowing())
        {
            return;
        }
        Dialog dialog = GetDialog(type);
        if (data != null)
        {
            dialog.SetData(data);
        }
        dialog.SetParam(param ?? new DialogParams());
        dialog.RefreshData();
        ShowDialog(dialog, option);
    }

    public void ShowDialog(Dialog dialog, DialogShow option = DialogShow.REPLACE_CURRENT)
    {
        if (current != null)
        {
            if (option == DialogShow.DONT_SHOW_IF_OTHERS_SHOWING)
            {
                Destroy(dialog.gameObject);
                return;
            }
            else if (option == DialogShow.REPLACE_CURRENT)
            {
                replacing = true;
                current.Close();
                replacing = false;
            }
            else if (option == DialogShow.STACK)
            {
                current.Hide();
            }
        }

        // SHOW_PREVIOUS shows the dialog over the current one without taking it into the stack.
        current = dialog;
        current.onDialogClosed -= OnOneDialogClosed;
        current.onDialogClosed += OnOneDialogClosed;
        if (option != DialogShow.SHOW_PREVIOUS && !dialogs.Contains(dialog))
        {
            dialogs.Push(current);
        }
        current.Show();
    }

    /// <summary>
    /// A new instance of the type's prefab, not shown yet, named after the type.
    /// </summary>
    public Dialog GetDialog(DialogType type)
    {
        Dialog dialog = Instantiate(baseDialogs[(int)type]);
        dialog.name = type.ToString();
        dialog.dialogType = type;
        return dialog;
    }

    public bool IsDialogShowing()
    {
        return current != null;
    }

    public void CloseCurrentDialog()
    {
        if (current != null)
        {
            current.Close();
        }
    }

    /// <summary>
    /// The old game's video button: the reward of the placement's next video is a coin gift.
    /// waitSeconds is the placement's cooldown.
    /// </summary>
    public void BindRewardVideoListener(string placement, int waitSeconds)
    {
        IronSourceRewardVideoCallback.StartListening(placement, (eventName) =>
        {
            ShowDialog(DialogType.Gift, DialogShow.REPLACE_CURRENT, new DialogData(25));
        }, waitSeconds);
    }

    /// <summary>
    /// A closed dialog leaves the stack. When it was current, the top of the stack (skipping
    /// dialogs a scene load destroyed) becomes current and shows again if it was hidden, unless a
    /// replacing dialog is on its way.
    /// </summary>
    private void OnOneDialogClosed(Dialog dialog)
    {
        dialog.onDialogClosed -= OnOneDialogClosed;
        List<Dialog> rest = new List<Dialog>(dialogs);
        rest.Remove(dialog);
        rest.RemoveAll(d => d == null);
        rest.Reverse();
        dialogs = new Stack<Dialog>(rest);
        if (current != dialog)
        {
            return;
        }
        current = null;
        if (dialogs.Count > 0)
        {
            current = dialogs.Peek();
            if (!replacing && !current.IsShowing())
            {
                current.Show();
            }
        }
    }
}
