/// <summary>
/// AppsFlyer 归因回调的 JSON
/// </summary>
public class AFConversionEntity
{
    public string campaign;
    public string campaign_id;
    public string af_c_id;
    public string af_status;
}
