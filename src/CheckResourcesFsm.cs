/*
 * Last startup state: marks the parent Main object's configuration as ready, initializes the stat
 * UI, then asks the word bank manager to check whether the word bank needs updating.
 */
using UnityEngine;
/// <summary>
/// 检查加载的资源
/// </summary>
public class CheckResourcesFsm : FSMState {

    public override void DoBeforeEnter()
    {
        base.DoBeforeEnter();
        ((Main)fsm.parentObj).SetConfigOK();
        MonoSingleton<StaticUI>.Instance.InitStatUI();
        UpdateWordBankManager.instance.CheckWordBankNeedUpdate();
    }

    /// <summary>
    /// 离开这个状态前
    /// </summary>
    public override void DoBeforeExit()
    {
        base.DoBeforeExit();
    }
}
