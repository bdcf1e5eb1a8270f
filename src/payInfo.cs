/*
 * Shows one shop entry bound to a Pay table row. InitItemList fills price, gold amount, hot tag,
 * daily-limit state and bonus text, taking counts from the SDK product item when one exists and
 * from the test purchase list otherwise. Tapping buy asks the server whether the item may be
 * bought, and S2CPayCheck then shows a message or starts the purchase through
 * SdkforWin.ThroughArgs. Update counts down the timed bonus label and re-enables the button 40
 * seconds after a tap, and the charge-update event rebuilds the entry from the stored pay ID.
 */
using UnityEngine;
using net_pb;
public class payInfo : MonoBehaviour
{
	public UILabel moneyCount_Label;	////    元宝
	public UILabel payForMoney;		////	RMB数量
	public UITexture IconSpr;		////  充值icon
	public string itenCost;			////	充值json
	public UILabel moreMoney;		////	额外赠送
	public UILabel xiangou;			////	每日限购
	public GameObject remai;		////	热卖标志
	public UIButton button;
	public string proID;			////	服务器购买了的ID listPID
	public Product_Pay payItemInfo;
	/// <summary>
	/// Seconds left on the timed bonus; Update counts it down while bol is true.
	/// </summary>
	public double times=0;
	public bool bol=false;
	string timeStr;
	string moreMoneyStr;
	int payID;
	public GameObject topImg;		////	每日限购红色标志
	int index=18;
	bool isClickBuy = false;
	float delatTime;
    void OnEnable()
    {

        // Subscriptions last only while enabled, so a disabled entry ignores count updates and
        // pay-check replies.
        Singleton<Game>.Instance.S2CchargeUpdateAfterEvent += new Game.OnS2CchargeUpdateAfter(updateInfo);

        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;

    }
    void OnDisable()
    {

        Singleton<Game>.Instance.S2CchargeUpdateAfterEvent-= new Game.OnS2CchargeUpdateAfter(updateInfo);

        Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;

    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Redraws "+bonus(time)" every frame; once the whole seconds reach 0 the countdown stops
		// and timeOver clears the label.
		if (bol == true) {
			times -= RealTime.deltaTime;
			timeStr=((int)times).ToSmartTimeFormatString ();
			moreMoney.text="+"+moreMoneyStr+"("+timeStr+")";
			if((int)times<=0)
			{
				bol=false;
				timeOver();
			}
		}
		// The button comes back after delatTime runs out, 40 seconds after Btn_Pay, even if no
		// reply arrives.
		if (isClickBuy) 
		{
			delatTime -= RealTime.deltaTime;
			if(delatTime <= 0)
			{
				isClickBuy = false;
				button.isEnabled = true;
			}
		}
	}

	public void updateInfo()
	{
		// Timer, cooldown and labels are reset before rebuilding, so a count update also
		// re-enables a button locked by a tap.
		bol=false;
		xiangou.text = string.Empty;
		moreMoney.text=string.Empty;
		delatTime = 0;
		isClickBuy = false;
		InitItemList(payID);
	}
	/// <summary>
	/// 初始化函数
	/// </summary>
	/// <param name="payId">Pay表Id</param>
	public void InitItemList(int payId)
	{
		payID = payId;
		ExlRow lineRow = ExlDataMgr.Pay.GetRowById (payId);
		if (lineRow != null)
		{
			payItemInfo= Game.PayMsg.getProductItem(lineRow.GetRowField (ExlField_PayReward.Goods_ID).ToString ());
			IconSpr.mainTexture = GameAssetCache.LoadTexture(ExlField_Pay.Get_Res(payId),true ,true,true );
			if("1"==lineRow.GetRowField(ExlField_Pay.Hot).ToString())
			{
				remai.gameObject.SetActive(true);
			}
			else
			{
				remai.gameObject.SetActive(false);
			}
			string pay=string.Empty;
			// Price comes from the product item when the SDK knows it, otherwise from the table's
			// Pay column.
			if(payItemInfo!=null)
			{
				pay=payItemInfo.GetPrice_amount_micros ();
			}
			else
			{
				pay=lineRow.GetRowField (ExlField_Pay.Pay).ToString ();
			}
			payForMoney.text=pay;
			int getGold =(int) lineRow.GetRowField (ExlField_Pay.Getgold);
			moneyCount_Label.text =getGold.ToQianFenHaoString ()+" G";

			proID=lineRow.GetRowField(ExlField_Pay.Goods_ID).ToString ();
			moreMoney.text = string.Empty;
			xiangou.text = string.Empty;
			topImg.SetActive (false);
			button.isEnabled = true;
			GameDebug.Log ("proID=="+proID+", everyday limit== "+(int)lineRow.GetRowField (ExlField_Pay.Limit),"MyDebug=");
			// A positive daily limit is checked against the product's day count, or the test
			// entry's arg3 when there is no item; reaching it disables the button and shows the
			// top marker, otherwise text 2000076 is shown.
			if((int)lineRow.GetRowField (ExlField_Pay.Limit)>0)
			{
				moreMoney.text=string.Empty ;
				if(payItemInfo != null)
				{
					GameDebug.Log("this.payItemInfo != null , count==="+payItemInfo.GetDayCount(),"MyDebug=");
                    if (payItemInfo.GetDayCount() >= (int)lineRow.GetRowField(ExlField_Pay.Limit))
					{
						button.isEnabled=false;
						topImg.SetActive(true);
					}
					else
					{
						xiangou.text = ExlDataMgr.GetText(2000076);
					}
				}
				else
				{
					PBArg3 test = SdkforWin.testGetItem(payId);
					GameDebug.Log("this.payItemInfo == null ,SdkforWin.testGetItem count==="+(test != null ? test.arg3.ToString() : "null"),"MyDebug=");
					if(test != null && test.arg3 >= (int)lineRow.GetRowField (ExlField_Pay.Limit))
					{
						topImg.SetActive(true);
						button.isEnabled = false;
					}
					else
					{
						xiangou.text = ExlDataMgr.GetText(2000076);
					}
				}
			}
			// Once the item has been bought at least once, the first-purchase bonus gives way to
			// the timed bouns_d bonus, whose seconds are the bouns_d_ts end date minus now; before
			// that the Bouns_f amount and text 2000075 appear. In test mode the test list is used
			// even when a product item exists.
			if((int)lineRow.GetRowField (ExlField_Pay.Bouns_f)>0) 
			{
				////	付费
				if(payItemInfo != null && !SdkforWin.isTestBuy)  
				{
					if(payItemInfo.GetAllCount() >= 1)
					{
						if((int)lineRow.GetRowField (ExlField_Pay.bouns_d) > 0)
						{
							int moreMoneyUp=(int)lineRow.GetRowField (ExlField_Pay.bouns_d);
							moreMoney.text=string.Empty ;
							moreMoneyStr=moreMoneyUp.ToQianFenHaoString ();
							times=double.Parse(PayAcvitityList.endDateSeconds(lineRow.GetRowField (ExlField_Pay.bouns_d_ts).ToString()))-double.Parse(PayAcvitityList.xDateSeconds());
							if(times>0)
							{
								bol=true;
							}
						}
						else
						{
							bol = false;
							moreMoneyStr = string.Empty;
						}
					}
					else
					{
						bol=false;
						int moreMoneyUp=(int)lineRow.GetRowField (ExlField_Pay.Bouns_f);
						moreMoney.text="+"+moreMoneyUp.ToQianFenHaoString ();
						xiangou.text = ExlDataMgr.GetText(2000075);
					}
				}
				else
				{
					PBArg3 test = SdkforWin.testGetItem(payId);
					if(test != null && test.arg2 >= 1)
					{
						if((int)lineRow.GetRowField (ExlField_Pay.bouns_d) > 0)
						{
							int moreMoneyUp=(int)lineRow.GetRowField (ExlField_Pay.bouns_d);
							moreMoney.text=string.Empty ;
							moreMoneyStr=moreMoneyUp.ToQianFenHaoString ();
							times=double.Parse(PayAcvitityList.endDateSeconds(lineRow.GetRowField (ExlField_Pay.bouns_d_ts).ToString()))-double.Parse(PayAcvitityList.xDateSeconds());
							if(times>0)
							{
								bol=true;
							}
						}
						else
						{
							bol = false;
							moreMoneyStr = string.Empty;
						}
					}
					else
					{
						bol=false;
						int moreMoneyUp=(int)lineRow.GetRowField (ExlField_Pay.Bouns_f);
						moreMoney.text="+"+moreMoneyUp.ToQianFenHaoString ();
						xiangou.text = ExlDataMgr.GetText(2000075);
					}
				}
			} 
			else 
			{
				if((int)lineRow.GetRowField (ExlField_Pay.bouns_d) > 0)
				{
					int moreMoneyUp=(int)lineRow.GetRowField (ExlField_Pay.bouns_d);
					moreMoney.text=string.Empty ;
					// This timer shows the row's Getgold amount as its bonus text.
					moreMoneyStr=getGold.ToQianFenHaoString ();
					times=double.Parse(PayAcvitityList.endDateSeconds(lineRow.GetRowField (ExlField_Pay.bouns_d_ts).ToString()))-double.Parse(PayAcvitityList.xDateSeconds());
					if(times>0)
					{
						bol=true;
					}
				}
				else
				{
					bol = false;
					moreMoneyStr = string.Empty;
				}
			}
		}
	}

	public void timeOver()
	{
		moreMoney.text=string.Empty ;
	}

	private void GetAllianceByGifts(int payID)
	{
		ExlRow row = ExlDataMgr.AllianceGift.GetRowById(payID*index);
		if (row != null)
		{
		}
	}

	public void Btn_Pay()
	{
		// Locks the button for up to 40 seconds and shows a 20-second mask while the server checks
		// the pay ID.
		delatTime = 40;
		isClickBuy = true;
		button.isEnabled = false;
		LittleLoading.Open(20);
		GameSendMsg.SendC2SPayCheck (payID);
	}
	void S2CPayCheck(PBIntKeyValue info)
	{
		LittleLoading.Close();
		// The mask is closed before the ID check, so a reply for another entry still closes it.
		if (info == null ||info.key!=payID)
		{
			return;
		}
		// Value 1 shows message -10017 instead of buying; any other value starts the purchase with
		// the product's ID, or the table's goods ID when no item exists.
		if(info.value ==1)
		{
			// 提示可以领取赠送钻石
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10017);
		}
		else  //可以购买
		{
			if(payItemInfo != null)
			{
				SdkforWin.ThroughArgs(payItemInfo.GetProductID());
			}
			else
			{
				SdkforWin.ThroughArgs(proID);
			}
		}
    }

}
