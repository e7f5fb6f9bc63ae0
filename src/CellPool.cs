using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pre-creates 100 cells and hands them out; when empty, GetCell instantiates extra cells that are
/// never put back into the list.
/// </summary>
public class CellPool : MonoBehaviour
{
    //已初始化但未被使用的Cell列表
    public List<Cell> unUsedCellList;

    public Cell cellPrefab;

    private void Awake()
    {
        InitCells();
    }

    private void InitCells()
    {
        Cell cell;
        for (int i = 0; i < 100; i++)
        {
            cell = Instantiate(cellPrefab);
            // Cells are parked under the first child; false keeps their local layout instead of
            // world position.
            cell.transform.SetParent(transform.GetChild(0),false);
            unUsedCellList.Add(cell);
        }
    }

    /// <summary>
    /// Get Cell From List
    /// </summary>
    /// <returns>Return cell from list or a new instance</returns>
    public Cell GetCell()
    {
        if (unUsedCellList.Count > 0)
        {
            Cell cell = unUsedCellList[0];
            // Taken out of the list so the same cell is never handed out twice.
            unUsedCellList.Remove(cell);
            return cell;
        }

        return InitCell();
    }

    private Cell InitCell()
    {
        return Instantiate(cellPrefab);
    }

    /// <summary>
    /// Destroy All Not Used Cell
    /// </summary>
    public void DeleteUnUsedCell()
    {
        // The list keeps the destroyed entries, so GetCell must not be called after this.
        foreach (Cell cell in unUsedCellList)
        {
            Destroy(cell.gameObject);
        }
    }
}
