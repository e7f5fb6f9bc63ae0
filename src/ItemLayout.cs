/// <summary>
/// Plain records that list grid items, each with a type, a row and a column.
/// </summary>
public class ItemLayout
{
    public ItemInfo[] itemDataList;
}

public class ItemInfo
{
    public int type;
    public int row;
    public int col;
}
