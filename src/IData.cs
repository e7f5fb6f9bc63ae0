/// <summary>
/// 数据类接口：DataManager 创建后调用 Initilize，从 CPlayerPrefs 读出字段
/// </summary>
public interface IData
{
    void Initilize();
}
