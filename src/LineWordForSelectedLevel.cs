using UnityEngine;

/// <summary>
/// One answer word of the small crossword drawn on a level button (LevelButtonNew): a row of empty
/// cells, across or down, sized from cellSize.
/// </summary>
public class LineWordForSelectedLevel : MonoBehaviour
{
    public bool isHorizontal;
    public int firstRow;
    public int firstCol;
    public string answer;
    public float cellSize;
    public float lineWidth;

    public GameObject cellPrefab;

    /// <summary>
    /// The word's length in cells plus 2% of a cell for each gap, as LevelButtonNew spaces its grid.
    /// </summary>
    public void SetLineWidth()
    {
        lineWidth = answer.Length * cellSize + (answer.Length - 1) * cellSize * 0.02f;
    }

    public void Build()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            GameObject cell = Instantiate(cellPrefab, transform);
            float offset = i * cellSize * 1.02f;
            cell.transform.localPosition = isHorizontal ? new Vector3(offset, 0, 0) : new Vector3(0, -offset, 0);
            cell.GetComponent<RectTransform>().sizeDelta = new Vector2(cellSize, cellSize);
        }
    }
}
