using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook sign-in and sign-out.
/// </summary>
public static class FBLogin
{
    static readonly List<string> readPermissions = new List<string> { "public_profile", "email", "user_friends" };

    /// <summary>
    /// Opens the Facebook login; callback runs when it ends, whatever the outcome (check
    /// FB.IsLoggedIn).
    /// </summary>
    public static void PromptForLogin(Action callback = null)
    {
        FB.LogInWithReadPermissions(readPermissions, result =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public static void FBLogout()
    {
        FB.LogOut();
    }
}
