/*
 * Drives the tutorial overlay: it dims the main UI, shows one guide board at a time and highlights
 * the word to trace with an animated hand. ShowBoard and CloseShowBoard toggle the mask,
 * TogetherCanvasGroup and the active entry of GuideBoards, tracked by ShowBoardIndex. StartGuide
 * highlights the answer row through ShowWordGuid and collects the positions of the answer's letter
 * tiles into points and listScreenPosLetter. After a short timer, OneTurnMove draws the line and
 * loops the hand along those positions. Highlighting works by swapping objects to
 * ChangeLayerMaterial and is undone by setting their materials back to null.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using EventUtil;
using TweenCallback = DG.Tweening.TweenCallback;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UserGuid : MonoBehaviour {

	/// <summary>
	/// Index into GuideBoards of the board on screen, or -1 when none is shown.
	/// </summary>
	public int ShowBoardIndex = -1;
	public MultiLanguage[] multiLanguage;

	/// <summary>
	/// Board indices into GuideBoards; the second-word board uses the literal index 1.
	/// </summary>
	public const int GuideFirstLevel = 0;
	public const int GuideShuffleAndHint = 2;
	public const int GuideRemoveAds = 3;
	public const int GuideChallengeWord=4;
	public const int GuideBonus = 5;
	public const int GuideNewSubworld = 6;
	public const int GuideBonusBan = 7;

	public const int Daily2 = 8;
	public const int Daily3 = 9;
	public const int Daily4 = 10;

	/// <summary>
	/// 0 selects the first-word guide in StartGuide; above 0 it also makes ShowWordGuid clear
	/// earlier highlights first.
	/// </summary>
	public int wordCount = 0;
	public GameObject[] GuideBoards;
	public GameObject Hand;
	public CanvasGroup	TogetherCanvasGroup;
	public CanvasGroup	UserGuideCanvasGroup;
	public GameObject[] shouldHide;//新手指引时，暂时隐藏点点点以及ban bubble的图片
	public RawImage maskImage;
	public Text ExtraBanDes;
	public List<Vector3> points;
	[HideInInspector]
	public List<Vector2>  listScreenPosLetter;
	public List<Text> letterTexts=new List<Text>();
	/// <summary>
	/// Indexes into letterTexts already claimed by answer letters, in answer order.
	/// </summary>
	public List<int> indexes = new List<int>();

	/// <summary>
	/// Set in Awake, so the last instance to wake is the one reached through it.
	/// </summary>
	public static UserGuid instance;
	public bool isShow;
	public string AnswerWord="DOG";
	Sequence OneTurnSequence;

	public Text AnswerText1;
	public Text AnswerText2;
	public Material ChangeLayerMaterial;
	public Transform WordRegionTransform;
	public Transform PanTransform;
	public Transform[] textpreview;
	public GameObject[] firstGuidDisable;
	public Image[] DailyImages;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		Hand.GetComponent<Image> ().SetColorAlpha (0f);
		for (int i = 0; i < multiLanguage.Length; i++) {
			multiLanguage [i]._Text.text = Language.Get (multiLanguage [i].key);
		}
	}

	#region interface
	public void StopGuide()
	{
		GetComponent<DrawLines>().DestroyLine();
		OneTurnSequence.Kill();
		Hand.GetComponent<Image> ().SetColorAlpha (0f);
	}

	public int GetShowBoardIndex(){
		return ShowBoardIndex;
	}

	public void CloseShowBoard(){
		// Undoes the dimming only when a board is shown; the mask fades out over 0.4 s and is
		// deactivated when the fade ends.
		if (ShowBoardIndex != -1) {
			maskImage.DOFade (0f, 0.4f).OnComplete (() => { maskImage.gameObject.SetActive (false); });
			TogetherCanvasGroup.interactable = true;
			TogetherCanvasGroup.alpha = 1f;
			TogetherCanvasGroup.blocksRaycasts = true;
			// The line drawer is brought back for every board except Daily2.
			if (ShowBoardIndex != Daily2) {
					EventDispatcher.TriggerEvent<bool>(GlobalEvents.LineDrawerShow,true);
			}

			GuideBoards [ShowBoardIndex].SetActive (false);
		}
		// Closing the bonus board chains straight into the bonus-ban board, so ShowBoardIndex
		// becomes GuideBonusBan rather than -1. Example: with ExtraWordBanNum 3 the text gets 2
		// and 3 as its two arguments.
		if (ShowBoardIndex == GuideBonus) {
			ShowBoard (GuideBonusBan);
			int count = ExtraWord.instance.ExtraWordBanNum;
			ExtraBanDes.text = string.Format (Language.Get ("Guide_ExtraWordBan"), count - 1, count);
			ExtraWord.instance.ShowBanIcon (true);
		} else if (ShowBoardIndex == 1) {
			CloseAllLineWordGuid(WordRegionTransform);
			ShowBoardIndex = -1;
		} else {
			ShowBoardIndex = -1;
		}

	}

	public void ShowBoard(int index,string content=""){

		// The overlay always fades in and the main UI is dimmed to 0.4 and made non-interactive,
		// even for index -1, which shows no board.
		UserGuideCanvasGroup.alpha = 0f;
		UserGuideCanvasGroup.DOFade (1f, 0.6f);
		maskImage.SetColorAlpha (0f);


		maskImage.gameObject.SetActive (true);
		maskImage.DOFade (0.5f, 0.6f);
		TogetherCanvasGroup.interactable = false;
		TogetherCanvasGroup.blocksRaycasts = false;
		TogetherCanvasGroup.alpha = 0.4f;
		if (index != -1) {
			// The board currently shown is hidden first, so only one is active at a time.
			if (ShowBoardIndex != -1) {
				GuideBoards [ShowBoardIndex].SetActive (false);
			}
			// Boards 0 and 1 keep the line drawer visible so the player can trace the word; higher
			// boards hide it.
			if (index > 1) {
				EventDispatcher.TriggerEvent<bool>(GlobalEvents.LineDrawerShow,false);
			}
			GuideBoards [index].SetActive (true);
			ShowBoardIndex = index;
		}
		if (index == GuideChallengeWord) {
			SetCellCoinImageLight ();
		}
		if (index == Daily2) {
			ShowDailyGuid ();
		}

		// Daily3 can carry custom text, written into the child named Text of the board just shown.
		if (index == Daily3 && content!=string.Empty) {
			GuideBoards [ShowBoardIndex].transform.Find ("Text").GetComponent<Text> ().text = content; 
		}
	}

	public void StartGuideDelay(float time)
	{
		// Closes any open board, then starts the guide after time seconds.
		CloseShowBoard ();
		setShouldHide(false);
		Timer.Schedule (this, time, () => {
			setShouldHide(true);
			StartGuide();
		});
	}

	public void setShouldHide(bool show)
	{
		// Passes show to MainController.instance.SlideOptAtOnce once per element of shouldHide;
		// with an empty array nothing is called.
		if (show) {
			for (int i = 0; i < shouldHide.Length; i++) {
				MainController.instance.SlideOptAtOnce (true);
			}
		} else {
			for (int i = 0; i < shouldHide.Length; i++) {
				MainController.instance.SlideOptAtOnce (false);
			}
		}
	}
	public void StartGuide()
	{
		EventDispatcher.TriggerEvent<bool>(GlobalEvents.LineDrawerShow,true);
		// The first word highlights the row and then shows board 0; later words show board 1 and
		// then highlight.
		if (wordCount == 0) {
			AnswerText1.text = string.Format (Language.Get ("Guide_Word1"), AnswerWord);
			ShowWordGuid (WordRegionTransform, AnswerWord);
			ShowBoard (GuideFirstLevel);
		} else {
			AnswerText2.text = string.Format (Language.Get ("Guide_Word2"), AnswerWord);
			ShowBoard (1);
			ShowWordGuid (WordRegionTransform, AnswerWord);
		}

		// Any earlier hand animation, running coroutines and collected positions are cleared so a
		// restart begins fresh.
		OneTurnSequence.Kill();
		Hand.GetComponent<Image> ().SetColorAlpha (0f);
		StopAllCoroutines ();
		isShow = true;
		points.Clear ();
		listScreenPosLetter.Clear ();
		indexes.Clear ();
		// For each answer letter, the first on-screen tile with that text that no earlier letter
		// took is used, so a repeated letter maps to its own tile.
		for (int i = 0; i < AnswerWord.Length; i++) {
			for (int j = 0; j < letterTexts.Count; j++) {
				if (letterTexts [j].text == AnswerWord[i] + string.Empty && !indexes.Contains (j)) {
					indexes.Add (j);
					// World positions feed the hand path and the matching screen positions feed
					// DrawLines; a letter with no free tile adds nothing, leaving both lists
					// shorter than the word.
					points.Add (letterTexts [j].transform.position);

					//将世界坐标转换为屏幕坐标，存储到item列表中
					Vector3 vec = Camera.main.WorldToScreenPoint (letterTexts [j].transform.position);  
					listScreenPosLetter.Add (new Vector2 (vec.x, vec.y));
					break;
				}
			}
			// Stops once every answer letter has a tile. Example: tiles O, D, G with answer DOG
			// give indexes 1, 0, 2.
			if (points.Count >= AnswerWord.Length) {
				break;
			}
		}
		Timer.Schedule (this, 0.05f, () => {
			OneTurnMove ();
		});
	}

    #region 一笔画动画
    public void OneTurnMove()
	{
		Vector3[] waypoints=points.ToArray();
		for (int i = 0; i < points.Count; i++) {
			waypoints[i]=points[i];
		}
		GetComponent<DrawLines>().Draw(listScreenPosLetter);
		// Autoplay is off while the three tweens are built, so none starts before it is appended
		// to the sequence, and it is switched back on for all other tweens; OnComplete and OnKill
		// set it to All again.
		DOTween.defaultAutoPlay = AutoPlay.None;
		OneTurnSequence = DOTween.Sequence ();
		Tween HandAlpha = Hand.GetComponent<Image> ().DOFade(1f,1f).SetDelay(0.05f);
		Tween HandMove  = Hand.transform.DOPath (waypoints, 3f);
		Tween HandRemove = Hand.GetComponent<Image> ().DOFade (0f, 0.5f);
		DOTween.defaultAutoPlay = AutoPlay.All;
		// One cycle: fade in for 1 s after a 0.05 s delay, follow the letter path for 3 s, then
		// fade out for 0.5 s, about 4.55 s in all.
		OneTurnSequence.Append(HandAlpha);
		OneTurnSequence.Append(HandMove);
		OneTurnSequence.Append(HandRemove);
		// SetLoops(-1) repeats the cycle until the sequence is killed by StopGuide or the next
		// StartGuide; OnStart puts the hand on the first letter.
		OneTurnSequence.Play().SetLoops(-1).OnStart(()=>
		{
			Hand.transform.position=waypoints[0];
		}).OnComplete(() =>
		{
			DOTween.defaultAutoPlay = AutoPlay.All;
		}).OnKill(() =>
		{
			DOTween.defaultAutoPlay = AutoPlay.All;
		});
	}
    #endregion 
	public void SetCellCoinImageLight(){
		// Rows are scanned in order and an empty row ends the scan; only the first row whose first
		// cell shows its star gets every cell's Image and star switched to the highlight material.
		for (int i = 0; i < WordRegionTransform.childCount; i++) {
			Transform lineWordCell = WordRegionTransform.GetChild (i);
			if (lineWordCell.childCount == 0) {
				return;
			}
			if (lineWordCell.GetChild (0).GetComponent<Cell>().star.IsActive()) {
				for (int j = 0; j < lineWordCell.childCount; j++) {
						lineWordCell.GetChild (j).GetComponent<Cell> ().star.material = ChangeLayerMaterial;
						lineWordCell.GetChild (j).GetComponent<Image> ().material = ChangeLayerMaterial;
				}
				break;
			}
		}
	}

	public void GotitRemoveCellCoinImageLight(){
		for (int i = 0; i < WordRegionTransform.childCount; i++) {
			Transform lineWordCell = WordRegionTransform.GetChild (i);
			// Reverses SetCellCoinImageLight for the first row with a visible star; unlike it,
			// this has no check for an empty row.
			if (lineWordCell.GetChild (0).GetComponent<Cell>().star.IsActive()) {
				for (int j = 0; j < lineWordCell.childCount; j++) {
					lineWordCell.GetChild (j).GetComponent<Image> ().material = null;
					lineWordCell.GetChild (j).GetComponent<Cell> ().star.material = null;
				}
				break;
			}
		}
	}

	public void ShowDailyGuid(){
		// Daily images stop taking raycasts while highlighted; CloseDailyGuid restores raycasts
		// and clears the material.
		for (int i = 0; i < DailyImages.Length; i++) {
			DailyImages [i].raycastTarget = false;
			DailyImages [i].material = ChangeLayerMaterial;
		}
	}

	public void CloseDailyGuid(){
		for (int i = 0; i < DailyImages.Length; i++) {
			DailyImages [i].raycastTarget = true;
			DailyImages [i].material = null;
		}
	}

	public void CloseAllLineWordGuid(Transform wordRegion){
		
		// Runs once per row, and the preview and pan resets repeat on every pass; every call in
		// this file passes WordRegionTransform as wordRegion.
		for (int i = 0; i < wordRegion.childCount; i++) {

			Transform animationLineWordRegion = WordRegionTransform.GetChild (i);
			for (int j = 0; j < firstGuidDisable.Length; j++) {
				firstGuidDisable [j].SetActive (true);
			}
			for (int j = 0; j < textpreview.Length; j++) {
				if (textpreview [j].GetComponent<Image> () != null) {
					textpreview [j].GetComponent<Image> ().material = null;
				}
				if (textpreview [j].GetComponent<Text> () != null) {
					textpreview [j].GetComponent<Text> ().material = null;
				}
			}
			for (int j = 0; j < PanTransform.childCount; j++) {
				Transform child = PanTransform.GetChild (j);

				if (child.GetComponent<Image> () != null) {
					child.GetComponent<Image> ().material = null;
				}
				if (child.GetComponent<Text> () != null) {
					child.GetComponent<Text> ().material = null;
				}
			}
			for (int j = 0; j < animationLineWordRegion.childCount; j++) {
				Transform Line = animationLineWordRegion.GetChild (j);
				// Main cells lose their highlight outright; other cells are cleared only when
				// their first overlapping cell is shown.
				if (Line.GetComponent<Cell> ().isMain) {
					Line.GetComponent<Image> ().material = null;
					Line.GetComponent<Cell> ().letterText.material = null;
				} else {
					if (Line.GetComponent<Cell> ().overLappingCell [0].isShown) {
						Line.GetComponent<Cell> ().overLappingCell [0].AnswerImage.material = null;
						Line.GetComponent<Cell> ().overLappingCell [0].letterText.material = null;
						Line.GetComponent<Cell> ().overLappingCell [0].GetComponent<Image> ().material = null;
						Line.GetComponent<Image> ().material = null;
						Line.GetComponent<Cell> ().letterText.material = null;
					}
				}
			}
		}
        // Keeps only the line renderer's first material, dropping the highlight material that
        // ShowWordGuid appends as the second.
        LineDrawer.instance.lineRenderer.materials = new Material[] { LineDrawer.instance.lineRenderer.materials[0]};
	}

	public void ShowWordGuid(Transform wordRegion ,string word){
		// Highlights from an earlier word are cleared first, but only once wordCount is above 0.
		if (wordCount > 0) {
			CloseAllLineWordGuid (wordRegion);
		}
		for (int i = 0; i < wordRegion.childCount; i++) {
			// Every row whose LineWord answer equals word is highlighted, together with the
			// preview and every pan child, and the firstGuidDisable objects are hidden.
			if (wordRegion.GetChild (i).GetComponent<LineWord> ().answer.Equals(word)) { 
				Transform animationLineWordRegion = WordRegionTransform.GetChild (i);
				for (int j = 0; j < firstGuidDisable.Length; j++) {
					firstGuidDisable [j].SetActive (false);
				}	
				for (int j = 0; j < textpreview.Length; j++) {
					if (textpreview [j].GetComponent<Image> () != null) {
						textpreview [j].GetComponent<Image> ().material = ChangeLayerMaterial;
					}
					if (textpreview [j].GetComponent<Text> () != null) {
						textpreview [j].GetComponent<Text> ().material = ChangeLayerMaterial;
					}
				}
				for (int j = 0; j < PanTransform.childCount; j++) {
					Transform child = PanTransform.GetChild (j);

					if (child.GetComponent<Image> () != null) {
						child.GetComponent<Image> ().material = ChangeLayerMaterial;
					}
					if (child.GetComponent<Text> () != null) {
						child.GetComponent<Text> ().material = ChangeLayerMaterial;
					}
				}
				for (int j = 0; j < animationLineWordRegion.childCount; j++) {
					Transform Line = animationLineWordRegion.GetChild (j);
					Cell cell = Line.GetComponent<Cell> ();
					if (cell.isMain) {
						Line.GetComponent<Image> ().material = ChangeLayerMaterial;
						cell.letterText.material = ChangeLayerMaterial;
						Line.GetComponent<Image> ().material = ChangeLayerMaterial;
						cell.letterText.material = ChangeLayerMaterial;
						// A main cell with more than one overlapping cell also highlights its
						// answer image when shown and the letter of its second overlapping cell;
						// non-main cells highlight only through their first overlapping cell, and
						// only when that cell is shown.
						if (cell.overLappingCell.Count > 1) {
							if (cell.isShown) {
								cell.AnswerImage.material = ChangeLayerMaterial;
							}
							cell.overLappingCell [1].letterText.material = ChangeLayerMaterial;
						}
					} else {
						if (cell.overLappingCell [0].isShown) {
							cell.overLappingCell [0].AnswerImage.material = ChangeLayerMaterial;
							cell.overLappingCell [0].letterText.material = ChangeLayerMaterial;
						}
					}
				}
			}
		}
        // Runs even when no row matched, so the renderer ends with its first material plus the
        // highlight material.
        LineDrawer.instance.lineRenderer.materials = new Material[] { LineDrawer.instance.lineRenderer.materials[0], ChangeLayerMaterial };
    }
	#endregion
}
