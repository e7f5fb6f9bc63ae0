using UnityEngine;

/// <summary>
/// Base of the older version's screens that MyCanvasController switches (one canvas each).
/// <para>ReActive runs when the screen's canvas is shown again, CloseNeedDo when it is hidden; both
/// do nothing unless the screen overrides them.</para>
/// </summary>
public abstract class BaseController : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// The screen's canvas was just shown: reload what it shows.
    /// </summary>
    public virtual void ReActive()
    {
    }

    /// <summary>
    /// The screen's canvas is being hidden: stop and reset what it runs.
    /// </summary>
    public virtual void CloseNeedDo()
    {
    }
}
