/*
 * Builds a small preview of a level's answer grid inside a level-select button and styles the
 * button by progress. Start takes world and sub-world from the saved current position and the
 * level from the button's sibling index. It then loads the layout JSON, either from a
 * per-sub-world LevelButtonInfo asset or from a per-level GameLevel asset, and calls Load. Load
 * sizes the cells to fit rt and spawns one LineWordForSelectedLevel per answer, which
 * SetLinesPosition then places by row and column. Clicking stores the position and loads scene 3.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using zcode.AssetBundlePacker;

public class LevelButtonNew : MonoBehaviour
{
	public Text levelText;

	public int world;

	public int subWorld;

	public int level;

	public Transform centerPoint;

	public Image background;

	public LineWordForSelectedLevel lineWord;

	public Sprite solvedSprite;

	public Sprite currentSprite;

	public Sprite lockedSprite;

	public RuntimeAnimatorController animator;

	private GameLevel gameLevel;

	private List<Vector3> letterLocalPositions = new List<Vector3>();

	private List<Text> letterTexts = new List<Text>();

	private const float RADIUS = 40f;

	private float cellSize;

	public RectTransform rt;

	private AnswerLayout layout;

	private bool useCut = true;

	public void Start()
	{
		world = DataManager.Instance.LevelData.CurrentWorld;
		subWorld = DataManager.Instance.LevelData.CurrentSubWorld;
		// Because the level comes from sibling order, buttons must sit in level order. The label
		// is one-based, so index 0 shows 1.
		level = base.transform.GetSiblingIndex();
		levelText.text = (level + 1).ToString();
		base.GetComponent<Button>().onClick.AddListener(OnButtonClick);
		string text = string.Empty;
		// With useCut, one asset per sub-world holds plain JSON for every level. Otherwise each
		// level's asset holds a layout string that is trimmed and passed through
		// DESEncrypt.DesDecrypt before parsing.
		if (useCut)
		{
			LevelButtonInfo levelButtonInfo = ResourcesManager.Load<LevelButtonInfo>("Assets/Resources/World_" + world + "/SubWorld_" + subWorld + "/Layout.asset");
			text = levelButtonInfo.allLayout[level];
			layout = JsonConvert.DeserializeObject<AnswerLayout>(text);
		}
		else
		{
			GameLevel gameLevel = ResourcesManager.Load<GameLevel>("Assets/Resources/World_" + world + "/SubWorld_" + subWorld + "/Level_" + level + ".asset");
			text = gameLevel.answerLayout;
			layout = JsonConvert.DeserializeObject<AnswerLayout>(DESEncrypt.DesDecrypt(text.Trim()));
		}
		// If deserialization yields null, no preview is built, but the progress styling below
		// still runs.
		if (layout != null)
		{
			Load();
		}
		int unlockedWorld = DataManager.Instance.LevelData.UnlockedWorld;
		int unlockedSubWorld = DataManager.Instance.LevelData.UnlockedSubWorld;
		int unlockedLevel = DataManager.Instance.LevelData.UnlockedLevel;
		if (world < unlockedWorld || (world == unlockedWorld && subWorld < unlockedSubWorld) || (world == unlockedWorld && subWorld <= unlockedSubWorld && level < unlockedLevel))
		{
			background.sprite = solvedSprite;
		}
		else if (world == unlockedWorld && subWorld == unlockedSubWorld && level == unlockedLevel)
		{
			background.sprite = currentSprite;
			background.color = Color.white;
			GetComponent<Animator>().runtimeAnimatorController = animator;
			float y = 0f;
			// level / 3 groups every three levels into a row, and the grandparent container is
			// shifted by 277 per row after the first. Level 7 is row 2, giving y = (2 - 1) * 277 =
			// 277; levels 0 to 5 leave y at 0.
			if (level / 3 > 1)
			{
				y = (level / 3 - 1) * 277;
			}
			Transform parent = base.transform.parent.parent;
			parent.localPosition = new Vector3(parent.localPosition.x, y, parent.localPosition.z);
		}
		else
		{
			background.sprite = currentSprite;
			// 0xC2 is 194, so grey is 194/256, about 0.76. Locked buttons reuse the current
			// sprite, tinted grey at half alpha.
			float grey = Convert.ToInt32("C2", 16) / 256f;
			background.color = new Color(grey, grey, grey, 0.5f);
			// Moving the first child to the end of the sibling list makes it draw above the other
			// children.
			base.transform.GetChild(0).SetAsLastSibling();
			GetComponent<Button>().interactable = false;
			levelText.color = new Color(0.5f, 0.5f, 0.5f);
		}
	}

	public void OnButtonClick()
	{
		DataManager.Instance.LevelData.CurrentWorld = world;
		DataManager.Instance.LevelData.CurrentSubWorld = subWorld;
		DataManager.Instance.LevelData.CurrentLevel = level;
		CUtils.LoadScene(3, skippAni: true);
		Sound.instance.PlayButton(Sound.Button.Default);
	}

	private void SetLinesPosition(AnswerInfo aInfo, LineWordForSelectedLevel line, int maxRow, int maxCol)
	{
		int row = aInfo.firstLetterRow;
		int col = aInfo.firstLetterCol;
		// Cells are separated by gaps of 2% of cellSize. For example, 5 rows of 20 give 100 + 4 *
		// 0.4 = 101.6. The grid is centred in rt through the left and top margins.
		float gridHeight = maxRow * cellSize + (maxRow - 1) * cellSize * 0.02f;
		float gridWidth = maxCol * cellSize + (maxCol - 1) * cellSize * 0.02f;
		float left = 0.5f * (rt.rect.width - gridWidth);
		float top = 0.5f * (rt.rect.height - gridHeight);
		if (Convert.ToBoolean(aInfo.isHorizontal))
		{
			// A cell at row r starts r * cellSize * 1.02 from the grid's top; row 0 gives 0 on
			// either branch. A horizontal word gets one cell of height and lineWidth of width, and
			// a vertical word the reverse.
			float offsetY = (row > 0) ? (row * cellSize + row * cellSize * 0.02f) : (row * cellSize);
			float offsetX = (col > 0) ? (col * cellSize + col * cellSize * 0.02f) : (col * cellSize);
			line.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, top + offsetY, cellSize);
			line.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, left + offsetX, line.lineWidth);
		}
		else
		{
			float offsetY = (row > 0) ? (row * cellSize + row * cellSize * 0.02f) : (row * cellSize);
			float offsetX = (col > 0) ? (col * cellSize + col * cellSize * 0.02f) : (col * cellSize);
			line.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, top + offsetY, line.lineWidth);
			line.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, left + offsetX, cellSize);
		}
	}

	public void Load()
	{
		int maxRow = layout.GetMaxRow();
		int maxCol = layout.GetMaxCol();
		// cellSize is the largest that fits both height and width with 2% gaps. With rt at 100x200
		// and a 4x4 grid, height gives 100 / 4.06 ≈ 24.6 and width gives 200 / 4.06 ≈ 49.3, so
		// 24.6 is used. Under useCut it is capped at 28.
		cellSize = rt.rect.height / (maxRow + (maxRow - 1) * 0.02f);
		float widthCellSize = rt.rect.width / (maxCol + (maxCol - 1) * 0.02f);
		cellSize = ((cellSize < widthCellSize) ? cellSize : widthCellSize);
		if (cellSize > 28f && useCut)
		{
			cellSize = 28f;
		}
		foreach (AnswerInfo datum in layout.data)
		{
			// Each answer gets its own instance under rt, reset to unit scale and the origin. It
			// is built with cellSize before SetLinesPosition, which reads the lineWidth that
			// SetLineWidth computes.
			LineWordForSelectedLevel lineWordForSelectedLevel = UnityEngine.Object.Instantiate(lineWord, rt.transform);
			lineWordForSelectedLevel.transform.localScale = Vector3.one;
			lineWordForSelectedLevel.transform.localPosition = Vector3.zero;
			lineWordForSelectedLevel.isHorizontal = datum.isHorizontal == 1;
			lineWordForSelectedLevel.firstRow = datum.firstLetterRow;
			lineWordForSelectedLevel.firstCol = datum.firstLetterCol;
			lineWordForSelectedLevel.answer = datum.answer.ToUpper();
			lineWordForSelectedLevel.cellSize = cellSize;
			lineWordForSelectedLevel.SetLineWidth();
			lineWordForSelectedLevel.Build();
			SetLinesPosition(datum, lineWordForSelectedLevel, maxRow, maxCol);
		}
	}
}
