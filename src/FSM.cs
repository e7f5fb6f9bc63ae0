using UnityEngine;

/// <summary>
/// 状态机
/// <para>Holds one state at a time. behaviour runs the states' coroutines; parentObj is the
/// object that owns the machine.</para>
/// </summary>
public class FSM
{
    public MonoBehaviour behaviour;
    public object parentObj;

    private FSMState currentState;

    /// <summary>
    /// Leaves the current state, then enters a new state of type T.
    /// </summary>
    public void ChangeState<T>() where T : FSMState, new()
    {
        if (currentState != null)
        {
            currentState.DoBeforeExit();
        }
        currentState = new T();
        currentState.fsm = this;
        currentState.DoBeforeEnter();
    }
}
