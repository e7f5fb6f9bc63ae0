/*
 * Shared enums for activities, redeem codes, dialog display modes, blur states, combo grades and
 * async task states, plus a Utils class whose two static helpers compute a daily level index from
 * a date and read a sub-world's level count from the loaded word data.
 */
using UnityEngine;

public enum ActivityEnum
{
    Combo,
    Coin,
    Level,
    Rank,
}
public enum CodeType
{
    coins,
}
public enum DialogShow
{
    DONT_SHOW_IF_OTHERS_SHOWING,
    REPLACE_CURRENT,
    STACK,
    SHOW_PREVIOUS,
    OVER_CURRENT
}
public enum BlurType
{
    Blur,
    DisBlur,
    BlurAtOnce,
    DisBlurAtOnce,
}
public enum ComboTypeName
{
    Good,
    Great,
    Excellent,
    Amazing,
    Unbelievable,
    Outstanding
}
public enum AsyncTaskState
{
    none,
    start,
    waiting,
    done,
    fail
}
namespace Bravivio
{
    /// <summary>
    /// 通用工具库
    /// </summary>
    public class Utils
    {
        public static int GetDailyNumLevels(System.DateTime dateTime)
        {
            // Takes the whole days between the given date and a fixed reference day, then mod 100
            // and clamps to 0..99. The clamp matters for dates before the reference: C# keeps the
            // sign of the remainder, so -3 % 100 is -3, which clamps to 0.
            int num = Mathf.Clamp((dateTime - (new System.DateTime(2017, 6, 14))).Days % 100, 0, 99);
            BetaLog.Log.Info(num);    //for daliy test
            return num;
        }

        //获取大关卡关卡数
        public static int GetNumLevels(int world, int subWorld)
        {
            // worldlist and subworldlist are indexed directly, so an out-of-range world or
            // subWorld throws before the null check. Only a missing gameinfo returns 0.
            GameInfo gameInfo = AppFacade.Instance.GetDataManager().WordData.WordInfo.worldlist[world].subworldlist[subWorld].gameinfo;
            if (gameInfo != null)
            {
                // levelCount is stored as text. int.Parse throws on non-numeric or empty text.
                int numLevels = int.Parse(gameInfo.levelCount);
                return numLevels;
            }
            return 0;
        }
    }
}
