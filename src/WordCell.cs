/*
 * Pairs a grid row and column with a Cell reference.
 */
using UnityEngine;

public class WordCell
{
    public int row;
    public int col;
    public Cell cell;
    public WordCell(int _row, int _col, Cell _cell)
    {
        row = _row;
        col = _col;
        cell = _cell;
    }
}
