/// <summary>
/// 本地背景特效列表，DataManager 只保存它；代码里不读它的字段
/// </summary>
public class LocalBackgroundEffectList
{
}
