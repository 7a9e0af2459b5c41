/*
 * Passes share setup and share requests to Java methods on the current activity.
 */
using UnityEngine;

public class SocialSdkController {
	public static void InitSocial(string umengAppKey, string title, string content, string url, bool useWeixin)
	{	
		// Call's params array takes this object[] as the argument list. initShare therefore gets
		// seven arguments: key, title, content, url, the weixin flag and two constant true values.
		object[] strs = new object[] {umengAppKey, title, content, url, useWeixin, true, true};
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("initShare", strs);
	}

	public static void OpenShare(string shareContent)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// A string[] converts to object[], so this array becomes the argument list itself and
		// openShare receives a single String.
		currentActivity.Call ("openShare", new string[]{shareContent});
	}
}
