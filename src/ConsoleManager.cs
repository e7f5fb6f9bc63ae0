using UnityEngine;

/// <summary>
/// 调试开关
/// <para>Build switches set on the scene object: the test servers, a release build (no console,
/// no debug reports) and the answer hints the console turns on.</para>
/// </summary>
public class ConsoleManager : MonoBehaviour
{
    public static ConsoleManager _instacne;

    public bool UseTestURL;
    public bool AppIsRelease;
    public bool ShowAssistAnswer;

    void Awake()
    {
        _instacne = this;
    }
}
