/*
 * Wraps the Java class com.umeng.analytics.game.UMGameAgent in static calls. A nested holder's
 * static constructor creates the class handle and stores the current activity the first time Agent
 * or Context is read. InitUmeng sets the shared channel and then calls init and startLevel. The
 * lifecycle wrappers pass the stored activity along with each event.
 */
using UnityEngine;
using UMGameAnalyticsLibForAndroid;

public class UmengController
{
	public static string channel = null;

	public static void InitUmeng(string appkey)
	{
		// channel is static and shared. It stays null until InitUmeng runs, and EasySDK passes it
		// to onResume afterwards.
		channel = "fenrevik";

		UMGameAgentInit();
		Agent.CallStatic("startLevel","Game");
	}


	public static void UmengFeedBack()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("ShowFeedback");
	}

	
	protected static AndroidJavaClass Agent
	{
		get { return SingletonHolder.instance_mobclick; }
	}
	
	protected static AndroidJavaObject Context
	{
		get { return SingletonHolder.instance_context; }
	}

	/// <summary>
	/// The static constructor runs once, on first access. The UnityPlayer class handle is disposed
	/// by the using block, while the activity reference is kept for later calls.
	/// </summary>
	private static class SingletonHolder
	{
		public static AndroidJavaClass instance_mobclick;
		public static AndroidJavaObject instance_context;
		
		static SingletonHolder()
		{   
			instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
			UMGameAnalyticsTool.Init(instance_mobclick);
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}
	
	public static void UMGameAgentInit()
	{
		Agent.CallStatic("init",Context);
	}
	
	//友盟统计
	public static void onResume()
	{
		Agent.CallStatic("onResume",Context);
	}
	public static void onResume(string appkey, string channelId)
	{
		Agent.CallStatic("onResume",Context,appkey,channelId);
		
	}
	public static void onPause()
	{
		Agent.CallStatic("onPause",Context);
	}
	public static void onKillProcess()
	{
		Agent.CallStatic("onKillProcess",Context);

	}
}
