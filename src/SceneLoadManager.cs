using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景加载管理
/// <para>Loads scenes by name and, on every scene load, tells PromoteController (which shows the
/// promotions and the piggy bank for the new scene).</para>
/// </summary>
public class SceneLoadManager : MonoBehaviour
{
    void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public void LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        SceneManager.LoadSceneAsync(sceneName, mode);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (PromoteController.Instance != null)
        {
            PromoteController.Instance.OnLevelFinishedLoading(scene, mode);
        }
    }
}
