/// <summary>
/// Base of the dialogs that sell: the shop and the promotion dialogs. Init fills the dialog from
/// the config (and dialogData) at Start, and again each time a kept dialog is shown anew. A row
/// calls StartLoading and StopLoading around a purchase; the shop shows its loader then.
/// </summary>
public class ShopBaseDialog : Dialog
{
    private bool started;

    protected override void Start()
    {
        base.Start();
        Init();
        started = true;
    }

    public override void ReActive()
    {
        base.ReActive();
        if (started)
        {
            Init();
        }
    }

    protected virtual void Init()
    {
    }

    public virtual void StartLoading()
    {
    }

    public virtual void StopLoading()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
