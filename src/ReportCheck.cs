/*
 * A state-machine state that adds nothing to the FSMState base.
 */
using UnityEngine;

public class ReportCheck : FSMState {
}
