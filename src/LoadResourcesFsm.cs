using UnityEngine;
/// <summary>
/// 加载资源
/// </summary>
public class LoadResourcesFsm : FSMState {
}
