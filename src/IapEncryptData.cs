/// <summary>
/// iap加密配置（config/iapencrypt）。BusinessConfigManager 读入后保存在 DataManager，代码里不读它的字段
/// </summary>
public class IapEncryptData
{
}
