using Facebook.Unity;

/// <summary>
/// Facebook app events.
/// </summary>
public static class FBAppEvents
{
    /// <summary>
    /// Tells Facebook the app was opened; FacebookController calls it once the SDK is ready.
    /// </summary>
    public static void LaunchEvent()
    {
        FB.ActivateApp();
    }
}
