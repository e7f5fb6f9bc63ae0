/// <summary>
/// 邮箱收集数据，DataManager 启动时创建；代码里不读它的字段
/// </summary>
public class GatherData
{
    public void Init()
    {
    }
}
