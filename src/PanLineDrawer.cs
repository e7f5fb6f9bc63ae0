using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 转盘连线：按住拖过字母把它们连成单词，松开时交给关卡检查
/// <para>Dragging back onto the letter before the last one drops the last one; a letter is used at
/// most once. PlayWord takes a typed word the way a drag over its letters would. Input is ignored
/// while canControl is off (specific hint, bonus reward, level finished) or a dialog shows.</para>
/// </summary>
public class PanLineDrawer : MonoBehaviour
{
    public Pan pan;
    public TextPreview textPreview;
    public LineRenderer lineRenderer;
    public float RADIUS = 40f;
    public bool canControl = true;

    private List<int> currentIndexes = new List<int>();
    private List<int> submittedIndexes = new List<int>();

    private bool CanInput
    {
        get
        {
            return canControl && pan.letters.Count > 0
                && !(DialogController.instance && DialogController.instance.IsDialogShowing());
        }
    }

    private void Update()
    {
        if (!CanInput)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            ClearSelection();
            textPreview.SetActive(true);
            textPreview.FadeIn();
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            int nearest = GetNearestLetter(point);
            if (Vector3.Distance(pan.letters[nearest].transform.position, point) < RADIUS)
            {
                if (currentIndexes.Count >= 2 && currentIndexes[currentIndexes.Count - 2] == nearest)
                {
                    UnselectLast();
                }
                else if (!currentIndexes.Contains(nearest))
                {
                    Select(nearest);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Submit();
        }
    }

    /// <summary>
    /// Selects the word's letters in order and submits it, as a drag over them would. A word the
    /// pan's letters cannot make is dropped, as no drag could make it.
    /// </summary>
    public void PlayWord(string word)
    {
        if (!CanInput)
        {
            return;
        }
        ClearSelection();
        foreach (char c in word.Trim().ToUpper())
        {
            int index = -1;
            for (int i = 0; i < pan.letters.Count; i++)
            {
                if (pan.letters[i].letter == c.ToString() && !currentIndexes.Contains(i))
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                ClearSelection();
                return;
            }
            Select(index);
        }
        Submit();
    }

    private void Select(int index)
    {
        currentIndexes.Add(index);
        pan.letters[index].IsSelected(true);
        Sound.instance.Play(Sound.Others.ClickLetter);
        textPreview.SetIndexes(currentIndexes);
        DrawLine();
    }

    private void UnselectLast()
    {
        int last = currentIndexes[currentIndexes.Count - 1];
        pan.letters[last].IsSelected(false);
        currentIndexes.RemoveAt(currentIndexes.Count - 1);
        textPreview.SetIndexes(currentIndexes);
        DrawLine();
    }

    /// <summary>
    /// Two letters or more go to the level as a word; a single letter is only let go.
    /// </summary>
    private void Submit()
    {
        string word = textPreview.GetText();
        submittedIndexes = new List<int>(currentIndexes);
        ClearSelection();
        if (submittedIndexes.Count > 1)
        {
            LevelMaster.instance.gamePtr.AnswerCheckList(word);
        }
        Timer.Schedule(this, 0.5f, () =>
        {
            if (currentIndexes.Count == 0)
            {
                textPreview.SetText(string.Empty);
            }
        });
    }

    private void ClearSelection()
    {
        foreach (int index in currentIndexes)
        {
            pan.letters[index].IsSelected(false);
        }
        currentIndexes.Clear();
        pan.HideFakeImage();
        lineRenderer.positionCount = 0;
    }

    private void DrawLine()
    {
        lineRenderer.positionCount = currentIndexes.Count;
        for (int i = 0; i < currentIndexes.Count; i++)
        {
            lineRenderer.SetPosition(i, pan.letters[currentIndexes[i]].transform.position);
        }
    }

    private int GetNearestLetter(Vector3 point)
    {
        int nearest = 0;
        float distance = float.MaxValue;
        for (int i = 0; i < pan.letters.Count; i++)
        {
            float d = Vector3.Distance(point, pan.letters[i].transform.position);
            if (d < distance)
            {
                distance = d;
                nearest = i;
            }
        }
        return nearest;
    }

    #region 答案反馈

    public void OnRightAnswer()
    {
        foreach (int index in submittedIndexes)
        {
            pan.letters[index].RightLettersEffect();
        }
    }

    public void OnWrongAnswer()
    {
        foreach (int index in submittedIndexes)
        {
            pan.letters[index].WrongLettersEffect();
        }
    }

    public void OnExistAnswer()
    {
        OnWrongAnswer();
    }

    #endregion
}
