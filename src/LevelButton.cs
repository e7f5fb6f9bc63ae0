/*
 * Drives one level button on a map. LoadData compares the button's world, sub-world and level with
 * the saved unlocked position and gives the button a solved, current or locked look. OnButtonClick
 * stores that position as the current level and switches to the game canvas. Start must run before
 * LoadData, because LoadData clamps against worldCount, which Start reads from the word library.
 * The level field is never assigned in this class.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
	public Text levelText;

	public int world;

	public int subWorld;

	public int level;

	public Transform centerPoint;

	public Image background;

	public Button button;

	public Sprite solvedSprite;

	public Sprite currentSprite;

	public Sprite lockedSprite;

	public Animator animator;

	public GameObject pan;

	private bool hasPass;

	private int worldCount;

	public void Start()
	{
		button.onClick.AddListener(OnButtonClick);
		worldCount = GameLib.Instance.GetWordLib().worldCount;
	}

	public void TriggerShowAni()
	{
		animator.SetTrigger("Show");
	}

	public void StopLevelButtonAni()
	{
		animator.SetTrigger("Stop");
	}

	public void LoadData()
	{
		world = DataManager.Instance.LevelData.CurrentWorld;
		subWorld = DataManager.Instance.LevelData.CurrentSubWorld;
		// A current world past the end, for example 10 with worldCount 10, becomes world 9 with
		// sub-world 4.
		if (world >= worldCount)
		{
			world = worldCount - 1;
			subWorld = 4;
		}
		int unlockedWorld = DataManager.Instance.LevelData.UnlockedWorld;
		int unlockedSubWorld = DataManager.Instance.LevelData.UnlockedSubWorld;
		int unlockedLevel = DataManager.Instance.LevelData.UnlockedLevel;
		// The button counts as solved when it comes strictly before the unlocked position,
		// compared by world, then sub-world, then level. With unlocked 1/2/3, button 1/2/1 is
		// solved, 1/2/3 is current and 1/2/4 is locked.
		if (world < unlockedWorld || (world == unlockedWorld && subWorld < unlockedSubWorld) || (world == unlockedWorld && subWorld <= unlockedSubWorld && level < unlockedLevel))
		{
			background.sprite = solvedSprite;
			GetComponent<Button>().interactable = true;
			hasPass = true;
			levelText.color = Color.black;
		}
		else if (world == unlockedWorld && subWorld == unlockedSubWorld && level == unlockedLevel)
		{
			background.sprite = currentSprite;
			// The shared currentlevelpar object is reparented onto this button and moved to its
			// position, so the last button loaded as current ends up holding it.
			MonoUtils.instance.currentlevelpar.transform.parent = base.transform;
			MonoUtils.instance.currentlevelpar.SetActive(true);
			MonoUtils.instance.currentlevelpar.transform.position = base.transform.position;
			Timer.Schedule(this, 0.2f, delegate
			{
				animator.SetTrigger("Current");
			});
			GetComponent<Button>().interactable = true;
			background.SetNativeSize();
			hasPass = false;
			levelText.color = Color.white;
		}
		else
		{
			background.sprite = lockedSprite;
			GetComponent<Button>().interactable = false;
			hasPass = false;
			levelText.color = Color.white;
		}
	}

	public void OnButtonClick()
	{
		DataManager.Instance.LevelData.CurrentWorld = world;
		DataManager.Instance.LevelData.CurrentSubWorld = subWorld;
		DataManager.Instance.LevelData.CurrentLevel = level;
		MainController.instance.SlideOptAtOnce(isIn: false);
		MyCanvasController.instance.ShowCanvas(MyCanvasType.Game);
		Sound.instance.PlayButton(Sound.Button.Default);
	}
}
