/*
 * Drives a countdown reward button for paid offers. When enabled it subscribes to three game
 * events and, outside the world view, requests the pay reward list. Both month-reward handlers
 * filter Game.PayMsg.PayMonthRewardList through isAvailable, CheckLimitCount, CheckCND and
 * CheckSpecial, and sort the survivors by ascending parsed pay. They then pass the cheapest id, or
 * a fallback id, to initFullScreenRewardBtn. That method looks the reward up, picks a texture,
 * computes the seconds left via SetTime, and shows the button only while now lies inside the
 * reward's window. Update counts Times down while bol is set and, at zero, hides the button and
 * asks the server again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;

public class FullScreenReward : MonoBehaviour
{
	public GameObject rewardBtn;
	public UITexture btnImg;

	/// <summary>
	/// Id of the reward bound to the button; initFullScreenRewardBtn sets it before the lookup, and
	/// the popup and the test-purchase lookup in SetTime read it.
	/// </summary>
	public int payID;
	
	/// <summary>
	/// Stays null until initFullScreenRewardBtn finds the id; OnClickRewardBtn returns early while
	/// it is null.
	/// </summary>
	private net_pb.S2CPayReward fullScreenPayReward;
	public UILabel timeText;
	/// <summary>
	/// Assigned in Start, so it is still null before this component's first frame.
	/// </summary>
	public static FullScreenReward _instance;
	
	public bool isOpening = false;
	
	/// <summary>
	/// Copy of the current reward's specialGoods; the value 3 suppresses the automatic popup in
	/// initFullScreenRewardBtn.
	/// </summary>
	private int thisSpecialGoods = -1;
	/// <summary>
	/// Fallback id from the last FullScreenEvt; S2CMonthRewardUpdate reuses it when no month reward
	/// qualifies, and a negative id such as the initial -1 hides the button.
	/// </summary>
	private int nextPayId = -1;
	public UITable PayTable;
	#region 
	void OnEnable()
	{
        // Handlers added here are removed in OnDisable, so a disabled button receives no pay
        // events; both lists must name the same three handlers.
        Singleton<Game>.Instance.OnPayRewardEvt += C2SFullScreenGet;
        Singleton<Game>.Instance.FullScreenEvt += initFullScreenOrMonthReward;
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
        // The reward list is requested only outside the world view; setBtn also refuses to show
        // the button there.
        if (!WorldUIMain.Instance.isInWorld)
        {
            GameSendMsg.C2SGetPayRewards();
            if (PayTable != null)
            {
                // Flags the table to lay out its children again on its next update, since the
                // button's visibility may change.
                PayTable.repositionNow = true;
            }
        }
	}
	
	void OnDisable()
    {
        Singleton<Game>.Instance.OnPayRewardEvt -= C2SFullScreenGet;
        Singleton<Game>.Instance.FullScreenEvt -= initFullScreenOrMonthReward;
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
	}
	#endregion

	void Start()
    {
        _instance = this;
	}
	
	private void C2SFullScreenGet()
	{
		GameSendMsg.C2SFullScreenGet();
	}
	
	/// <summary>
	/// True while the countdown runs; only setBtn changes it, and Update and SetRewardBtnActive do
	/// nothing while it is false.
	/// </summary>
	private bool bol = false;
	/// <summary>
	/// Remaining seconds: SetTime sets it and Update subtracts frame time. The (int) casts
	/// truncate, so 0.9 seconds left already counts as zero.
	/// </summary>
	private double Times = 0;
	
    private long _EndTime;
	
	
	/// <summary>
	/// Condition type of the current reward. With 0 the countdown runs to the reward's end
	/// timestamp; with any other value it runs rewardHour hours from the condition start time,
	/// capped at that end.
	/// </summary>
	private int rewardCND = 0;
	private long SecondIng = 0;			//内存的时间
	private long SecondIntEND = 0;		//终止时间
	private long SecondIntSTART = 0;	//开始时间
	
	/// <summary>
	/// Condition duration in seconds, rewardHour * 3600; for example, 24 hours gives 86400.
	/// </summary>
	private long SecondContinued = 0;	
	private int CND_Start_Time = 0;
	void Update () 
	{
		if(bol)
		{
			// Subtracts the frame's elapsed time from RealTime, then re-renders the label as days,
			// hours, minutes and seconds.
			Times -= RealTime.deltaTime;
			TimeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)Times);
			timeText.text = TimeStr;
			// setBtn(false) clears bol, so Update stops and the server request below goes out once
			// rather than every frame.
			if ((int)Times <= 0)
			{
				setBtn(false);
				GameSendMsg.C2SFullScreenGet();
			}
		}
	}
	
	/// <summary>
	/// Ignored unless a countdown is running; otherwise refreshes Times from the current reward and
	/// toggles only the button object, leaving bol as it is.
	/// </summary>
	public void SetRewardBtnActive(bool active)
	{
		if (!bol)
			return;
		SetTime();
		rewardBtn.SetActive(active);
	}
	
	/// <summary>
	/// Showing is refused in the world view, which leaves bol and the button unchanged; hiding
	/// always clears bol. The table is repositioned first in both cases.
	/// </summary>
	public void setBtn(bool active)
	{
		TableReset();
		if (active)
		{
			if (!WorldUIMain.Instance.isInWorld)
			{
				bol = true;
				rewardBtn.SetActive(true);
			}
		}
		else
		{
			bol = false;
			rewardBtn.SetActive(false);
		}
		GUIDebugger.AddDebugString("setBtn == " + active.ToString());
	}
	
	/// <summary>
	/// Filters like initFullScreenOrMonthReward. When nothing qualifies, it falls back to nextPayId
	/// only if FullScreenEvt has fired at least once; otherwise the button is left as it is.
	/// </summary>
	private void S2CMonthRewardUpdate()
	{
		List<net_pb.S2CPayReward> cndmonthreward = new List<net_pb.S2CPayReward>();
		if (Game.PayMsg.PayMonthRewardList != null)
		{
			for(int i = 0 ; i < Game.PayMsg.PayMonthRewardList.Count; i++)
			{
				// CheckCND rejects rewardCnd 0 and CheckSpecial rejects anything but rewardSpecial
				// 1, so only conditional entries with rewardSpecial 1 get through.
				if(isAvailable(Game.PayMsg.PayMonthRewardList[i]) && CheckLimitCount(Game.PayMsg.PayMonthRewardList[i]) && CheckCND(Game.PayMsg.PayMonthRewardList[i]) && CheckSpecial(Game.PayMsg.PayMonthRewardList[i]))
				{
					cndmonthreward.Add(Game.PayMsg.PayMonthRewardList[i]);
				}
			}
			
			// Ascending by pay, so index 0 below is the cheapest qualifying offer.
			cndmonthreward.Sort(SortMonthRewardList);
		}
		
		if (cndmonthreward != null && cndmonthreward.Count > 0)
		{
			initFullScreenRewardBtn(cndmonthreward[0].id);
		}
		else if (isFullScreenOrMonthReward)
		{
			initFullScreenRewardBtn(nextPayId);
		}
	}
	bool isFullScreenOrMonthReward;
	/// <summary>
	/// Records the event's payId as the fallback and marks that the event has arrived, then prefers
	/// the cheapest qualifying month reward over it.
	/// </summary>
	private void initFullScreenOrMonthReward(int payId)
	{
		isFullScreenOrMonthReward = true;
		nextPayId = payId;
		
		List<net_pb.S2CPayReward> cndmonthreward = new List<net_pb.S2CPayReward>();
		if (Game.PayMsg.PayMonthRewardList != null)
		{
			for(int i = 0 ; i < Game.PayMsg.PayMonthRewardList.Count; i++)
			{
				if(isAvailable(Game.PayMsg.PayMonthRewardList[i]) && CheckLimitCount(Game.PayMsg.PayMonthRewardList[i]) && CheckCND(Game.PayMsg.PayMonthRewardList[i]) && CheckSpecial(Game.PayMsg.PayMonthRewardList[i]))
				{
					cndmonthreward.Add(Game.PayMsg.PayMonthRewardList[i]);
				}
			}
			
			cndmonthreward.Sort(SortMonthRewardList);
		}
		
		if (cndmonthreward != null && cndmonthreward.Count > 0)
		{
			initFullScreenRewardBtn(cndmonthreward[0].id);
		}
		else
		{
			initFullScreenRewardBtn(payId);
		}
	}
	
	/// <summary>
	/// List.Sort comparison on pay parsed as float; for example, "4.99" sorts before "9.99". A pay
	/// that is not a number makes float.Parse throw.
	/// </summary>
	private int SortMonthRewardList(net_pb.S2CPayReward a, net_pb.S2CPayReward b)
	{
		if (float.Parse(a.pay) > float.Parse(b.pay))
		{
			return 1 ;
		}
		else if (float.Parse(a.pay) < float.Parse(b.pay))
		{
			return -1;
		}
		return 0;
	}
	
	/// <summary>
	/// A negative id hides the button. This early exit and the two not-found exits set
	/// SdkforWin.isPoped, which makes later calls skip the popup request below.
	/// </summary>
	public void initFullScreenRewardBtn(int num)
	{
		GUIDebugger.AddDebugString("----------num = " + num);
		if (num < 0)
		{
			setBtn(false);
			SdkforWin.isPoped = true;
			return;
		}
		payID = num;
		
		if (Game.PayMsg.PayRewardList == null)
		{
			SdkforWin.isPoped = true;
			return;
		}
		fullScreenPayReward = Game.PayMsg.GetPayRewardById(payID);
		if (fullScreenPayReward == null)
		{
			SdkforWin.isPoped = true;
			return;
		}
		
		string testStr = "Textures/Pay/";
		// res selects the button texture; values outside 1 to 5 keep the previous texture, and a
		// non-numeric res makes int.Parse throw.
		switch(int.Parse(fullScreenPayReward.res))
		{
			case 1:
				btnImg.mainTexture = GameAssetCache.LoadTexture(testStr + "CZ-hd-zhandou", true, true, true);
				break;
			case 2:
				btnImg.mainTexture = GameAssetCache.LoadTexture(testStr + "CZ-hd-Power", true, true, true);
				break;
			case 3:
				btnImg.mainTexture = GameAssetCache.LoadTexture(testStr + "CZ-hd-hangmu", true, true, true);
				break;
			case 4:
				btnImg.mainTexture = GameAssetCache.LoadTexture(testStr + "CZ-hd-feiji", true, true, true);
				break;
			case 5:
				btnImg.mainTexture = GameAssetCache.LoadTexture(testStr + "CZ-hd-heping", true, true, true);
				break;
		}
		
		thisSpecialGoods = fullScreenPayReward.specialGoods;

		rewardCND = fullScreenPayReward.rewardCnd;
        SetTime();
		
        GUIDebugger.AddDebugString("------FullScreenReward SecondIng===" + SecondIng + ",SecondIntSTART" + SecondIntSTART + ",SecondIntEND====" + SecondIntEND);
		// Outside the window between startingTime and rewardTs nothing is shown, and isPoped is
		// left untouched.
		if(SecondIng > SecondIntEND || SecondIng < SecondIntSTART)
			return;
        
		setBtn(true);
		
		// While UIGuideMgr.gettype() is true, the button stays visible, but no popup is requested
		// and isPoped and the zero-time check are skipped.
		if (UIGuideMgr.gettype())
			return;
		if (Game.PopupControlMgr.IsOpen)
		{
			if (SdkforWin.isPoped)
				return;
			
			// Rewards with specialGoods 3 never request the automatic popup.
			if(thisSpecialGoods != 3)
			{
				Game.PopupControlMgr.SetPopInfo(new object[] { 4, payID });
			}
		}
		
		SdkforWin.isPoped = true;
		// If SetTime left no time, for example because the condition period ended, the button just
		// shown is hidden again.
		if ((int)Times <= 0)
		{
			GUIDebugger.AddDebugString("((int)Times <= 0)  == setBtn false");
			setBtn(false);
		}
		TableReset();
	}
	
	private string TimeStr;
	
	/// <summary>
	/// Sets Times to the seconds left. Example: start 1000, rewardHour 2 (7200), window end 9000,
	/// now 5000; the end is 8200, which is under 9000, so Times = 8200 − 5000 = 3200.
	/// </summary>
	private void SetTime()
	{
		SecondIng = long.Parse(PayAcvitityList.xDateSeconds());
		
		GUIDebugger.AddDebugString("--fullScreenReward initFullScreenRewardBtn() ---fullScreenPayReward.id==="+ fullScreenPayReward.id + ",,fullScreenPayReward.startingTime===" 
		 + fullScreenPayReward.startingTime + ",,fullScreenPayReward.rewardTs==="+ fullScreenPayReward.rewardTs);
		SecondIntEND =  long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));								//终止时间
		SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.startingTime));		//开始时间
		
		SecondContinued = fullScreenPayReward.rewardHour * 3600;
		// Unconditional rewards count down to rewardTs, measured against a fresh clock reading
		// rather than SecondIng.
		if (rewardCND == 0)
		{
			_EndTime = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));
			Times = _EndTime - double.Parse(PayAcvitityList.xDateSeconds());			
		}
		else
		{
			// Test purchases take the condition start time from SdkforWin instead of the product
			// list.
			if (SdkforWin.isTestBuy)
			{
				CND_Start_Time = SdkforWin.testRewardGetItem(payID);
                _EndTime = CND_Start_Time + SecondContinued;
				if (_EndTime > SecondIntEND)
				{
					Times = SecondIntEND - SecondIng;
				}
				else if(_EndTime <= SecondIntEND)
				{
					Times = _EndTime- SecondIng;
				}
				GUIDebugger.AddDebugString("CND_Start_Time = " + CND_Start_Time + "   fullScreenPayReward.rewardHour * 3600 = " + (fullScreenPayReward.rewardHour * 3600) + "   Times = " + Times);
			}
			else
			{
				GUIDebugger.AddDebugString("----FullScreenReward----");
				string testStrin = string.Empty;
				if (fullScreenPayReward != null && fullScreenPayReward.goodsId != null)
				{
					testStrin = fullScreenPayReward.goodsId;
				}
				Product_Pay payInfo = Game.PayMsg.getProductItem(testStrin);
				// A missing product is treated like a condition that never started, so no time is
				// left.
				CND_Start_Time = payInfo != null ? payInfo.GetCND_Start_time() : 0;
                long CND_END_TIME = CND_Start_Time + SecondContinued;
                // The condition end is clamped to the window end, so Times never exceeds
                // SecondIntEND − SecondIng.
                if (CND_END_TIME > SecondIntEND)
				{
					Times = SecondIntEND - SecondIng;
				}
				else if(CND_END_TIME <= SecondIntEND)
				{
					Times = CND_END_TIME- SecondIng;
				}
			}
		}
	}
	
	/// <summary>
	/// True when now lies in the reward's window and, for conditional rewards, a non-zero condition
	/// start exists and now is before start + rewardHour * 3600. A null reward, a missing product
	/// or a zero start time gives false.
	/// </summary>
	public bool isAvailable(net_pb.S2CPayReward payreward)
	{
		if (payreward == null)
		{
			return false;
		}
		
		long SecondInt = long.Parse(PayAcvitityList.xDateSeconds());
		long SecondIntEND =  long.Parse(PayAcvitityList.endDateSeconds(payreward.rewardTs));								//终止时间
		long SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(payreward.startingTime));
		
		if(SecondInt > SecondIntEND || SecondInt < SecondIntSTART)
			return false;

		int rewardCND = payreward.rewardCnd;
		if (rewardCND == 0)
		{
			return true;
		}
		else
		{
		GUIDebugger.AddDebugString("---------FullScreenReward-------Goods_ID = " + payreward.goodsId);
			long CND_END_TIME;
			if (SdkforWin.isTestBuy)
			{
				int testint = SdkforWin.testRewardGetItem(payreward.id);
				if (testint == 0)
				{
					return false;
				}
                CND_END_TIME = testint +  payreward.rewardHour * 3600;
				if (SecondInt < CND_END_TIME)
				{
					return true;
				}
				return false;
			}
			Product_Pay payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
			if (payInfo == null)
			{
				GUIDebugger.AddDebugString("==============FullScreenReward============payInfopayInfopayInfopayInfopayInfopayInfo------------");
				return false;
			}
			int CND_Start_Time = payInfo.GetCND_Start_time();
			GUIDebugger.AddDebugString("==========FullScreenReward=========CND_Start_Time = " + CND_Start_Time);
			if (CND_Start_Time == 0)
			{
				return false;
			}
            CND_END_TIME = CND_Start_Time +  payreward.rewardHour * 3600;
			if (SecondInt < CND_END_TIME)
			{
				return true;
			}
			GUIDebugger.AddDebugString("=============FullScreenReward=========SecondInt = " + SecondInt + "    CND_END_TIME = " + CND_END_TIME);
			return false;
		}
	}
	
	/// <summary>
	/// Compares the purchase count with rewardLimit, where 0 means no limit; for example, limit 3
	/// with 3 purchases returns false. Outside test mode a missing product gives false even when
	/// the limit is 0.
	/// </summary>
	private bool CheckLimitCount(net_pb.S2CPayReward payreward)
	{
		if (payreward == null)
		{
			return false;
		}
		
		int limit = payreward.rewardLimit;	//limit 字段是奖励而不是限制，走平台的限制
		GUIDebugger.AddDebugString("=============FullScreenReward=========limit = " + limit);
		if (SdkforWin.isTestBuy)
		{
			int number = SdkforWin.testGetItem(payreward.id).arg2;
            if (limit == 0)
            {
                return true;
            }
			if (number >= limit)
			{
				return false;
			}
		}
		else
		{
			Product_Pay payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
			if (payInfo != null)
			{
				GUIDebugger.AddDebugString("=============FullScreenReward=========payInfo.GetAllCount()=== " + payInfo.GetAllCount());
			}
			if (payInfo == null)
			{
				return false;
			}
			if (limit == 0)
			{
				return true;
			}
			if (payInfo.GetAllCount() >= limit)
			{
				return false;
			}
		}
		return true;
	}
	
	
	/// <summary>
	/// Each rewardCnd from 1 to 5 compares one player value with rewardCndnum using &gt;=. A value
	/// of 0, unknown types, missing RoleData keys and a null reward all give false.
	/// </summary>
	private bool CheckCND(net_pb.S2CPayReward payreward)
	{
		if (payreward != null)
		{
			int rewardCND = payreward.rewardCnd;  
			if (rewardCND == 0)
			{
				return false;
			}
			else if (rewardCND == 1)
			{
				if (Singleton<Game>.Instance.GetTotalPower() >= payreward.rewardCndnum)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (rewardCND == 2)
			{
				if (Game.CityMgr.GetBuildingInfoById(1).level >= payreward.rewardCndnum)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (rewardCND == 3)
			{
				if(Singleton<Game>.Instance.RoleData.ContainsKey(39))
				{
					if (Singleton<Game>.Instance.RoleData[39] >= payreward.rewardCndnum)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (rewardCND == 4)
			{
				if(Singleton<Game>.Instance.RoleData.ContainsKey(38))
				{
					if (Singleton<Game>.Instance.RoleData[38] >= payreward.rewardCndnum)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (rewardCND == 5)
			{
				if(Singleton<Game>.Instance.RoleData.ContainsKey(35))
				{
					if (Singleton<Game>.Instance.RoleData[35] >= payreward.rewardCndnum)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True only when rewardSpecial is 1.
	/// </summary>
	private bool CheckSpecial(net_pb.S2CPayReward payreward)
	{
		if (payreward == null)
		{
			return false;
		}
		
		if (payreward.rewardSpecial == 0)
		{
			return false;
		}
		else if (payreward.rewardSpecial == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Opens the same full-screen panel as a click, but never the month-reward window; it reads
	/// fullScreenPayReward without a null check, so a successful initFullScreenRewardBtn must come
	/// first.
	/// </summary>
	public void openFullScreenRewardUI()
	{
		if (fullScreenPayReward.specialGoods == 3  ) 
		{
			return;			
		}
		
		 var component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayPopupPayUIFullScreen", 0);
		((FullScreenPop)component).InitData(payID);
	}
	
	/// <summary>
	/// specialGoods 3 opens the month-reward window with the reward itself; any other value opens
	/// the full-screen popup by payID.
	/// </summary>
	void OnClickRewardBtn()
	{
		if (fullScreenPayReward == null)
		{
			return;
		}
		
		if (fullScreenPayReward.specialGoods == 3)
		{
			var component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayMonthRewardUI",false);
			((PayMonthRewardUI)component).InitData(fullScreenPayReward);
		}
		else
		{
			var component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayPopupPayUIFullScreen", 0);
			((FullScreenPop)component).InitData(payID);
		}
	}
	
	/// <summary>
	/// Repositions immediately and also flags another reposition for the table's next update.
	/// </summary>
	public void TableReset()
	{
		if (PayTable != null)
		{
			PayTable.Reposition();
			PayTable.repositionNow = true;
		}
	}
}
