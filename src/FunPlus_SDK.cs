/*
 * Connects the game to the Funplus SDK: it installs the SDK, logs the player in, starts the
 * payment helper, and receives account, payment and SDK callbacks. A login may be requested before
 * installation finishes; loginEX records the request in _SdkLoging and returns, and
 * OnSdkInstallSuccess replays it. Each login success starts the payment helper, whose
 * OnInitializeSuccess copies the store's products into Game.PayMsg.payItemList and applies
 * SdkforWin's pending condition and buy-limit lists once. isLogOut, set when the user center
 * closes in the city scene, makes the next login success rebind and re-login instead of sending a
 * fresh login.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Funplus; 

public class FunPlus_SDK : MonoBehaviour, FunplusAccount.IDelegate, FunplusPayment.IDelegate, FunplusSdk.IDelegate
{
	/// <summary>
	/// Set in Awake, so Instance is null until this component has woken.
	/// </summary>
	private static FunPlus_SDK _instance;
	
	//fun plus是否初始化成功
	
	public bool _SdkIsInstall;
	
	//是否要自动登陆
	public bool _SdkLoging;
	
	public string ObjName;
	private void Awake()
	{	
		_instance = this;
	}

    public static FunPlus_SDK Instance
    {
        get { return _instance; }
	}
    
    /// <summary>
    /// Static flag; set by OnCloseUserCenter in the city scene and cleared after every login
    /// success.
    /// </summary>
    public static bool isLogOut = false;
    private long currTime;
    private string currUrl;
    private int requestInt;
    
	//---SDK初始化---BEGIN
    public void InitSdk()
    {
		GUIDebugger.AddDebugString ("funplus_sdk_Start");

        // The delegate is set before Install so the install success and error callbacks reach this
        // object.
        FunplusSdk.Instance.SetDelegate(this).Install("YOUR_APP_ID", "YOUR_APP_KEY", "production");
    }
//---SDK初始化---END
    
    public static bool isPayUsed = true;
	//	国际服支付需要初始化，添加支付初始化函数
    public void initPayMent()
    {
		Debug.Log("*******************初始化支付环境*************************");
        // Registers this object for the payment callbacks before starting the helper.
        FunplusPayment.Instance.SetDelegate(this).StartHelper();
    }

  

    
    
    //读取国际服账号系统字段
    void FunplusAccount.IDelegate.OnOpenSession(bool isLoggedIn)
    {
		GameDebug.Log("OnOpenSession","MyDebug=");
        // With no active session an express login starts and 11 is posted to GameFps; an existing
        // session needs nothing here.
        if (!isLoggedIn)
        {
			FunplusAccount.GetInstance().Login(FunplusAccountType.FPAccountTypeExpress);
			GameFps.GetInstance().logPost(11);
        }
    }
    
	//---账号SDK回调函数---BEGIN
    void FunplusAccount.IDelegate.OnLoginSuccess(FunplusSession session)
    {
		Debug.Log(string.Concat(new object[]
		    {
    		"登陆方式为："
		    , ((Enum)session.GetAccountType()).ToString()
		    ,"     isLogOut = ",isLogOut}));
		// After a user-center close, the new session is sent as bind info and the game re-logs in;
		// otherwise the session's fpid and key go to the server with 3 as the last argument.
		if (isLogOut)
		{
			SendBindInfo(session);
			Game.ReAccountLoginAfterUpdate();
		}
		else
		{
		GameDebug.Log("OnLoginSuccess","MyDebug=");
			LittleLoading.Close();
			GameSendMsg.loginEX(session.GetFpid(),session.GetSessionKey(), 3);
		}
		
		// Payment restarts after every login success, and clearing _SdkLoging stops a later
		// install callback from logging in again.
		initPayMent();
		
		_SdkLoging = false;
		isLogOut = false;
    }

    void FunplusAccount.IDelegate.OnLoginError(FunplusError error)
    {
		Debug.Log (error.GetErrorMsg ());
		Debug.Log (error.GetErrorCode ());
		Debug.Log (error.GetErrorLocalizedMsg ());
		// Restarts the login flow through Game and posts the error code and message to GameFps.
		Game.ReLoginAfterUpdate();
		GameFps.GetInstance().logPost("10"+ "  error : (" + error.ErrorCode + ")" + error.ErrorMsg);
    }

    void FunplusAccount.IDelegate.OnCloseUserCenter()
    {
        Debug.Log("退出SDK的用户中心！");

        // Only a user-center close in the city scene marks the next login as a re-login.
        if(Singleton<Game>.Instance.IsCityScene)
        {
            isLogOut = true;
        }
    }

    void FunplusAccount.IDelegate.OnBindAccountSuccess(FunplusSession session)
    {
            SendBindInfo(session);
		//接入sdk时调用，绑定账户后调用上述方法，参数值起始于1，如果是绑定SNID的话有几个值传几，
		//如果是绑定email的话最后一个值是3，如果没有绑定任何账号则传0
    }

    /// <summary>
    /// Binds the session's account type on the server: 1 Google, 2 Facebook, 3 email, 99 other.
    /// </summary>
    void SendBindInfo(FunplusSession session)
    {
			switch(session.GetAccountType())
	        {
		        case FunplusAccountType.FPAccountTypeGooglePlus:
					GameSendMsg.C2SSendBindInfo(1);
		        break;
		        case FunplusAccountType.FPAccountTypeFacebook:
					GameSendMsg.C2SSendBindInfo(2);
		        break;
		        case FunplusAccountType.FPAccountTypeEmail:
					GameSendMsg.C2SSendBindInfo(3);
		        break;
		        default:
					GameSendMsg.C2SSendBindInfo(99);
		        break;
	        }
    }

    void FunplusAccount.IDelegate.OnBindAccountError(FunplusError error)
    {
    }

    void FunplusAccount.IDelegate.OnLogout()
    {
    }
//---账号SDK回调函数---END


//---账号SDK使用封装---BEGIN
    //账号SDK的登陆方法

    public void loginEX()
    {
		// The request is recorded before the install check, so a call made before installation is
		// retried by OnSdkInstallSuccess.
		_SdkLoging = true;
		if(!_SdkIsInstall)
		{
			return;
		}
		
		//RUM伪数据，测试用
		currTime = DateTime.Now.Ticks/10000;
		currUrl = "FunplusSdkServer";
		
		GameDebug.Log("loginEX","MyDebug=");
		GameFps GameFps = GameFps.GetInstance();
		if(GameFps != null)
		{
			GameFps.logPost(10);
		}
		// An existing session is reused directly: 11 and 12 are posted, and the server login and
		// payment start happen with no SDK login callback.
		if(FunplusAccount.GetInstance().IsUserLoggedIn() == true)
		{
			LittleLoading.Close();
			if(GameFps != null)
			{
			    GameFps.GetInstance().logPost(11);
			}
			if(GameFps != null)
		    {
			    GameFps.GetInstance().logPost(12);
		    }
			GameSendMsg.loginEX(FunplusAccount.GetInstance().GetSession().GetFpid(), FunplusAccount.GetInstance().GetSession().GetSessionKey(), 3);
			
			initPayMent();
		}
		else
		{
			Debug.Log("--------------------------------------=FunplusAccount.GetInstance().OpenSession()");
			// Otherwise a session is opened; OnOpenSession then starts an express login if none is
			// active.
			FunplusAccount.Instance.SetDelegate(this).OpenSession();
		}
    }
    
    //打开账号SDK用户中心界面
    public void openFunplusUserCenterPanel()
    {
		FunplusAccount.GetInstance().ShowUserCenter();
	}
//---账号SDK使用封装---END


//---支付SDK使用封装---BEGIN
//支付SDK使用封装
    public void buy(string itemID)
    {
		// The one-argument overload passes the fixed string "test" as the second Buy argument.
		FunplusPayment.GetInstance().Buy(itemID, "test");
    }
    public void buy(string itemID, string arg)
    {
		FunplusPayment.GetInstance().Buy(itemID, arg);
	}
	
	//注销掉，因为转换游戏插件扔的时候，会自动弹出账号SDK的注释
    public void logout()
    {
		Debug.Log("logout函数");
		FunplusAccount.GetInstance().Logout();
    }
    
    //登陆扔的时候，自动弹出账号SDK的登陆框
    public void login()
    {
		Debug.Log("login函数");
		FunplusAccount.GetInstance().Login();
    }
    
    //绑定，绑定方式有3种
    public void bindGoogle()
    {
	    FunplusAccount.GetInstance().BindAccount(FunplusAccountType.FPAccountTypeGooglePlus);
    }
    public void bindFacebook()
    {
	    FunplusAccount.GetInstance().BindAccount(FunplusAccountType.FPAccountTypeFacebook);
    }
    public void bindEmail()
    {
	    FunplusAccount.GetInstance().BindAccount(FunplusAccountType.FPAccountTypeEmail);
    }
//---支付SDK使用封装---END

	//打开客服中心
	public void OpenHelpShift()
	{
		FunplusHelpshift.GetInstance().ShowFAQs();
	}

	public void SendRumTraceServiceMonitoring(string serviceName, string httpUrl, string httpStatus, int httpLatency, int requestSize, int responseSize)
	{
		// Forwards the monitoring values unchanged to FunplusRum.
		FunplusRum.Instance.TraceServiceMonitoring(serviceName, httpUrl, httpStatus, httpLatency, requestSize, responseSize);
	}

//---SDK回调函数---BEGIN
    void FunplusPayment.IDelegate.OnInitializeSuccess(List<FunplusProduct> products)
    {
		
		Debug.Log("*******************商品列表获得*************************");
		Debug.Log("传进来的商品信息一共有" + products.Count + "个！");
		
		// The old list is cleared only when the store returned at least one product, so an empty
		// result keeps the previous entries.
		if (Game.PayMsg != null)
		{
			if (products.Count > 0)
			{
				Game.PayMsg.payItemList.Clear();
			}
		}
		for (int i = 0; i < products.Count; ++i)
		{
			Product_Pay payIteminList = new Product_Pay();
			payIteminList.SetProductID(products[i].GetProductId());
			payIteminList.SetPrice(products[i].GetPrice());
			payIteminList.SetPrice_amount_micros(products[i].GetFormattedPrice());
			payIteminList.SetPrice_currency_code(products[i].GetPriceCurrencyCode());
			payIteminList.SetTitle(products[i].GetTitle());
			payIteminList.SetDescription(products[i].GetDescription());
			
			GUIDebugger.AddDebugString("---------------prodeucts name = " + products[i].GetProductId());
            
			Game.PayMsg.payItemList.Add(payIteminList);
		}
		
		
		//SetRewardCNDALL
		if(!Game.PayMsg.isAssignFinishBySDK && !Game.PayMsg.isAssignFinishByServer)
		{
			if(SdkforWin.argList != null && SdkforWin.argList.Count > 0)
			{
				SdkforWin.SetRewardCNDALL(SdkforWin.argList);
				Game.PayMsg.isAssignFinishBySDK = true;
			}
		}
		
		//SetBuyingLimit
		GUIDebugger.AddDebugString("---------------Game.PayMsg.isAssignFinishByCount = " + Game.PayMsg.isAssignFinishByCount + "    Game.PayMsg.isAssignFinishBySDKCount = " + Game.PayMsg.isAssignFinishBySDKCount +
			"      SdkforWin.arg3List = " + SdkforWin.arg3List);
		// Buy limits follow the same rule, guarded by their own pair of flags.
		if (!Game.PayMsg.isAssignFinishByCount && !Game.PayMsg.isAssignFinishBySDKCount)
		{
			if(SdkforWin.arg3List != null && SdkforWin.arg3List.Count > 0)
			{
				SdkforWin.SetBuyLimit(SdkforWin.arg3List);
				Game.PayMsg.isAssignFinishBySDKCount = true;
			}
		}
		
		GUIDebugger.AddDebugString("现在程序里一共有" + Game.PayMsg.payItemList.Count + "个！    Game.PayMsg.payItemList.cout = " + Game.PayMsg.payItemList.Count);
		GUIDebugger.AddDebugString("*******************结束*************************");
    }
    void FunplusPayment.IDelegate.OnInitializeError(FunplusError error)
    {
       
    }
    void FunplusPayment.IDelegate.OnPurchaseSuccess(string sku, string throughCargo)
    {
    }

    void FunplusPayment.IDelegate.OnPurchaseError(FunplusError error)
    {
    }


    //SDK初始化成功回调
    void FunplusSdk.IDelegate.OnSdkInstallSuccess(string message)
    {
		GameFps gamefps = GameFps.GetInstance();
        if(gamefps != null)
        {
            gamefps.logPost(9);
        }
        // _SdkIsInstall is set before the pending login is retried, so loginEX passes its
        // install check.
        _SdkIsInstall = true;
        if(_SdkLoging)
        {
            loginEX();
        }
    }

    //SDK初始化失败回调
    void FunplusSdk.IDelegate.OnSdkInstallError(FunplusError error)
    {
        // Only logs; _SdkIsInstall stays false, so loginEX keeps returning early.
        GameFps.GetInstance().logPost("9"+ "  error : (" + error.ErrorCode + ")" + error.ErrorMsg);
    }

    //每次登陆后，SDK回调函数
    void FunplusSdk.IDelegate.OnReceiveMarketingMessage(string message)
    {
        // Each marketing message replaces the previous one in Game.MarkingMessage.
        Game.MarkingMessage = message;
	}

    void FunplusSdk.IDelegate.OnReceiveNotificationMessage(string message)
    {
    }


	void FunplusAccount.IDelegate.OnResetPasswordSuccess(string fpid)
	{
	}

	void FunplusAccount.IDelegate.OnResetPasswordError(FunplusError error)
	{
	}

	void FunplusAccount.IDelegate.OnUnbindAccountSuccess(FunplusSession session)
	{
	}

	void FunplusAccount.IDelegate.OnUnbindAccountError(FunplusError error)
	{
	}
//---SDK回调函数---END
}
