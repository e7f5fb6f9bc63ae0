/*
 * Handles the drag that picks letters for a word. While the mouse is held on the game canvas,
 * Update snaps the pointer to the nearest letter within RADIUS and adds it to currentIndexes, or
 * removes the last letter when the pointer returns to the previous one; it also scales letters and
 * feeds the selection to textPreview. BuildPoints turns the selection plus the pointer into
 * points, which are smoothed into the LineRenderer. On release the selection goes to
 * WordRegion.CheckAnswer and is cleared. The Set*Color methods tween the line's colour and then
 * fade it, and the two stored tweeners are killed on a new press and on destroy.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class LineDrawer : MonoBehaviour
{
	public List<int> indexes;

	public TextPreview textPreview;

	private LineRenderer _lineRenderer;

	private Vector3 mousePoint;

	public List<Vector3> letterPositions = new List<Vector3>();

	public List<int> currentIndexes = new List<int>();

	public List<Image> currentImageList = new List<Image>();

	public List<Vector3> points = new List<Vector3>();

	public List<Vector3> positions = new List<Vector3>();

	public List<Text> letterList = new List<Text>();

	/// <summary>
	/// Set in Awake; if several LineDrawers exist, the last one to wake holds it.
	/// </summary>
	public static LineDrawer instance;

	/// <summary>
	/// World-space distance within which the pointer touches a letter. BuildPoints uses the same
	/// distance to decide whether to append the pointer to the line.
	/// </summary>
	public float RADIUS = 0.55f;

	private bool isDragging;

	private Tweener fadeOutTweener;

	private Tweener fadeColorTweener;

	public LineRenderer lineRenderer
	{
		get
		{
			if (_lineRenderer == null)
			{
				_lineRenderer = GetComponent<LineRenderer>();
			}
			return _lineRenderer;
		}
		set
		{
			_lineRenderer = value;
		}
	}

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.sortingLayerName = "MyLineRenderer";
	}

	private void Update()
	{
		// Input is ignored unless the game canvas is shown, no dialog is open and letter positions
		// exist.
		if (MyCanvasController.instance == null || MyCanvasController.instance.GetCurrentCanvasType() != MyCanvasType.Game || (DialogController.instance && DialogController.instance.IsDialogShowing()) || letterPositions.Count == 0 || textPreview == null)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			SetLineWidth(0.1f);
			textPreview.SetText(string.Empty);
			textPreview.FadeIn();
			// A press while a fade-out is pending clears the old line at once and kills the fade,
			// so its completion never runs.
			if (fadeOutTweener != null)
			{
				Clear();
				fadeOutTweener.Kill();
			}
			if (fadeColorTweener != null)
			{
				fadeColorTweener.Kill();
			}
			if (lineRenderer == null || lineRenderer.materials == null)
			{
				return;
			}
			// Recolouring every material to the world colour replaces any colour or alpha left by
			// an earlier tween.
			for (int i = 0; i < lineRenderer.materials.Length; i++)
			{
				if (lineRenderer.materials[i] != null)
				{
					lineRenderer.materials[i].color = getCurrentWorldColor();
				}
			}
		}
		if (Input.GetMouseButton(0))
		{
			isDragging = true;
			textPreview.SetActive(true);
			mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePoint.z = 90f;
			int nearestPosition = GetNearestPosition(mousePoint, letterPositions);
			Vector3 b = letterPositions[nearestPosition];
			if (Vector3.Distance(b, mousePoint) < RADIUS)
			{
				if (WordRegion.instance && UserGuid.instance && UserGuid.instance.isShow)
				{
					UserGuid.instance.StopGuide();
				}
				if (currentIndexes == null || currentImageList == null || Pan.instance == null || Pan.instance.fakeImageList == null)
				{
					return;
				}
				// Backtracking works like this: with selection [3,1,4] and the pointer on letter
				// 1, letter 4 is shrunk and dropped, leaving [3,1].
				if (currentIndexes.Count >= 2 && currentIndexes[currentIndexes.Count - 2] == nearestPosition)
				{
					ResizeLetterSize(currentIndexes[currentIndexes.Count - 1]);
					if (currentImageList[currentIndexes.Count - 1] != null)
					{
						currentImageList[currentIndexes.Count - 1].enabled = false;
						currentImageList.RemoveAt(currentIndexes.Count - 1);
						currentIndexes.RemoveAt(currentIndexes.Count - 1);
					}
					textPreview.SetIndexes(currentIndexes);
				}
				else if (!currentIndexes.Contains(nearestPosition))
				{
					currentIndexes.Add(nearestPosition);
					if (Pan.instance.fakeImageList != null && Pan.instance.fakeImageList[nearestPosition] != null)
					{
						currentImageList.Add(Pan.instance.fakeImageList[nearestPosition]);
						SetLetterBig(nearestPosition);
						Pan.instance.fakeImageList[nearestPosition].enabled = true;
					}
					Sound.instance.Play(Sound.Others.ClickLetter);
					textPreview.SetIndexes(currentIndexes);
				}
			}
			// Points are rebuilt on every held frame, not only when the selection changes, so the
			// line's tail follows the pointer.
			BuildPoints();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (Pan.instance)
			{
				Pan.instance.HideFakeImage();
			}
			ResetLetterScale();
			if (currentIndexes.Count != 0 && WordRegion.instance)
			{
				WordRegion.instance.CheckAnswer(textPreview.GetText(), currentIndexes);
			}
			isDragging = false;
			if (currentIndexes == null || currentImageList == null)
			{
				return;
			}
			currentIndexes.Clear();
			currentImageList.Clear();
		}
		if (points == null || lineRenderer == null)
		{
			return;
		}
		// The line is redrawn only while dragging with at least two points, smoothed through
		// iTween.GetSmoothPoints.
		if (points.Count >= 2 && isDragging)
		{
			positions = iTween.GetSmoothPoints(points.ToArray(), 16);
			lineRenderer.positionCount = positions.Count;
			lineRenderer.SetPositions(positions.ToArray());
		}
	}

	private void SetLetterBig(int index)
	{
		// A selection index is mapped to a letter through indexes, and each lookup is clamped to
		// the last element when out of range. For example, index 7 with 6 entries in indexes uses
		// entry 5.
		int num = index;
		if (num >= indexes.Count)
		{
			num = indexes.Count - 1;
		}
		int letterIndex = indexes[num];
		if (letterIndex >= letterList.Count)
		{
			letterIndex = letterList.Count - 1;
		}
		letterList[letterIndex].GetComponent<Animator>().enabled = false;
		letterList[letterIndex].transform.DOScale(1.2f, 0.2f);
	}

	private void ResizeLetterSize(int index)
	{
		int num = index;
		if (num >= indexes.Count)
		{
			num = indexes.Count - 1;
		}
		int letterIndex = indexes[num];
		if (letterIndex >= letterList.Count)
		{
			letterIndex = letterList.Count - 1;
		}
		letterList[letterIndex].transform.DOScale(1f, 0.2f);
	}

	private void ResetLetterScale()
	{
		int num = 0;
		int index = 0;
		// With several letters selected, or none, each selected letter tweens back to scale 1. A
		// single-letter selection snaps to 1 and plays a punch scale instead, without the range
		// clamping.
		if (currentIndexes.Count != 1)
		{
			for (int i = 0; i < currentIndexes.Count; i++)
			{
				num = currentIndexes[i];
				if (num >= indexes.Count)
				{
					num = indexes.Count - 1;
				}
				index = indexes[num];
				if (index >= letterList.Count)
				{
					index = letterList.Count - 1;
				}
				letterList[index].transform.DOScale(1f, 0.2f);
			}
		}
		else
		{
			letterList[indexes[currentIndexes[0]]].transform.DOScale(1f, 0f);
			letterList[indexes[currentIndexes[0]]].transform.DOPunchScale(new Vector3(0.45f, 0.45f, 0.45f), 0.55f, 8);
		}
	}

	/// <summary>
	/// Empties the path and the drawn line, but leaves currentImageList untouched.
	/// </summary>
	public void Clear()
	{
		points.Clear();
		currentIndexes.Clear();
		lineRenderer.positionCount = 0;
		positions.Clear();
	}

	private int GetNearestPosition(Vector3 point, List<Vector3> letters)
	{
		// Returns -1 only for an empty list, which Update rules out beforehand. On a tie the
		// earlier index wins.
		float minDistance = float.MaxValue;
		int result = -1;
		for (int i = 0; i < letters.Count; i++)
		{
			float distance = Vector3.Distance(point, letters[i]);
			if (distance < minDistance)
			{
				minDistance = distance;
				result = i;
			}
		}
		return result;
	}

	private void BuildPoints()
	{
		points.Clear();
		foreach (int currentIndex in currentIndexes)
		{
			points.Add(letterPositions[currentIndex]);
		}
		// With nothing selected, no points are built. The pointer is appended as a trailing point
		// when one letter is selected, or when it is at least RADIUS from the last letter.
		if (currentIndexes.Count == 1 || (points.Count >= 1 && Vector3.Distance(mousePoint, points[points.Count - 1]) >= RADIUS))
		{
			points.Add(mousePoint);
		}
	}

	private void SetLineWidth(float width)
	{
		// Both ends of the line tween to the given width over 0.3 seconds.
		DOTween.To(() => lineRenderer.startWidth, delegate(float x)
		{
			lineRenderer.startWidth = x;
		}, width, 0.3f);
		DOTween.To(() => lineRenderer.endWidth, delegate(float x)
		{
			lineRenderer.endWidth = x;
		}, width, 0.3f);
	}

	private void FadeOut()
	{
		// Fades alpha to 0 over 0.3 seconds and then empties the line, while widening it to 0.2.
		fadeOutTweener = lineRenderer.material.DOFade(0f, 0.3f).OnComplete(delegate
		{
			lineRenderer.positionCount = 0;
		});
		SetLineWidth(0.2f);
	}

	private void FadeIn()
	{
		// Fades and empties the line like FadeOut, but narrows the width to 0.
		fadeOutTweener = lineRenderer.material.DOFade(0f, 0.3f).OnComplete(delegate
		{
			lineRenderer.positionCount = 0;
		});
		SetLineWidth(0f);
	}

	private Color getCurrentWorldColor()
	{
		// Colour comes from the mapColor of the current world and sub-world in the word library.
		return CUtils.ConvertColor(GameLib.Instance.GetWordLib().worldlist[DataManager.Instance.LevelData.CurrentWorld].subworldlist[DataManager.Instance.LevelData.CurrentSubWorld].gameinfo.mapColor);
	}

	public void SetWrongColor()
	{
		// Wrong, valid and exist tween to the world colour, and answer tweens to
		// textPreview.answerColor. Wrong and answer then run FadeOut, while valid and exist run
		// FadeIn. Each call overwrites fadeColorTweener.
		fadeColorTweener = lineRenderer.material.DOColor(getCurrentWorldColor(), 0.1f).OnComplete(FadeOut);
	}

	public void SetAnswerColor()
	{
		fadeColorTweener = lineRenderer.material.DOColor(textPreview.answerColor, 0.1f).OnComplete(FadeOut);
	}

	public void SetValidColor()
	{
		fadeColorTweener = lineRenderer.material.DOColor(getCurrentWorldColor(), 0.1f).OnComplete(FadeIn);
	}

	public void SetExistColor()
	{
		fadeColorTweener = lineRenderer.material.DOColor(getCurrentWorldColor(), 0.1f).OnComplete(FadeIn);
	}

	public void KillTweener()
	{
		// Both fields are nulled as well as killed, so the next press skips the Clear that a
		// pending fade-out would trigger.
		if (fadeOutTweener != null)
		{
			fadeOutTweener.Kill();
			fadeOutTweener = null;
		}
		if (fadeColorTweener != null)
		{
			fadeColorTweener.Kill();
			fadeColorTweener = null;
		}
	}

	private void OnDestroy()
	{
		if (fadeOutTweener != null)
		{
			fadeOutTweener.Kill();
		}
		if (fadeColorTweener != null)
		{
			fadeColorTweener.Kill();
		}
	}
}
