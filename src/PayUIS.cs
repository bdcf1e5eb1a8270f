/*
 * Builds the pay screen and keeps a single reachable instance of it. On enable it subscribes to
 * three Game events and runs Init. Init reads the player's total charged gold and clears and
 * refills the PayAcvitityList panel. When there is more than one activity, it adds page-indicator
 * objects drawn from a reusable pool. It then moves the product list below or above the activity
 * area. Start fills that list from rows of the Pay table, filtered against the SDK's product list
 * when SDK payment is in use. The list prefab and scroll view that InitItem needs are first loaded
 * by Init, which runs from OnEnable before Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PayUIS : ComponentBase
{
	/// <summary>
	/// Loaded on first use in PayGetChargeActivityResp and instantiated by CreatMyItemList, so Init
	/// must have run before InitItem builds rows.
	/// </summary>
	private GameObject ItemListPrefab;

	public GameObject PayUIPrefab;

	public GameObject ItemParents;

	public GameObject PayActicityPanpel;

	public UILabel PlayerMoneys;

	public UILabel GetMoreMoney;

	public UILabel LevelforMoney;

	public GameObject PayListPrefabs;

	public UILabel textLabel;

	private List<GameObject> itemList = new List<GameObject>();

	private UIScrollView sView;

	private float slider_index;

	public UISlider slider;

	public bool isShowLabel = true;

	private GameObject obj;

	private IList buyItemList;

	public PayAcvitityList pal;

	/// <summary>
	/// Assigned in Awake; Instance returns the last PayUIS whose Awake ran, or null before any has.
	/// </summary>
	private static PayUIS _Instance;

	private GameObject changeSpritePre;

	/// <summary>
	/// Pool of page-indicator objects; UnActiveChildren hides them and GetFreePayChange reactivates
	/// them instead of creating new ones.
	/// </summary>
	private List<GameObject> total = new List<GameObject>();

	private int moneycount;

	public static PayUIS Instance
	{
		get
		{
			return PayUIS._Instance;
		}
	}

	/// <summary>
	/// Each handler added here is removed in OnDisable with an equal delegate (same target and
	/// method), so reopening the screen never stacks subscriptions.
	/// </summary>
	private void OnEnable()
	{
		Singleton<Game>.Instance.Pay_total_charge_gold += new Game.OnS2CPayTotal_change_gold_Del(this.InstancePayTotalChargeGold);
		Singleton<Game>.Instance.InitPayListEvt += new Game.OnInitPayList(this.initItem);
		Singleton<Game>.Instance.OnS2CMonthRewardEvt += new Game.OnS2CMonthReward(this.S2CMonthRewardUpdate);
		this.Init();
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.Pay_total_charge_gold -= new Game.OnS2CPayTotal_change_gold_Del(this.InstancePayTotalChargeGold);
		Singleton<Game>.Instance.InitPayListEvt -= new Game.OnInitPayList(this.initItem);
		Singleton<Game>.Instance.OnS2CMonthRewardEvt -= new Game.OnS2CMonthReward(this.S2CMonthRewardUpdate);
	}

	private void S2CMonthRewardUpdate()
	{
		this.Init();
	}

	private void Awake()
	{
		PayUIS._Instance = this;
		base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2904), ExlField_StrategyId.GetUIToStrategyId("AllianceMainUI"), true);
	}

	private void Start()
	{
		this.InitItem();
	}

	/// <summary>
	/// Order matters: the lists are cleared, then GetActivityCount refills Activity_exl_List, and
	/// only then is its count used to build indicators and position the product list.
	/// </summary>
	public void Init()
	{
		this.GetGoldClientRoleInfo();
		this.pal = this.PayActicityPanpel.GetComponent<PayAcvitityList>();
		if (this.pal.Activity_change_List != null)
		{
			this.pal.Activity_change_List.Clear();
		}
		if (this.pal.Activity_exl_List != null && this.pal.Activity_exl_List.Count > 0)
		{
			this.pal.Activity_exl_List.Clear();
		}
		this.pal.uiCenterOnChild.Recenter();
		// Hides every indicator so the loop below can hand pooled ones out again from index 0.
		this.UnActiveChildren(this.pal.Activity_changeList.transform);
		this.pal.GetActivityCount();
		// A single activity gets no indicators. With 3 activities, three pooled objects are
		// activated, and the first gets a different texture from the other two.
		if (this.pal.Activity_exl_List.Count > 1)
		{
			for (int i = 0; i < this.pal.Activity_exl_List.Count; i++)
			{
				GameObject freePayChange = this.GetFreePayChange();
				if (i == 0)
				{
					freePayChange.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan", true, true, true);
				}
				else
				{
					freePayChange.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui", true, true, true);
				}
				this.pal.Activity_change_List.Add(freePayChange);
			}
			if (this.pal.Activity_changeList != null)
			{
				this.pal.Activity_changeList.GetComponent<UIGrid>().Reposition();
			}
		}
		this.pal.InitPayAcvitityList();
		this.PayGetChargeActivityResp();
	}

	/// <summary>
	/// Returns the first non-null, inactive pooled object after activating it. Only when none is
	/// free is a new child of Activity_changeList created and added to the pool.
	/// </summary>
	private GameObject GetFreePayChange()
	{
		if (this.changeSpritePre == null)
		{
			this.changeSpritePre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_change", false, true, true);
		}
		for (int i = 0; i < this.total.Count; i++)
		{
			if (this.total[i] != null && !this.total[i].gameObject.activeSelf)
			{
				this.total[i].gameObject.SetActive(true);
				return this.total[i].gameObject;
			}
		}
		GameObject changeObject = NGUITools.AddChild(this.pal.Activity_changeList, this.changeSpritePre);
		this.total.Add(changeObject);
		return changeObject;
	}

	private void UnActiveChildren(Transform parent)
	{
		if (parent != null && parent.childCount > 0)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				parent.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	private void initItem()
	{
		LittleLoading.Close();
	}

	/// <summary>
	/// Caches the scroll view and list prefab, then sets the list panel's top anchor. It is -585
	/// when activities exist and -110 otherwise, and the label sits 15 above it, at -570 or -95.
	/// </summary>
	public void PayGetChargeActivityResp()
	{
		if (this.sView == null)
		{
			this.sView = this.ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
		}
		if (this.ItemListPrefab == null)
		{
			this.ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/payList", false, true, true);
		}
		int activityTop;
		int defaultTop;
		if (this.pal.Activity_exl_List.Count != 0)
		{
			activityTop = -585;
			this.textLabel.gameObject.SetActive(true);
			this.textLabel.transform.localPosition = new Vector3(this.textLabel.transform.localPosition.x, (float)activityTop + 15f, this.textLabel.transform.localPosition.z);
			this.PayListPrefabs.GetComponent<UIPanel>().topAnchor.absolute = activityTop;
		}
		else
		{
			defaultTop = -110;
			this.textLabel.gameObject.SetActive(true);
			this.textLabel.transform.localPosition = new Vector3(this.textLabel.transform.localPosition.x, (float)defaultTop + 15f, this.textLabel.transform.localPosition.z);
			this.PayListPrefabs.GetComponent<UIPanel>().topAnchor.absolute = defaultTop;
		}
		this.PayListPrefabs.GetComponent<UIPanel>().ResetAnchors();
		this.PayListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
		this.ItemParents.GetComponent<UITable>().Reposition();
		this.sView.RepositionLate();
		this.PayListPrefabs.GetComponent<UIPanel>().ResetAnchors();
		this.PayListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
	}

	private void InstancePayTotalChargeGold()
	{
		this.GetGoldClientRoleInfo();
	}

	private void Update()
	{
		this.slider.value = this.slider_index;
	}

	private void GetGoldClientRoleInfo()
	{
		// The server total is truncated to int.
		this.moneycount = (int)Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold;
		this.GetGoldForLevel(this.moneycount);
	}

	private void GetGoldForLevel(int goldcount)
	{
	}

	/// <summary>
	/// Destroys existing rows and rebuilds them from the Pay table, keeping only rows whose
	/// DealType equals the fixed value 2.
	/// </summary>
	private void InitItem()
	{
		NGUITools.ClearChildren(this.ItemParents.transform, true);
		int dealType = 2;
		GameDebug.Log("===========PayUIS============Deviece dealType=== " + dealType, "MyDebug=");
		// With SDK payment active and a non-empty product list, a row is listed only if its
		// Goods_ID text equals some product's id. The break adds at most one item per row even if
		// ids repeat. Otherwise every type-2 row is listed.
		if (FunPlus_SDK.isPayUsed && Game.PayMsg.payItemList.Count > 0)
		{
			for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++)
			{
				ExlRow row = ExlDataMgr.Pay.GetRowByIndex(i);
				if (row != null && (int)row.GetRowField(ExlField_Pay.DealType) == dealType)
				{
					for (int j = 0; j < Game.PayMsg.payItemList.Count; j++)
					{
						string productId = Game.PayMsg.payItemList[j].GetProductID();
						if (productId == row.GetRowField(ExlField_Pay.Goods_ID).ToString())
						{
							this.CreatMyItemList((int)row.GetRowField(ExlField_Pay.PayID));
							break;
						}
					}
				}
			}
		}
		else
		{
			for (int k = 0; k < ExlDataMgr.Pay.GetRowCount(); k++)
			{
				ExlRow payRow = ExlDataMgr.Pay.GetRowByIndex(k);
				if (payRow != null && (int)payRow.GetRowField(ExlField_Pay.DealType) == dealType)
				{
					this.CreatMyItemList((int)payRow.GetRowField(ExlField_Pay.PayID));
				}
			}
		}
		this.ItemParents.GetComponent<UITable>().Reposition();
		this.sView.RepositionLate();
		this.PayListPrefabs.GetComponent<UIPanel>().ResetAnchors();
		this.PayListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
	}

	/// <summary>
	/// Names the row from its PayId padded to four digits, for example 7 gives Pay0007. Limited
	/// rows (GetLimit == 1) are all named Pay1000. A row whose button ends up disabled after
	/// InitItemList is renamed Pay9999.
	/// </summary>
	private void CreatMyItemList(int PayId)
	{
		GameObject item = NGUITools.AddChild(this.ItemParents, this.ItemListPrefab);
		if (ExlField_Pay.GetLimit(PayId) == 1)
		{
			item.name = "Pay" + string.Format("{0:d4}", 1000);
		}
		else
		{
			item.name = "Pay" + string.Format("{0:d4}", PayId);
		}
		this.itemList.Add(item);
		UIDragScrollView dragScroll = item.GetComponent<UIDragScrollView>();
		// Looks the scroll view up again each time, so dragging works even if
		// PayGetChargeActivityResp has not cached it yet.
		this.sView = this.ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
		dragScroll.scrollView = this.sView;
		payInfo info = item.GetComponent<payInfo>();
		info.InitItemList(PayId);
		if (!info.button.isEnabled)
		{
			item.name = "Pay" + string.Format("{0:d4}", 9999);
		}
	}

	public void BtnPayInformation()
	{
		WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/Pay_Information", 0);
	}

	public void Btn_PayToPopuForWindow()
	{
		WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayPopupPayUI", 0);
	}
}
