using System.Collections.Generic;

/// <summary>
/// Crossword layout of one level: each answer with the grid cell of its first letter, in the same
/// order as the level's answer list.
/// </summary>
public class AnswerLayout
{
    public List<AnswerInfo> data;

    /// <summary>
    /// Rows the grid needs: a vertical word of 4 letters starting on row 2 needs 6.
    /// </summary>
    public int GetMaxRow()
    {
        int maxRow = 0;
        foreach (AnswerInfo info in data)
        {
            int end = info.isHorizontal == 1 ? info.firstLetterRow + 1 : info.firstLetterRow + info.answer.Length;
            if (end > maxRow)
            {
                maxRow = end;
            }
        }
        return maxRow;
    }

    public int GetMaxCol()
    {
        int maxCol = 0;
        foreach (AnswerInfo info in data)
        {
            int end = info.isHorizontal == 1 ? info.firstLetterCol + info.answer.Length : info.firstLetterCol + 1;
            if (end > maxCol)
            {
                maxCol = end;
            }
        }
        return maxCol;
    }
}
