/*
 * Bridges the shop's purchase flow between the game server and the SDK, and keeps purchase-count
 * and promo-time data in static lists. A purchase starts at ThroughArgs, which hooks buyGold to
 * the server's reply event once, sends the request and shows a loading mask; buyGold then hands
 * the stored goods ID and the server's token either to a test-purchase message or to the SDK.
 * Pushes arrive through the handlers init subscribes: updateInfo and SetBuyLimit store purchase
 * counts, and SetRewardCNDSingle and SetRewardCNDALL store promo start times, copying them onto
 * matching Product_Pay items. The isTestBuy flag picks, in each handler, between the test lists
 * and the product items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;
using Funplus;

public class SdkforWin
{
    /// <summary>
    /// Goods ID of the purchase in progress; ThroughArgs sets it and buyGold reads it when the
    /// server reply arrives, so a second ThroughArgs before that reply replaces it.
    /// </summary>
    public static string GoodsID;

    public static bool isTestBuy = false;            ////    是不是测试充值 注意：发布正式版本的时候必须转换为false
    public static bool isPoped = false;            ////    是不是弹出过一次newUiPay 
    /// <summary>
    /// True until ThroughArgs first subscribes buyGold to the reply event; cleared then so later
    /// calls do not add the handler again and run buyGold twice per reply.
    /// </summary>
    public static bool isNull = true; 

    public static string URL_ = "http://client-log.example:8080/ClientLog/";
    /// <summary>
    /// Each endpoint is the base URL plus a fixed suffix, computed once during static
    /// initialisation, so changing URL_ at runtime does not change these.
    /// </summary>
    public static string logPostURL = URL_ + "start";
    public static string homePostURL = URL_ + "home";
    public static string pfsPostURL = URL_ + "fps";

    public static string timeBtnPostURL = URL_ + "TimeBtn";

//    方法：ThroughArgs(C#)
    /*
     * 作用： 通知SDK进行购买操作
     * 登录前是否可调用：否
    */

    public static List<PBIntKeyValue> testReward = new List<PBIntKeyValue>();
	/// <summary>
	/// Last promo-time list received outside test mode; SetRewardCNDALL stores it even when it then
	/// returns early without applying it.
	/// </summary>
	public static List<PBIntKeyValue> argList = new List<PBIntKeyValue> ();


    /*
     * 当测试充值的时候 购买列表
     */
    public static List<PBArg3> testBuyList = new List<PBArg3>();


	/// <summary>
	/// Last purchase-count list received outside test mode; SetBuyLimit stores it before its
	/// early-return check.
	/// </summary>
	public static List<PBArg3> arg3List = new List<PBArg3> ();
    

    /// <summary>
    /// Removes the handlers added by init and ThroughArgs; because they are static methods, a new
    /// delegate for the same method matches the one added earlier.
    /// </summary>
    ~SdkforWin()
    {
        Singleton<Game>.Instance.S2CThroughArgEvent -= new Game.OnS2CThroughArg(buyGold);
        Singleton<Game>.Instance.S2CchargeUpdateEvent -= new Game.OnS2CchargeUpdate(updateInfo);
        Singleton<Game>.Instance.OnsetRewardCNDSingle -= new Game.setRewardCNDSingle(SetRewardCNDSingle);
        Singleton<Game>.Instance.OnsetRewardCNDALL -= new Game.setRewardCNDALL(SetRewardCNDALL);
    }

    /// <summary>
    /// Subscribes the count and promo-time handlers; buyGold is added lazily by ThroughArgs
    /// instead. Calling init twice subscribes each handler twice, so each push would be applied
    /// twice.
    /// </summary>
    public static void init()
    {
        Singleton<Game>.Instance.S2CchargeUpdateEvent += new Game.OnS2CchargeUpdate(updateInfo);
        Singleton<Game>.Instance.OnsetRewardCNDSingle += new Game.setRewardCNDSingle(SetRewardCNDSingle);
        Singleton<Game>.Instance.OnsetRewardCNDALL += new Game.setRewardCNDALL(SetRewardCNDALL);
    }

    public static void ThroughArgs(string goodsID)
    {
        if (isNull == true)
        {
            Singleton<Game>.Instance.S2CThroughArgEvent += new Game.OnS2CThroughArg(buyGold);
            isNull = false;
        }

        GoodsID = goodsID;

        // C2SThroughArgs takes no arguments, so the goods ID is only used later, when buyGold
        // reads GoodsID.
        GameSendMsg.C2SThroughArgs();

        // The mask opened here is closed by buyGold when the reply arrives.
        LittleLoading.Open(10f);
    }

    /// <summary>
    /// Coroutine that posts a form with every pair whose key and value are both non-null, waits for
    /// the request and only logs an error; callers get no result. It has to be started with
    /// StartCoroutine to run.
    /// </summary>
    public static IEnumerator Post(string url, Dictionary<string, string> postData)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> postArg in postData)
        {
            if (postArg.Value != null && postArg.Key != null)
            {
                form.AddField(postArg.Key, postArg.Value);
            }
        }
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
    }

    //=====================================
    //	      throughArg   服务器返回给客户端的友盟校验ID
    //=====================================
    public static void buyGold(string throughArg)
    {
        // Closes the mask from ThroughArgs first. In test mode the server receives the goods ID
        // and token directly; otherwise the SDK buys only when its pay flag is set, and the player
        // sees message -13115 when it is not.
        LittleLoading.Close();
        if (isTestBuy)
        {
            GameSendMsg.C2STestBuy(GoodsID, throughArg);
        }
        else {
            if (FunPlus_SDK.isPayUsed)
            {
                FunPlus_SDK.Instance.buy(GoodsID, throughArg);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-13115);
            }
        }
    }

    //=================================
    //	       获取testReward某个元素
    //=================================
    public static int testRewardGetItem(int id)
    {
        // Linear search by key returning the first match's value, or -1 when absent; a stored -1
        // cannot be told apart from a missing key.
        for (int i = 0; i < testReward.Count; i++)
        {
            if (id == testReward[i].key)
            {
                return testReward[i].value;
            }
        }

        return -1;
    }

    //======================
    //	  在CND刷新时调用
    //======================
    public static void SetRewardCNDSingle(PBIntKeyValue arg)
    {
        // In test mode only existing entries are updated in place; an unknown key is dropped, not
        // appended. Outside test mode the value is wrapped in a one-item list for SetRewardCNDALL,
        // which then also replaces argList with that one-item list.
        if (isTestBuy)
        {
            for (int i = 0; i < testReward.Count; i++)
            {
                if (arg.key == testReward[i].key)
                {
                    testReward[i].value = arg.value;
                }
            }
        }
        else {
            List<PBIntKeyValue> list = new List<PBIntKeyValue>();
            list.Add(arg);
            SetRewardCNDALL(list);
        }
        // Runs after either branch, so a changed promo time can trigger the full-screen reward
        // request.
        JudgeIsRewardSpecial();
    }

    /// <summary>
    /// Looks for any reward with rewardSpecial == 1. Test mode checks the rewards keyed in
    /// testReward; otherwise a special reward counts only when its goodsId resolves to a known
    /// product item. If one is found and the full-screen reward window exists, the server is asked
    /// for it.
    /// </summary>
    private static void JudgeIsRewardSpecial()
    {
        GUIDebugger.AddDebugString("------JudgeIsRewardSpecial--------");
       
        bool isRewardSpecial = false;
        if (isTestBuy)
        {
            if (testReward == null)
            {
                return;
            }

            S2CPayReward payReward = null;  
            for (int i = 0; i < testReward.Count; i++)
            {
                payReward = Game.PayMsg.GetPayRewardById(testReward[i].key);
                if (payReward != null && payReward.rewardSpecial == 1)
                {
                    isRewardSpecial = true;
                    break;
                }
            }
        }
        else {

            S2CPayReward payReward = null;
            Product_Pay tempPayItem=null;
            for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
            {
                payReward = Game.PayMsg.PayRewardList[i];
                if (payReward == null || payReward.rewardSpecial!=1) continue;

                tempPayItem = Game.PayMsg.getProductItem(payReward.goodsId );
                if (tempPayItem != null)
                {
                    isRewardSpecial = true;
                    break;
                }
            }
        }

        GUIDebugger.AddDebugString("------JudgeIsRewardSpecial-----isRewardSpecial---"+ isRewardSpecial);
        if (isRewardSpecial && FullScreenReward._instance != null)
        {
            GameSendMsg.C2SFullScreenGet();
        }
    }

    /// <summary>
    /// Test mode just keeps the list reference. Otherwise each key is looked up in the Pay table,
    /// then in PayReward; the Goods_ID column of the matching table names the product item that
    /// receives the value as its promo start time.
    /// </summary>
    public static void SetRewardCNDALL(List<PBIntKeyValue> arg)
    {
        if (isTestBuy)
        {
            testReward = arg;
        }
        else {
			argList = arg;
			// Once both the server and SDK assignments are finished, later pushes are only stored
			// in argList and not applied to product items.
			if(Game.PayMsg.isAssignFinishByServer && Game.PayMsg.isAssignFinishBySDK)
			{
				return;
			}

            for (int i = 0; i < arg.Count; i++)
            {
                GUIDebugger.AddDebugString("------SdkForWin SetRewardCNDALL arg[i].key==="+arg[i].key+",,,arg[i].value"+arg[i].value);

                // index starts at 1 and is replaced by the Goods_ID column of whichever table
                // matched; the index > 0 check rejects a non-positive column constant.
                int index = 1;
                ExlRow row = ExlDataMgr.Pay.GetRowById(arg[i].key );
                if (row == null)
                {
                    row = ExlDataMgr.PayReward.GetRowById(arg[i].key);
                    index = ExlField_PayReward.Goods_ID;
                }
                else
                {
                    index = ExlField_Pay.Goods_ID;
                }
                if (row != null && index>0)
                {
                    GUIDebugger.AddDebugString("------SdkForWin SetRewardCNDALL-----");
                    Product_Pay p = Game.PayMsg.getProductItem(row.GetRowField(index).ToString ());
                    if (p != null)
                    {
                        p.setCND_Start_time(arg[i].value);
                    }
                }
            }

			// Marks the server assignment done only when product items exist; with no items the
			// flag stays false and the next push is applied again.
			if(Game.PayMsg.payItemList != null && Game.PayMsg.payItemList .Count > 0)
			{
				Game.PayMsg.isAssignFinishByServer = true;
			}
        }
    }


    /// <summary>
    /// Returns the first test entry whose arg1 equals id, or null. payInfo compares its arg3 with
    /// the daily limit and its arg2 with 1, the same two values SetBuyLimit passes to setCount.
    /// </summary>
    public static PBArg3 testGetItem(int id)
    {
        for (int i = 0; i < testBuyList.Count; i++)
        {
            if (id == testBuyList[i].arg1)
            {
                return testBuyList[i];
            }
        }

        return null;
    }
    

    //======================================
    //	      更新数据到界面上
    //======================================
    public static void updateInfo(PBArg3List arg)
    {
        
        // In test mode a one-item push replaces the entry with the same arg1 in place, dropping it
        // if none matches; any other size, zero included, replaces the whole list through
        // SetBuyLimit. Outside test mode every push reaches SetBuyLimit, so a one-item push leaves
        // arg3List holding that one item.
        if (isTestBuy)
        {
            if (arg.args.Count == 1)
            {
                for (int i = 0; i < testBuyList.Count; i++)
                {
                    if (testBuyList[i].arg1 == arg.args[0].arg1)
                    {
                        testBuyList[i] = arg.args[0];

                        break;
                    }
                }

            }
            else
            {
                SetBuyLimit(arg.args);
            }
        }
        else {
            if (arg.args.Count == 1)
            {
                for (int i = 0; i < testBuyList.Count; i++)
                {
                    if (testBuyList[i].arg1 == arg.args[0].arg1)
                    {
                        testBuyList[i] = arg.args[0];
                        break;
                    }
                }
                SetBuyLimit(arg.args);
            }
            else
            {
                SetBuyLimit(arg.args);
            }
        }
        
        // Called only after the counts are stored, so whatever it triggers sees the new values.
        Game.S2CchargeUpdateAfterDelete();
    }
    //=====================================
    //	       当设置限购时 再次赋值
    //=====================================
    public static void SetBuyLimit(List<PBArg3> listTemp)
    {
        // Mirrors SetRewardCNDALL: the list is kept, and outside test mode each arg1 is resolved
        // through Pay, then PayReward, to a product item that receives arg2 and arg3 via setCount.
        // The two count flags gate this the way the assign flags gate the promo times.
        if (isTestBuy)
        {
            testBuyList = listTemp;
        }
        else {
            arg3List = listTemp;

			if(Game.PayMsg.isAssignFinishByCount && Game.PayMsg.isAssignFinishBySDKCount)
			{
				return;
			}

            for (int i = 0; i < listTemp.Count; i++)
            {
                GUIDebugger.AddDebugString("------SdkForWin SetBuyLimit listTemp[i].111==="+listTemp[i].arg1+",,,listTemp[i].222"+listTemp[i].arg2+", listTemp[333]"+listTemp[i].arg3);
                int index = 1;
                ExlRow row = ExlDataMgr.Pay.GetRowById(listTemp[i].arg1);
                if (row == null)
                {
                    row = ExlDataMgr.PayReward.GetRowById(listTemp[i].arg1);
                    index = ExlField_PayReward.Goods_ID;
                }
                else
                {
                    index = ExlField_Pay.Goods_ID;
                }
                if (row != null && index>0)
                {
                    GUIDebugger.AddDebugString("-----SdkForWin SetBuyLimit--------");
                    Product_Pay p = Game.PayMsg.getProductItem(row.GetRowField(index).ToString());
                    if (p != null)
                    {
                        p.setCount(listTemp[i].arg2, listTemp[i].arg3);
                    }
                }
            }

			// As in SetRewardCNDALL, the flag is set only when product items exist.
			if(Game.PayMsg.payItemList != null && Game.PayMsg.payItemList .Count > 0)
			{
				Game.PayMsg.isAssignFinishByCount = true;
			}
        }
    }

    /// <summary>
    /// Each device getter below returns the utility singleton's string; the placeholder is always
    /// overwritten, so whatever the utility returns, null included, is passed on.
    /// </summary>
    public static string GetTotalMemory()
    {
		string GetTotalMemory = "NULL_name";
    
        GetTotalMemory = FunplusSdkUtils.GetIntance().GetTotalMemory();
    
		return GetTotalMemory;
    }

    public static string GetAvailableMemory()
    {
		string GetAvailableMemory = "NULL_name";
    
        GetAvailableMemory = FunplusSdkUtils.GetIntance().GetAvailableMemory();
    
        return GetAvailableMemory;
    }

    public static string GetDeviceName()
    {
        string GetDeviceName="NULL_name";
        GetDeviceName = FunplusSdkUtils.GetIntance().GetDeviceName();
        return GetDeviceName;
    }

    public static string GetOSName()
    {
        string GetOSName = "NULL_name";
        GetOSName = FunplusSdkUtils.GetIntance().GetOsName();
        return GetOSName;
    }

    public static string GetOSVersion()
    {
        string GetOSVersion = "NULL_name";
        GetOSVersion = FunplusSdkUtils.GetIntance().GetOsVersion();
        return GetOSVersion;
    }

    public static string GetCountry()
    {
        string GetCountry = "NULL_name";
        GetCountry = FunplusSdkUtils.GetIntance().GetCountry();
        return GetCountry;
    }

    public static string GetScreenDensity()
    {
        string GetScreenDensity = "NULL_name";
        GetScreenDensity = FunplusSdkUtils.GetIntance().GetScreenDensity();
        return GetScreenDensity;
    }

    public static string GetDisplayWidth()
    {
        string GetDisplayWidth = "NULL_name";
        GetDisplayWidth = FunplusSdkUtils.GetIntance().GetDisplayWidth();
        return GetDisplayWidth;
    }

    public static string GetDisplayHeight()
    {
        string GetDisplayHeight = "NULL_name";
        GetDisplayHeight = FunplusSdkUtils.GetIntance().GetDisplayHeight();
        return GetDisplayHeight;
    }

}
