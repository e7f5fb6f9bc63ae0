/// <summary>
/// 玩家每次登入游戏的时候执行的操作
/// </summary>
public class LoginPerTime{

	/// <summary>
	/// Runs from StartApp on each launch after local config loads: it counts the open and uploads
	/// rank info, passing false to UpLoadInfos.
	/// </summary>
	public static void Init () {
        // 数数服务器的玩家每次登录游戏
        ReportDataManager.TaggingPlayerPerLogin ();
		AppFacade.Instance.GetDataManager ().PlayerData.PlaerOpenGameTimes ++;

		AppFacade.Instance.GetDataManager ().RankData.UpLoadInfos (false); //每次打开游戏上传数据
	}
	
}
