/*
 * Calls Java methods by name on UnityPlayer.currentActivity, looking the activity up again on each
 * call. The calls are an init with an app id and secret, a score update passed as a string, and
 * three ShowRank overloads. The activity must define SSWInit, SSWUpdateScore and SSWShowRank with
 * matching argument lists.
 */
using UnityEngine;

public class SSWPlatform
{
	public static void InitSSW(string appid, string secret)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("SSWInit", appid, secret);
	}

	public static void ReportScore(string score)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("SSWUpdateScore", score);
	}

	public static void ShowRank()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("SSWShowRank");
	}

	/// <summary>
	/// The overloads differ only in the arguments they forward. The Java side resolves SSWShowRank
	/// by argument types: none, a boolean, or a boolean and a String.
	/// </summary>
	public static void ShowRank(bool order)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("SSWShowRank", order);
	}

	public static void ShowRank(bool order, string mode)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("SSWShowRank", order, mode);
	}
}
