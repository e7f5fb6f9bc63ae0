/// <summary>
/// 服务器配置的外层：{ "data": IronSourceData }
/// </summary>
public class IronSourceEntity
{
    public IronSourceData data;
}
