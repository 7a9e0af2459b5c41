/*
 * A single persistent MonoBehaviour connects game code to native analytics, sharing and billing.
 * Awake keeps the first instance across scene loads and destroys any later copies. Start sets up
 * analytics and sharing, and the pause and quit callbacks forward lifecycle events to analytics.
 * The static Call* methods go through the stored instance to share, send feedback or place an
 * order with CmBillingAndroid. OnBillingResult parses a result string and unlocks levels or adds
 * keys for each pay code. SSWSdkConfig copies the inspector fields into the platform config files.
 */
using UMGameAnalyticsLibForAndroid;
using System.Runtime.InteropServices;
using UnityEngine;

public class EasySDK: MonoBehaviour {
	private static EasySDK instance;

	/// <summary>
	/// Resolves the instance lazily, in order: the cached field, then an existing component found
	/// in the scene, then a new GameObject named EasySDK. The static Call* methods read the field
	/// directly rather than this property.
	/// </summary>
	public static EasySDK Instance {
		get {
			if (instance == null) 
			{
				instance = FindObjectOfType (typeof(EasySDK)) as EasySDK;
				if (instance == null) 
				{
					GameObject go = new GameObject ("EasySDK");
					instance = go.AddComponent<EasySDK> ();
				}
			}
			return instance;
		}
	}
	

	public Texture2D shareimg;
	
	public GameObject andGameObject;

	public GameObject endGameObj;
    public GameObject choseLevel;
    [DllImport("__Internal")]
	public static extern void _umengShare(string shareContent);

	[DllImport("__Internal")]
	public static extern void _umengFeedBack();

	[DllImport("__Internal")]
	public static extern void _initAds (int adsPoint); 
	
	[DllImport("__Internal")]
	public static extern void _showAds (); 
	
	[DllImport("__Internal")]
	public static extern void _hideAds (); 

	public string umengAppKey = "YOUR_UMENG_APPKEY";

	public bool useWeixin = true;

	public string weixinAppId="YOUR_WEIXIN_APPID";

	public string weixinAppSecret="YOUR_WEIXIN_APPSECRET";

	public string qqAppId="YOUR_QQ_APPID";

	public string qqAppSecret="YOUR_QQ_APPSECRET";

	public string shareTitle = "分享标题";

	private string shareContent = "分享内容";

	public string shareUrl = "http://www.baidu.com";

	private string adsMogoKey = "YOUR_ADSMOGO_KEY";

	public string andGameResult="OnBillingResult";

    void Awake()
	{
		Debug.Log ("awake+++++++EasySDK");
		// The first instance is kept across scene loads and starts billing once. A later copy,
		// such as one placed in a reloaded scene, destroys itself so that only one set of SDK
		// callbacks exists.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
            CmBillingAndroid.Instance.InitializeApp();
        } else if( instance != this )
		{
			Destroy( gameObject );
			return;
		}



	}

	/// <summary>
	/// Order matters here. InitUmeng sets UmengController.channel, which the following onResume
	/// passes on. Sharing is set up next, and then the music state is read from billing.
	/// </summary>
	void Start()
	{
		//初始化友盟
		UmengController.InitUmeng (umengAppKey);

		//包含应用存活期和Session_id
		UmengController.onResume (umengAppKey, UmengController.channel);

		//集成友盟的分享接口
		//参数1:友盟AppKey；参数2:分享标题;参数3:分享内容；参数4:点击分享后跳到的Url连接;参数5:bool:wether you use weixin in Android;
		SocialSdkController.InitSocial (umengAppKey, shareTitle, shareContent, shareUrl, useWeixin);

        CheckGameBackgroundMusic();
	}

	/// <summary>
	/// Each pause calls onPause, and each resume calls onResume with the same key and channel that
	/// Start used.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if (isPause) 
		{
			UmengController.onPause ();
		} else 
		{
			UmengController.onResume (umengAppKey, UmengController.channel);
		}
	}

	void OnApplicationQuit()
	{
		UmengController.onKillProcess ();
	}

	void UmengShare(string shareContent)
	{
		SocialSdkController.OpenShare (shareContent);
	}
	
	void UmengFeedBack()
	{
		UmengController.UmengFeedBack ();
	}

	//AndGame
	void AndGamePayOrder(string paycode,bool isReapt = false)
	{
		// If andGameObject is unassigned, the order is dropped without notice. Its name and
		// andGameResult tell the billing layer which object and method receive the result string.
		if (andGameObject) {
			CmBillingAndroid.Instance.DoBilling (true, isReapt, paycode, string.Empty, andGameObject.name, andGameResult);
		}
	}

	//在游戏里调用此接口，分享字段的赋值可以放在其他地方，只要确保游戏调用此接口前赋值就好
	public static void CallShare(string shareContent)
	{
		instance.UmengShare(shareContent);
	}

	public static void CallFeedBack()
	{
		instance.UmengFeedBack();
	}

	public static void CallInitAds(int adsPoint)
	{
	}

	public static void CallShowAds()
	{
	}

	public static void CallHideAds()
	{
	}
	/// <summary>
	/// 配置相关参数接口,params "Landscape"：横屏，"AutoRotation":横屏 "Portrait":竖屏
	/// </summary>
	public void SSWSdkConfig(string orientationStr)
	{
		// Both platforms' files are rewritten on each call, whatever platform is running.
		// orientationStr only affects the Android manifest.
		SDKUtil.AndriodConfig (shareimg, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, orientationStr);
		SDKUtil.IOSConfig (umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey);
	}

	public void ShareCallBack()
	{
		Debug.Log ("UnityShareCallBack");
	}
	////////////////////////////////// EPay////////

	public static void CallPay(string paycode,bool isReapt = false)
	{
		instance.AndGamePayOrder(paycode,isReapt);
	}


	//AndGame 支付回调
	void OnBillingResult(string result)
	{
		// The result is split on '|' into a pay code and a status. For example, "003|1" is a
		// successful 003 order that adds 11 keys, while status 2 or 3 changes nothing.
		Debug.Log("BillingResult="+result);
		string[] strs=result.Split('|');
		switch (strs[1]) {
		//支付成功
		case "1":
			if(strs[0].Equals("001"))
			{
					// Code 001 unlocks the level after GlobelData.levelInGame and then sends
					// BtnClick_NextLevel to endGameObj.
					PersistenceData.UnLockedLevel(GlobelData.levelInGame + 1);
					endGameObj.SendMessage("BtnClick_NextLevel");
			}
			if(strs[0].Equals("002"))
			{
				PersistenceData.NumberOfKey++;
			}
			if(strs[0].Equals("003"))
			{
                    PersistenceData.NumberOfKey +=11;
			}
			if(strs[0].Equals("004"))
			{
                    PersistenceData.NumberOfKey += 23;
            }
			if(strs[0].Equals("005"))
			{
                    PersistenceData.NumberOfKey += 35;
            }
			if(strs[0].Equals("006"))
			{
                    PersistenceData.NumberOfKey += 48;
            }
			if(strs[0].Equals("007"))
			{
                    PersistenceData.NumberOfKey += 61;
            }
			if(strs[0].Equals("008"))
			{
                    PersistenceData.NumberOfKey += 75;
            }
			if(strs[0].Equals("009"))
			{
                    PersistenceData.NumberOfKey += 110;
            }
			if(strs[0].Equals("010"))
			{
				Debug.Log("unlock");
				// Code 010 unlocks levels 1 through 24, because the loop stops before 25.
				for(int i=1;i<25;i++)
				{
					
					PersistenceData.UnLockedLevel(i);
				}
                // Deactivating and then reactivating choseLevel fires OnDisable and OnEnable on
                // its components, so they can read the new unlock state.
                choseLevel.SetActive(false);
                choseLevel.SetActive(true);
			}
			break;
			//支付交易失败
		case "2":
			break;
			//支付取消
		case "3":
			break;
		default:
			break;
			
		}

	}
	#region 游戏支付之前调用,监听游戏音乐的状态
	static	public void CheckGameBackgroundMusic()
	{
		// Copies the billing layer's music setting into GlobelData.canPlayMusic and pauses the
		// global AudioListener when music is off.
		if(CmBillingAndroid.Instance.IsMusicEnabled()) //背景音乐是开启的
		{
			Debug.Log("IsMusicEnabled=true");
			GlobelData.canPlayMusic=true;
			AudioListener.pause=false;
		}
		else  //背景音乐是关闭的
		{
			Debug.Log("IsMusicEnabled=false");
			GlobelData.canPlayMusic=false;
			AudioListener.pause=true;
		}
	}
    #endregion
    void Update()
    {
        // On Android the Back key arrives as KeyCode.Escape, and pressing it hands exiting over to
        // the billing layer's exit UI.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                //退出游戏
                CmBillingAndroid.Instance.ExitWithUI();
            }
        }

    }
}
