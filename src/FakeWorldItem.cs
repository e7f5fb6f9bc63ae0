/*
 * Button that opens the map for a fixed world 0, sub-world 1. It caches that sub-world's game info
 * at Start and stores the choice in level data on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class FakeWorldItem : MonoBehaviour
{
    public Button button;

    private int world;
    private int subWorld;
    GameInfo info;

	void Start ()
    {
		world = 0;
		subWorld = 1;
		info = GameLib.Instance.GetWordLib().worldlist[world].subworldlist[subWorld].gameinfo;
        button.onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick()
    {
        DataManager.Instance.LevelData.CurrentWorld = world;
        DataManager.Instance.LevelData.CurrentSubWorld = subWorld;
        MyCanvasController.instance.TogetherCanvas.interactable = true;
        // The cached world name is used, so Start must have run before a click.
        CUtils.WorldName = info.worldName;

        MyCanvasController.instance.ShowCanvas(MyCanvasType.MapWorld);
        Sound.instance.PlayButton();
    }
}
