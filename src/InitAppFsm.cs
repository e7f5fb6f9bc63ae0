/*
 * First startup state: initializes the AppsFlyer and channel ads managers, then switches the state
 * machine to DownLoadConfigFsm at once.
 */
using UnityEngine;
/// <summary>
/// 初始化APP
/// </summary>
public class InitAppFsm : FSMState {

    public override void DoBeforeEnter()
    {
        base.DoBeforeEnter();
        AppsflyerManager.Instance.Init();
        ChannelAdsManager.instance.Init();
        ((FSM)fsm).ChangeState<DownLoadConfigFsm>();
    }

    public override void DoBeforeExit()
    {
        base.DoBeforeExit();
    }
}
