/// <summary>
/// 提示种类：决定字母飞入格子时的特效
/// </summary>
public enum HintType
{
    NormalHint,
    MultiHint,
    SpecificHint
}
