/// <summary>
/// Plain record of one answer word, its direction flag and its first-letter grid cell.
/// </summary>
public class AnswerInfo
{
    public string answer;
    public int isHorizontal;
    public int firstLetterRow;
    public int firstLetterCol;
}
