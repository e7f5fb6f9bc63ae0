/*
 * Hides the butterfly and reveals up to two randomly chosen cells from GetCellsHad that are not
 * yet shown, calling SetShown(0) and Animate on each.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class ButterFly : MonoBehaviour
{
    [HideInInspector]
    public Cell AttachedCell;

    int disAppear = 2;

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void ButterFlyAct(BaseGame baseGame)
    {
        SetActive(false);
        List<Cell> cells = new List<Cell>();
        foreach (Cell cell in baseGame.GetCellsHad())
        {
            if (!cell.isShown)
            {
                cells.Add(cell);
            }
        }

        for (int i = 0; i < 2 && cells.Count > 0; i++) 
        {
            int n = Random.Range(0, cells.Count);
            cells[n].SetShown(0);
            cells[n].Animate();
            // Removing the pick keeps the two cells distinct, and fewer hidden cells mean fewer
            // reveals.
            cells.RemoveAt(n);
        }
    }

}
