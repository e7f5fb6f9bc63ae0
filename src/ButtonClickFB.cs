using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The Facebook button of the older home screen: login while signed out, friends once signed in.
/// The Facebook manager tells it each change; it is made on first use when no scene holds one.
/// </summary>
public class ButtonClickFB : MonoSingleton<ButtonClickFB>
{
    /// <summary>Shown while signed out.</summary>
    public GameObject loginButton;
    /// <summary>Shown while signed in.</summary>
    public GameObject friendsButton;

    public void OnButtonClick()
    {
        FacebookController.Instance.OnLoginClick();
    }

    public void SetFaceBookButton(bool show)
    {
        if (loginButton != null)
        {
            loginButton.SetActive(show);
        }
    }

    public void SetFriends()
    {
        if (friendsButton != null)
        {
            friendsButton.SetActive(FB.IsLoggedIn);
        }
    }

    /// <summary>
    /// Back to the signed-out look after a logout.
    /// </summary>
    public void SetLogin()
    {
        SetFaceBookButton(true);
        if (friendsButton != null)
        {
            friendsButton.SetActive(false);
        }
    }
}
