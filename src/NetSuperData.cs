/// <summary>
/// 服务器下发的在线配置地址：{ "data": { "initUrl": "..." } }
/// </summary>
public class NetSuperData
{
    public NetSuperUrl data;

    public class NetSuperUrl
    {
        public string initUrl;
    }
}
