using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// "Login": the title screen. Its controller sits on "Login": send Login ClickPlayButton (the Play
/// button, to the map) or ShowScoreDialog (the score button, the share dialog). The Facebook
/// button: send FBLoginButton OnButtonClick.
/// </summary>
public static class LoginScene
{
    public static void Build()
    {
        MainCamera();

        GameObject root = new GameObject("Login");
        LoginSceneController login = root.AddComponent<LoginSceneController>();
        login.VersionText = Child(root, "Version").AddComponent<Text>();
        Child(root, "PlayButton").AddComponent<Button>().onClick.AddListener(login.ClickPlayButton);
        Child(root, "ScoreButton").AddComponent<Button>().onClick.AddListener(login.ShowScoreDialog);

        GameObject fb = Child(root, "FBLoginButton");
        FBLoginButton fbButton = fb.AddComponent<FBLoginButton>();
        fbButton.reward = Child(fb, "Reward");
        fb.AddComponent<Button>().onClick.AddListener(fbButton.OnButtonClick);
    }
}
