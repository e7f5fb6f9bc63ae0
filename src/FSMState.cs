/// <summary>
/// 状态机状态
/// </summary>
public class FSMState
{
    public FSM fsm;

    /// <summary>
    /// 进入这个状态前
    /// </summary>
    public virtual void DoBeforeEnter()
    {
    }

    /// <summary>
    /// 离开这个状态前
    /// </summary>
    public virtual void DoBeforeExit()
    {
    }
}
