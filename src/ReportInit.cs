using UnityEngine;

/// <summary>
/// A state-machine state that adds nothing to the FSMState base.
/// </summary>
public class ReportInit : FSMState {
}
