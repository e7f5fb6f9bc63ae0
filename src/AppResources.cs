/// <summary>
/// 资源检查
/// </summary>
public static class AppResources
{
    /// <summary>
    /// Runs once the server config is in: a newer word library it names is fetched.
    /// </summary>
    public static void Check()
    {
        AppFacade.Instance.GetUpdateWordBankManager().CheckWordBankNeedUpdate();
    }
}
