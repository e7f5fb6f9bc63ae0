/// <summary>
/// 上报单词用的数据，DataManager 按需创建；代码里不读它的字段
/// </summary>
public class ReportWordData
{
}
