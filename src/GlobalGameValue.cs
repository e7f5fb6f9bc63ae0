/*
 * Scene-wide game settings reached through a lazy instance. The instance finds the component on
 * first access and caches it, and searches again while none exists.
 */
using UnityEngine;

public class GlobalGameValue : MonoBehaviour
{
    public bool isDailyLevel = false;
    public float gameAniDelayTime;
    public int worldCount;

    static GlobalGameValue _instance = null;
    public static GlobalGameValue instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GlobalGameValue>();
            }
            return _instance;
        }
    }
}
