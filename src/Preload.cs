/*
 * Seeds default PlayerPrefs values and a user ID, then grants a one-time hint reward per version
 * ID. Called on each launch from StartApp, it writes each key only if the key is absent, so
 * repeated runs leave existing values alone.
 */
using UnityEngine;

/// <summary>
/// 预先加载类
/// <para>第一次安装游戏的时候运行</para>
/// </summary>
public class Preload  {

	public static void Init(){

		KeyPreload ();
		DataPreOperation ();
	}

	/// <summary>
	/// 预先加载value类型数据
	/// </summary>
	static void KeyPreload(){
		if (!CPlayerPrefs.HasKey ("All_PlayerScore")) {
			CPlayerPrefs.SetInt ("All_PlayerScore", 0);
		}

        if (!CPlayerPrefs.HasKey ("noviceguidance_firstlevel")) {
			CPlayerPrefs.SetBool ("noviceguidance_firstlevel", false);
		}

		if (!CPlayerPrefs.HasKey ("passlevel_day_average")) {
			CPlayerPrefs.SetInt ("passlevel_day_average", 0);
		}

		if (!CPlayerPrefs.HasKey ("passlevel_day1")) {
			CPlayerPrefs.SetInt ("passlevel_day1", 0);
		}

		if (!CPlayerPrefs.HasKey ("Playerscore")) {
			CPlayerPrefs.SetInt ("Playerscore", 0);
		}

        // A user ID is assigned only when the stored one is empty, using the device identifier.
        if (CUtils.GetUserID ().Length == 0) {
			CUtils.SetUserID (SystemInfo.deviceUniqueIdentifier);
		}
	}

	/// <summary>
	/// 预先加载数据的一些逻辑操作
	/// </summary>
	static void DataPreOperation(){
		// The version is stored with the reward, so a new IronSourceAgent version ID re-arms it: a
		// mismatch clears the given flag, and two hints are granted once per version.
		if (CPlayerPrefs.GetString ("give_update_reward_version") != IronSourceAgent.GetVersionId ()) {
			CPlayerPrefs.SetBool ("give_update_reward", false);
		}
		if (!CPlayerPrefs.GetBool ("give_update_reward", false)) {
			GiveUpdateReward ();
		}
	}

	private static void GiveUpdateReward(){
		AppFacade.Instance.GetDataManager ().SkillData.AddSpecificHintCount (2);
		CPlayerPrefs.SetString ("give_update_reward_version", IronSourceAgent.GetVersionId ());
		CPlayerPrefs.SetBool ("give_update_reward", true);
	}
}
