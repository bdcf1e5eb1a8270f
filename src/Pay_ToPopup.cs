/*
 * Shows a one-off charge-reward popup for an S2CPayReward. PayGetChargeActivityResp fills prices,
 * title and gold, builds one reward row per entry of the reward string, and starts a countdown.
 * Update then counts the remaining seconds down and closes the popup at zero. Btn_pay passes a
 * product id to SdkforWin, preferring the store product that matches the reward's goodsId. The row
 * prefab is loaded in Awake, which must run before any rows are built.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class Pay_ToPopup : ComponentBase
{
	public GameObject PayToPopupPrefab;

	public UILabel GoldMoreLabel;

	public UILabel GoldLabel;

	public UILabel TimeTxt;

	public UILabel PriceTxt;

	public UILabel oldPriceTxt;

	public UILabel ItemWorth;

	public GameObject ItemParents;

	public UITexture Meinv;

	private GameObject ItemListPrefab;

	private UIScrollView sView;

	public S2CPayReward _curPayReward;

	private List<PBChargeActivity> ChargeActivity = new List<PBChargeActivity>();

	private List<PBReward> Reward = new List<PBReward>();

	private List<GameObject> itemList = new List<GameObject>();

	private Product_Pay payItemInfo;

	/// <summary>
	/// Remaining seconds of the offer; set in PayGetChargeActivityResp and decreased in Update.
	/// </summary>
	private double Times;

	private string TimeStr;

	public UILabel Title;

	/// <summary>
	/// Turns on the countdown in Update; it is set only after PayGetChargeActivityResp has filled
	/// Times.
	/// </summary>
	private bool bol;

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Awake()
	{
		this.ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList", false, true, true);
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.bol)
		{
			// Uses unscaled real time, so the countdown is not affected by time scale. Times is
			// truncated for display and for the close check, so 0.7 seconds left already counts as
			// 0 and closes the popup.
			this.Times -= RealTime.deltaTime;
			this.TimeStr = DateTimeExtend.ToSmartTimeFormatString((int)this.Times);
			this.TimeTxt.text = string.Format(ExlDataMgr.GetText(2905), this.TimeStr);
			if ((int)this.Times <= 0)
			{
				this.Btn_ClickClosePayToPopup();
			}
		}
	}

	/// <summary>
	/// A null reward is stored and then returns with nothing shown and no countdown. The time
	/// helpers return numeric strings that are parsed with long.Parse, which throws if one is not
	/// numeric.
	/// </summary>
	public void PayGetChargeActivityResp(S2CPayReward payReward, string price)
	{
		string currencyText = string.Empty;
		this._curPayReward = payReward;
		if (payReward == null)
		{
			return;
		}
		this.payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
		this.PriceTxt.text = price.ToString();
		long nowSeconds = long.Parse(PayAcvitityList.xDateSeconds());
		long endSeconds = long.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs));
		long startSeconds = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
		long rewardDuration = (long)(payReward.rewardHour * 3600);
		// Keeps every character that is not a digit (48–57) or '.' (46) as the currency text, so
		// "US$4.99" yields "US$".
		for (int i = 0; i < this.PriceTxt.text.Length; i++)
		{
			int ch = (int)this.PriceTxt.text[i];
			if ((ch >= 48 && ch <= 57) || ch == 46)
			{
				continue;
			}
			currencyText += this.PriceTxt.text[i];
		}
		// Without store product info, the old price is pay × payShould, for example 4.99 × 2 =
		// "9.98". With it, the product's price is treated as micros: 4990000 × 2 / 1E+06 also
		// gives "9.98".
		if (this.payItemInfo == null)
		{
			float pay = float.Parse(payReward.pay);
			float payShould = float.Parse(payReward.payShould);
			this.oldPriceTxt.text = currencyText + string.Format("{0:f2}", pay * payShould);
		}
		else
		{
			this.oldPriceTxt.text = currencyText + string.Format("{0:f2}", this.payItemInfo.GetPrice() * float.Parse(payReward.payShould) / 1E+06f);
		}
		int rewardCnd = payReward.rewardCnd;
		// A rewardCnd of 0 counts down to rewardTs. Otherwise the window is start + rewardHour ×
		// 3600 but never past rewardTs. For example, rewardHour 24 adds 86400 seconds, and the
		// result minus now becomes Times.
		if (rewardCnd == 0)
		{
			this.Times = double.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
		}
		else
		{
			long currentSeconds = long.Parse(PayAcvitityList.xDateSeconds());
			if (SdkforWin.isTestBuy)
			{
				int testStart = SdkforWin.testRewardGetItem(payReward.id);
				long testEnd = (long)testStart + rewardDuration;
				if (testEnd > endSeconds)
				{
					this.Times = (double)(endSeconds - nowSeconds);
				}
				else if (testEnd <= endSeconds)
				{
					this.Times = (double)(testEnd - nowSeconds);
				}
			}
			else
			{
				GUIDebugger.AddDebugString("------Pay_Topopup-----");
				Product_Pay productItem = Game.PayMsg.getProductItem(payReward.goodsId);
				// Without a matching product, the window end falls back to rewardTs itself.
				int startTime = (productItem != null) ? productItem.GetCND_Start_time() : 0;
				long rewardEnd = (productItem != null) ? ((long)startTime + rewardDuration) : endSeconds;
				if (rewardEnd > endSeconds)
				{
					this.Times = (double)(endSeconds - nowSeconds);
				}
				else if (rewardEnd <= endSeconds)
				{
					this.Times = (double)(rewardEnd - nowSeconds);
				}
			}
		}
		this.bol = true;
		this.GoldLabel.text = payReward.getgold.ToString();
		this.Title.text = ExlDataMgr.GetTranslation(payReward.heading);
		this.CreateGoldPackage(payReward.reward);
	}

	/// <summary>
	/// Only bgp values 0, 1 and 2 change the picture and its position; any other value leaves Meinv
	/// as it was.
	/// </summary>
	private void SetTextureLocation(int bgp)
	{
		if (bgp == 0)
		{
			this.Meinv.gameObject.transform.localPosition = new Vector3(-157.2f, 233f, 0f);
			this.Meinv.mainTexture = GameAssetCache.LoadTexture("Textures/SimpleTexture/CZ-meinv", true, true, true);
			this.Meinv.MakePixelPerfect();
		}
		else if (bgp == 1)
		{
			this.Meinv.gameObject.transform.localPosition = new Vector3(-133.5f, 338.9f, 0f);
			this.Meinv.mainTexture = GameAssetCache.LoadTexture("Textures/SimpleTexture/CZ-chengshi", true, true, true);
			this.Meinv.MakePixelPerfect();
		}
		else if (bgp == 2)
		{
			this.Meinv.gameObject.transform.localPosition = new Vector3(-145f, 297f, 0f);
			this.Meinv.mainTexture = GameAssetCache.LoadTexture("Textures/SimpleTexture/CZ-qishi", true, true, true);
			this.Meinv.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Reward is a comma-separated list of "id:count" entries, for example "101:5,102:1". Each
	/// entry gets one row named from its id part, and Paypackage_info parses the entry.
	/// </summary>
	private void CreateGoldPackage(string Reward)
	{
		string[] items = Reward.Split(new char[]
		{
			','
		});
		foreach (string item in items)
		{
			GameObject package = NGUITools.AddChild(this.ItemParents, this.ItemListPrefab);
			package.name = "PayPackage" + string.Format("{0:d3}", item.Split(new char[]
			{
				':'
			})[0]);
			this.itemList.Add(package);
			UIDragScrollView dragScroll = package.GetComponent<UIDragScrollView>();
			this.sView = this.ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
			dragScroll.scrollView = this.sView;
			Paypackage_info packageInfo = package.GetComponent<Paypackage_info>();
			packageInfo.InitItemList(item);
		}
		this.ItemParents.GetComponent<UITable>().Reposition();
		this.sView.ResetPosition();
	}

	/// <summary>
	/// Appends one extra row named ZZZZPayPackage, which Paypackage_info.showfaerie fills with
	/// fixed icon and text.
	/// </summary>
	private void showfaerie()
	{
		GameObject package = NGUITools.AddChild(this.ItemParents, this.ItemListPrefab);
		package.name = "ZZZZPayPackage";
		this.itemList.Add(package);
		UIDragScrollView dragScroll = package.GetComponent<UIDragScrollView>();
		this.sView = this.ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
		dragScroll.scrollView = this.sView;
		Paypackage_info packageInfo = package.GetComponent<Paypackage_info>();
		packageInfo.showfaerie();
		this.ItemParents.GetComponent<UITable>().Reposition();
		this.sView.ResetPosition();
	}

	/// <summary>
	/// Prefers the store product's id and falls back to the reward's goodsId when no product
	/// matched.
	/// </summary>
	public void Btn_pay()
	{
		if (this.payItemInfo != null)
		{
			SdkforWin.ThroughArgs(this.payItemInfo.GetProductID());
		}
		else
		{
			SdkforWin.ThroughArgs(this._curPayReward.goodsId);
		}
	}

	public void Btn_ClickClosePayToPopup()
	{
		if (this.PayToPopupPrefab != null)
		{
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
	}
}
