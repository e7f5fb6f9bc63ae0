/// <summary>
/// The older screens' way to start a Facebook login; it goes to the one Facebook manager.
/// </summary>
public static class FBSdkAgent
{
    public static void Login()
    {
        FacebookController.Instance.OnLoginClick();
    }
}
