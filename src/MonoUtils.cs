using UnityEngine;

/// <summary>
/// Scene holder of the shared effect prefabs: the flying coin, the shop coin burst and the marker
/// of the current level.
/// </summary>
public class MonoUtils : MonoBehaviour
{
    public static MonoUtils instance;

    public GameObject rubyFly;
    public GameObject rubypar_shop;
    public GameObject currentlevelpar;

    void Awake()
    {
        instance = this;
    }
}
