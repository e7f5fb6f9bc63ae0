using System;
using System.Collections;
using Facebook.Unity;

/// <summary>
/// The live program's name for FacebookController: AppSDK.InitFB adds it to AppFacade, and its
/// callers reach the same statics and OnLoginClick through either name.
/// </summary>
public class FaceBookManager : FacebookController
{
    /// <summary>
    /// Awake has already asked Facebook to start; onInitFinish runs once it is ready.
    /// </summary>
    public void Init(Action onInitFinish)
    {
        StartCoroutine(WaitInit(onInitFinish));
    }

    IEnumerator WaitInit(Action onInitFinish)
    {
        while (!FB.IsInitialized)
        {
            yield return null;
        }
        onInitFinish();
    }
}
