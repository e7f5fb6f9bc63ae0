/*
 * Runs from StartApp when local config finishes loading and applies resets based on the time since
 * the saved NearLoginTime. An 8-hour gap clears the video count, a 24-hour gap clears the daily
 * level and offer counters, and a new calendar day increments the login days. Promotion state is
 * then rolled over. Only afterwards is NearLoginTime overwritten with now, so every check compares
 * against the previous login.
 */
using System;
using BetaLog;

/// <summary>
/// 用于玩家每日登录的相关操作
/// </summary>
public class LoginPerDay
{
	/// <summary>
	/// 初始化方法
	/// </summary>
	public static void Init(){

		CUtils.SetPlayerOnToday ();

		// The DayOfYear difference catches a calendar-day change even under 24 hours: a last login
		// at 23:00 and a launch at 01:00 give a nonzero diff but TotalDays below 1.
		int dayDiff = DateTime.Now.DayOfYear - AppFacade.Instance.GetDataManager().PlayerData.NearLoginTime.DayOfYear;
		TimeSpan lastTime = DateTime.Now - AppFacade.Instance.GetDataManager ().PlayerData.NearLoginTime;

		// The checks are independent, so a 30-hour gap meets both the 8-hour and the 24-hour
		// condition.
		if (lastTime.TotalHours >= 8) {
			AppFacade.Instance.GetDataManager ().PlayerData.VideoShowTimes = 0;
		}

		//玩家超过24小时未登录
		if (lastTime.TotalDays >= 1) {
			PlayerLoginPer24Hours ();
		}

		//玩家第二天登录游戏
		if( dayDiff != 0 ){
			PlayerLoginPerDay ();
		}

		PromoteSaleReset ();

		//写入今天的数据
		AppFacade.Instance.GetDataManager ().PlayerData.NearLoginTime = DateTime.Now;

        //本地游戏登录数数，不需要方法在检查
        ReportDataManager.PlayerLogin ();
	}

	/// <summary>
	/// 玩家每日登录第一次的操作
	/// </summary>
	static void PlayerLoginPerDay()
	{
		DataManager dataManager = AppFacade.Instance.GetDataManager();
		// 玩家累计登录天数
		dataManager.PlayerData.LoginDays++;
		//重置facebook显示次数
		dataManager.FireBaseData.FacebookPanelShowTimes = 0;
	
		//不需要判断是否在检查规定时间内，自行检查
		ReportDataManager.PostUser_new ();
	}

	/// <summary>
	/// 玩家超过24小时未登录
	/// </summary>
	static void PlayerLoginPer24Hours()
	{
		//玩家每日完成的关卡数
		AppFacade.Instance.GetDataManager().PlayerData.CompleteLevelPerDay = 0;

		AppFacade.Instance.GetDataManager().PlayerData.IsPopupSpecialOffer = false;

		AppFacade.Instance.GetDataManager().ShopData.PromotePopupTimesPerDay = 0;

		CPlayerPrefs.DeleteKey ("Daily_level_progress");
	}

	/// <summary>
	/// Returns without change if the business config, the current user config or the IAP store is
	/// missing; otherwise it may advance the promotion progress, then starts the subscription
	/// timer.
	/// </summary>
	private static void PromoteSaleReset(){

		if (AppFacade.Instance.GetDataManager ().BusinessData.ConfigData == null) {
			return;
		}

		if (AppFacade.Instance.GetDataManager ().BusinessData.ConfigData.GetCurrentUserConfig () == null) {
			return;
		}

		IapStore store = AppFacade.Instance.GetDataManager ().BusinessData.ConfigData.IapStore;

		if (store == null)
			return;
	
		if (AppFacade.Instance.GetDataManager ().ShopData.LimitSaleIsActive) {

			// Hours since activation minus the offer lifetime gives the hours since the offer
			// expired. For example, activation 50 h ago with a 24 h lifetime gives 26, which
			// resets if the gap time is under 26.
			double time = (DateTime.Now - AppFacade.Instance.GetDataManager ().ShopData.LimitSaleActiveTime).TotalHours - Convert.ToInt32 (store.LimitedOfferExistTime);
			if (time > Convert.ToInt32 (store.LimitedOfferGapTime)) {
				//重置限时促销
				AppFacade.Instance.GetDataManager ().ShopData.PromotePopupTimes = 0;
				AppFacade.Instance.GetDataManager ().ShopData.PromotePopupProgress++;
				AppFacade.Instance.GetDataManager ().ShopData.LimitSaleIsActive = false;
				Log.Info ("限时促销超时，重置.");

				if (ConsoleManager._instacne.UseTestURL) {
					Toast.instance.ShowMessage ("限时促销超时，重置限时促销，弹版进度+1.", 1.5f, ToastPositionEnum.low, 35);
				}
			}

		} else {

			// Counts whole days since the last payment time; once SpecialOfferChangeAfterDays is
			// reached, the reset also sets that time to now, restarting the count.
			int days = (DateTime.Now - AppFacade.Instance.GetDataManager ().BusinessData.PreviousPayMoneyTime).Days;

			if( days >= Convert.ToInt32 (store.SpecialOfferChangeAfterDays) ){
				//重置弹框促销
				AppFacade.Instance.GetDataManager ().ShopData.PromotePopupTimes = 0;
				AppFacade.Instance.GetDataManager ().ShopData.PromotePopupProgress++;

				AppFacade.Instance.GetDataManager ().BusinessData.PreviousPayMoneyTime = DateTime.Now;
				Log.Info ("非限时弹版促销超时，重置.");

				if (ConsoleManager._instacne.UseTestURL) {
					Toast.instance.ShowMessage ("非限时弹版促销超时，重置非限时促销，弹版进度+1.", 1.5f, ToastPositionEnum.low, 35);
				}
			}
		}

		// Reached on every path past the null checks, whether or not a reset happened.
		PromoteController.Instance.BeginSubscriptionTimer ();
	}
}
