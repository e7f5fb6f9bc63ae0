/*
 * Click handler wired in Start. It plays the default button sound and resets the level's user
 * guide to the None guide type.
 */
using UnityEngine;
using UnityEngine.UI;

public class GotItButton : MonoBehaviour
{
    private Button button;

    void Start()
    {
        button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnButtonClick);
        }
    }

    public void OnButtonClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        LevelMaster.instance.userGuide.InitUserGuide(PlayLogic.UserGuid.GuideType.None);
    }
}
