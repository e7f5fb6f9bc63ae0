using UnityEngine;

/// <summary>
/// 单例基类
/// <para>Instance finds the component already in a scene before it creates one, so a manager added
/// through AppFacade and one reached through MonoSingleton are the same object. The instance is
/// kept across scene loads.</para>
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                CreateSingleton();
            }
            return _instance;
        }
    }

    public static void CreateSingleton()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<T>();
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
        DontDestroyOnLoad(_instance.transform.root.gameObject);
    }
}
