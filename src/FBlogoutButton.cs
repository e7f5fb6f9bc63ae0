/*
 * Toggles the Facebook sign-in state from one button and keeps its label matching FB.IsLoggedIn.
 * Start and OnChangeLanguage choose the sign-out or sign-in text for the current state.
 * OnButtonClick logs out or starts a login, then swaps the label itself. The LanguageChanged
 * listener added in Start is removed in OnDestroy.
 */
using Facebook.Unity;
using UIInteractions;
using UnityEngine;
using UnityEngine.UI;
using ZKWCryptoPlayerPrefs;

public class FBlogoutButton : MyButton
{
    public Text txt_name;
    protected override void Start()
    {
        base.Start();
        if (FB.IsLoggedIn)
        {
            // A localized entry may carry a font size after a caret: "Sign out^32" sets the text
            // to "Sign out" and the size to 32. int.Parse throws if the part after the caret is
            // not an integer, and anything after a second caret is ignored.
            string signOut = Language.Get("FBSignOut");
            if (signOut.Contains("^"))
            {
                string[] list = signOut.Split('^');
                txt_name.text = list[0];
                txt_name.fontSize = int.Parse(list[1]);
            }
            else
            {
                txt_name.text = signOut;
            }

        }
        else
        {
            string signIn = Language.Get("FBSignIn");
            if (signIn.Contains("^"))
            {
                string[] list = signIn.Split('^');
                txt_name.text = list[0];
                txt_name.fontSize = int.Parse(list[1]);
            }
            else
            {
                txt_name.text = signIn;
            }

        }
        // Relabels the button whenever the language changes, using the same caret rule.
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.LanguageChanged, OnChangeLanguage);
    }

    private void OnChangeLanguage()
    {
        if (FB.IsLoggedIn)
        {
            string signOut = Language.Get("FBSignOut");
            if (signOut.Contains("^"))
            {
                string[] list = signOut.Split('^');
                txt_name.text = list[0];
                txt_name.fontSize = int.Parse(list[1]);
            }
            else
            {
                txt_name.text = signOut;
            }

        }
        else
        {
            string signIn = Language.Get("FBSignIn");
            if (signIn.Contains("^"))
            {
                string[] list = signIn.Split('^');
                txt_name.text = list[0];
                txt_name.fontSize = int.Parse(list[1]);
            }
            else
            {
                txt_name.text = signIn;
            }

        }
    }


    void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.LanguageChanged, OnChangeLanguage);
    }
    public override void OnButtonClick()
    {
        base.OnButtonClick();
        if (FB.IsLoggedIn)
        {
            // Logs out, tells ButtonClickFB to switch to its login state, then relabels the button
            // with the sign-in text.
            FBLogin.FBLogout();
            ButtonClickFB.Instance.SetLogin();
            string signIn = Language.Get("FBSignIn");
            if (signIn.Contains("^"))
            {
                string[] list = signIn.Split('^');
                txt_name.text = list[0];
                txt_name.fontSize = int.Parse(list[1]);
            }
            else
            {
                txt_name.text = signIn;
            }

        }
        else
        {
            // Until the GetFacebookLoginGift flag is set, the sign-in dialog replaces the current
            // one instead of logging in directly; once the flag is set, the login starts here and
            // is reported.
            if (!CPlayerPrefs.GetBool("GetFacebookLoginGift", false))
            {
                DialogController.instance.ShowDialog(DialogType.FBSignIn, DialogShow.REPLACE_CURRENT, null);
            }
            else
            {
                AppFacade.Instance.GetFaceBookManager().OnLoginClick();
                ReportDataManager.FacebookLogin();
            }

            // The label switches to the sign-out text as soon as the dialog or the login is
            // started; this method does not wait for the login result.
            string signOut = Language.Get("FBSignOut");
            if (signOut.Contains("^"))
            {
                string[] list = signOut.Split('^');
                txt_name.text = list[0];
                txt_name.fontSize = int.Parse(list[1]);
            }
            else
            {
                txt_name.text = signOut;
            }
        }

    }



}
