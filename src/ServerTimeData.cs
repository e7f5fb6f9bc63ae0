/// <summary>
/// 服务器时间：{ "data": { "time": "unix秒" } }
/// </summary>
public class ServerTimeData
{
    public ServerTime data;

    public class ServerTime
    {
        public string time;
    }
}
