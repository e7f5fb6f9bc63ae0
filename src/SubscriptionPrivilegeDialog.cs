/*
 * Button handlers that open the privacy policy and terms of service pages through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;


public class SubscriptionPrivilegeDialog : Dialog
{
    public void OpenPrivacyPilicyUrl()
    {
        Application.OpenURL("https://legal.example/privacy-policy");
    }
    public void OpenTermsOfServiceUrl()
    {
        Application.OpenURL("https://legal.example/terms-of-service");
    }
}
