/*
 * Sets the shared level data to butterfly mode at level index 1, then loads the butterfly game
 * scene asynchronously in place of the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class TestButterFly : MonoBehaviour
{
    public void EnterButterFlyMode()
    {
        AppFacade.Instance.GetDataManager().LevelData.gameMode = LevelData.GameMode.ButterFly;
        AppFacade.Instance.GetDataManager().LevelData.ButterFlyLevelIndex = 1;

        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("ButterFlyGameScene" , LoadSceneMode.Single);
    }
}
