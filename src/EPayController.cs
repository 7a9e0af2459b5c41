/*
 * Forwards payment setup and orders to Java methods on UnityPlayer.currentActivity, which it looks
 * up again on every call. InitEPay passes two object and method name pairs for success and
 * failure, and EPayOrder passes only the pay code.
 */
using UnityEngine;

public class EPayController {

	public static void InitEPay(string succobject, string succmethod,string failobject,string failmethod)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("Unity_Init",succobject,succmethod,failobject,failmethod);

	}
	
	public static void EPayOrder(string paycode)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("Unity_Pay",paycode);
		
	}
}
