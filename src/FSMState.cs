/// <summary>
/// 状态机状态
/// <para>Base of the empty states of the older start's state machine, which nothing creates.</para>
/// </summary>
public class FSMState
{
}
