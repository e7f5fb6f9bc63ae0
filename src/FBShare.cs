/*
 * Asks the current Android Unity activity, through JNI, to run its FBShareWithTag method with the
 * score and level strings.
 */
using UnityEngine;

public static class FBShare
{
	public static  void ShareBrag(string score,string level)
	{
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("FBShareWithTag", score, level);
            }
        }
    }
}
