/*
 * Drives a panel for buying a CV, or for upgrading an owned one, either through an SDK store
 * product or, for an upgrade with buy type 1, by spending gold and three materials. CvGoldInit is
 * the entry point: it picks the buy or upgrade layout and price, resets the sliders, then runs
 * SetInfoShow, SetBarText and SetValueShowBar in that order, because each reads the Now, NowAdd
 * and Max fields the one before it filled. Update then counts the offer time down once per real
 * second, closing all world windows at zero, and steps the six stat sliders toward their targets
 * before appending the upgrade gains. ClickBuyBt sends the store purchase or the upgrade request,
 * then closes the window.
 */
using UnityEngine;

public class CvGoldBuyItem : ComponentBase
{

    /// <summary>
    /// Shown in buy mode and used there as HaveAnr's anchor; the upgrade anchor and the material
    /// group take its place in upgrade mode.
    /// </summary>
    public GameObject BuyCvAnchorsObj;
    public GameObject UpdataCvAnchorsObj;
    public UIWidget HaveAnr;
    public GameObject ItemGropObj;

    /// <summary>
    /// The three material slots of an upgrade; SetNeedItem fills them from the first three
    /// comma-separated entries of the target row's item counts and IDs.
    /// </summary>
    public CvComItem OneItem;
    public CvComItem TwoItem;
    public CvComItem ThreeItem;

    public UILabel CvNameTex;
    public UITexture CvIconTexture;


    public UISlider ForceSlider;
    public UISlider HpSlider;
    public UISlider ArmorSlider;
    public UISlider SpeedSlider;
    public UISlider TruckSlider;
    public UISlider ExplorationSlider;

    /// <summary>
    /// The NextCVID of the owned CV, set only in upgrade mode; the target's stats, boosts and store
    /// price are read with this ID.
    /// </summary>
    private int _UpCvID;
    private bool _IsUpGrade = false;
    /// <summary>
    /// Caps for each stat, from the _Z columns of NormalCVId's row; SetValueShowBar divides by
    /// them, and AllSliderInit zeroes them before each refresh.
    /// </summary>
    private float MaxForce = 0;
    private float MaxHp = 0;
    private float MaxArmor = 0;
    private float MaxSpeed = 0;
    private float MaxTruck = 0;
    private float MaxExploration = 0;

    /// <summary>
    /// Stats of NormalCVId at NormalLevel; in upgrade mode AddValueByAttId also folds the owned
    /// CV's special boosts into them.
    /// </summary>
    private int NowForce = 0;
    private int NowHp = 0;
    private int NowArmor = 0;
    private int NowSpeed = 0;
    private int NowTruck = 0;
    private int NowExploration = 0;

    /// <summary>
    /// In buy mode, the boost of the shown CV. In upgrade mode, first the target's full stats,
    /// then, after SetBarText, its gain over the Now values; only positive values get a "+" label.
    /// </summary>
    private int NowAddForce = 0;
    private int NowAddHp = 0;
    private int NowAddArmor = 0;
    private int NowAddSpeed = 0;
    private int NowAddTruck = 0;
    private int NowAddExploration = 0;

    /// <summary>
    /// Target fractions that Update animates each slider toward.
    /// </summary>
    private float SliderForce = 0;
    private float SliderHp = 0;
    private float SliderArmor = 0;
    private float SliderSpeed = 0;
    private float SliderTruck = 0;
    private float SliderExploration = 0;

    /// <summary>
    /// Fractions of the gains, passed to each slider's AddValue once all six sliders have settled.
    /// </summary>
    private float AddSliderForce = 0;
    private float AddSliderHp = 0;
    private float AddSliderArmor = 0;
    private float AddSliderSpeed = 0;
    private float AddSliderTruck = 0;
    private float AddSliderExploration = 0;

    private int curCVTotalZhiHuiLi = 0;

    public UILabel ForceTex;
    public UILabel HpTex;
    public UILabel ArmorTex;
    public UILabel SpeedTex;
    public UILabel TruckTex;
    public UILabel ExplorationTex;

    public UILabel AddForceTex;
    public UILabel AddHpTex;
    public UILabel AddArmorTex;
    public UILabel AddSpeedTex;
    public UILabel AddTruckTex;
    public UILabel AddExplorationTex;


    public UILabel AttributeOneTex;
    public UILabel AttributeTwoTex;
    public UILabel AttributeThreeTex;

    public UILabel BuyCvTex; //购买
    public UILabel BuyCvBtTex;

    public UILabel GoldFontLa;
    public UILabel GoldNumLa;
    public UISprite GoldSp;
    public UISprite GoldIcon;
    public UISprite GoldIconBg;

    public UIButton BuyAndUp;//确定按钮

    /// <summary>
    /// Id and level whose stats form the base; the level stays 1 in buy mode and becomes the owned
    /// CV's level in upgrade mode.
    /// </summary>
    int NormalLevel = 1;
    int NormalCVId = 1;
	public UILabel TimeCountLa;
	private string timeRes = "00:00:00";
	public UILabel TopTitleLa;
	public GameObject DisCountObj;
	public UILabel PriceTitleLa;
	public UILabel NoPriceLa;
	public UILabel PriceLa;

	/// <summary>
	/// Set by Update when a slider reaches its target: 1 HP, 2 armor, 3 speed, 4 exploration, 5
	/// force, 6 truck; SetInfoShow clears all of them.
	/// </summary>
	bool flag1 = false;
	bool flag2 = false;
	bool flag3 = false;
	bool flag4 = false;
	bool flag5 = false;
	bool flag6 = false;

	private string timeStr;
	/// <summary>
	/// Null when Game.PayMsg has no product for NeedGoldID; ClickBuyBt then passes NeedGoldID
	/// itself to the SDK.
	/// </summary>
	private Product_Pay payItemInfo; //如果是通过 sdk 购买Cv   获取的内购 物品信息  

	private string NeedGoldID = ""; //确定购买Cv 按钮 需要的商品 ID；

	private string BtGoldString = "";
	/// <summary>
	/// Despite the name, true means the player owns at least the required count of all three
	/// materials; ClickBuyBt refuses the upgrade when it is false.
	/// </summary>
	private bool IsMaterialLack = false;//判断材料是否不足
	/// <summary>
	/// True when the gold price in GoldNumLa is at most the player's gold; false blocks the
	/// upgrade.
	/// </summary>
	private bool IsGoldlLack = false; //确认玩家是否 有足够的元宝；


	/// <summary>
	/// isChange stays true until every slider has settled; in this code isCanChange is only ever
	/// set to true, and both are set by SetInfoShow. Update animates only while both are true.
	/// </summary>
	private bool isChange = false;



	bool isCanChange = false;
	//延迟
	private float delayCuredTime = 1f;
	//下次进入时间
	private float nextCuredTime;

	public float CureTime = -1; //用作界面的下一次计算的时间；

	/// <summary>
	/// Seconds left on the offer, copied from GoldBuyTime or GoldUpGradeTime in CvGoldInit and
	/// lowered by one on each tick in Update.
	/// </summary>
	private float ResTime;

	void Start()
	{
	}

	/// <summary>
	/// Fills the Max, Now and, in upgrade mode, NowAdd fields for NormalLevel, then applies the
	/// special boosts of the owned CV and, when upgrading, of the target. It rearms the slider
	/// animation by clearing the six flags and setting isChange, and must run before SetBarText.
	/// </summary>
	public void SetInfoShow()
	{
		flag1 = false;
		flag2 = false;
		flag3 = false;
		flag4 = false;
		flag5 = false;
		flag6 = false;

		ExlRow row = null;
		ExlRow RowTwo = null;
		row = ExlDataMgr.CVData.GetRowById(NormalCVId);
		if (row != null)
		{
			// The HP cap is parsed from the field's text, while the other caps are cast; when
			// called from CvGoldInit and NormalCVId has no row, every cap stays at the zero
			// AllSliderInit left.
			MaxHp = (int.Parse(row.GetRowField(ExlField_CVData.CV_HP_Z).ToString()));
		}
		NowHp = ExlField_CVData.GetHpRealValue(NormalCVId, NormalLevel);
		NowArmor = ExlField_CVData.GetDefRealValue(NormalCVId, NormalLevel);
		NowSpeed = ExlField_CVData.GetSpeedRealValue(NormalCVId, NormalLevel);
		NowForce = ExlField_CVData.GetCommandRealValue(NormalCVId, NormalLevel);
		NowTruck = ExlField_CVData.GetLoadRealValue(NormalCVId, NormalLevel);
		NowExploration = ExlField_CVData.GetGatherRealValue(NormalCVId, NormalLevel);

		if (_IsUpGrade)
		{
			// Holds the target's full stats at the owned CV's level for now; SetBarText later
			// turns them into differences.
			NowAddHp = ExlField_CVData.GetHpRealValue(_UpCvID, NormalLevel);
			NowAddArmor = ExlField_CVData.GetDefRealValue(_UpCvID, NormalLevel);
			NowAddSpeed = ExlField_CVData.GetSpeedRealValue(_UpCvID, NormalLevel);
			NowAddForce = ExlField_CVData.GetCommandRealValue(_UpCvID, NormalLevel);
			NowAddTruck = ExlField_CVData.GetLoadRealValue(_UpCvID, NormalLevel);
			NowAddExploration = ExlField_CVData.GetGatherRealValue(_UpCvID, NormalLevel);
		}
		if (row != null)
		{
			MaxArmor = (int)row.GetRowField(ExlField_CVData.CVDef_Z);
		}
		NowArmor = ExlField_CVData.GetDefRealValue(NormalCVId, NormalLevel);
		if (row != null)
		{
			MaxSpeed = (int)row.GetRowField(ExlField_CVData.Speed_Z);
		}
		if (row != null)
		{
			MaxForce = (int)row.GetRowField(ExlField_CVData.Command_Z);
		}
		if (row != null)
		{
			MaxTruck = (int)row.GetRowField(ExlField_CVData.Cargo_Z);
		}
		if (row != null)
		{
			MaxExploration = (int)row.GetRowField(ExlField_CVData.Gather_Z);
		}

		isChange = true;
		isCanChange = true;

		// Order matters: the owned row's boosts go into Now (upgrade) or NowAdd (buy) before the
		// target row adds its boosts into NowAdd.
		SetAddProfileValue(row);
		if (_IsUpGrade)
		{
			RowTwo = ExlDataMgr.CVData.GetRowById(_UpCvID);
			SetAddProfileValue(RowTwo, true);
		}
	}

	/// <summary>
	/// Hides all six gain labels so a previous showing cannot leave a stale "+" visible; SetBarText
	/// reopens only those with a positive gain.
	/// </summary>
	private void SetAddTextActive()
	{
		if (AddForceTex.gameObject.activeSelf)
			AddForceTex.gameObject.SetActive(false);
		if (AddHpTex.gameObject.activeSelf)
			AddHpTex.gameObject.SetActive(false);
		if (AddArmorTex.gameObject.activeSelf)
			AddArmorTex.gameObject.SetActive(false);
		if (AddSpeedTex.gameObject.activeSelf)
			AddSpeedTex.gameObject.SetActive(false);
		if (AddTruckTex.gameObject.activeSelf)
			AddTruckTex.gameObject.SetActive(false);
		if (AddExplorationTex.gameObject.activeSelf)
			AddExplorationTex.gameObject.SetActive(false);
	}

	/// <summary>
	/// Empties the sliders so the Update animation starts from zero, and clears caps and fractions
	/// before SetInfoShow refills them.
	/// </summary>
	private void AllSliderInit()
	{
		ForceSlider.value = 0;
		HpSlider.value = 0;
		ArmorSlider.value = 0;
		SpeedSlider.value = 0;
		TruckSlider.value = 0;
		ExplorationSlider.value = 0;

		MaxForce = 0;
		MaxHp = 0;
		MaxArmor = 0;
		MaxSpeed = 0;
		MaxTruck = 0;
		MaxExploration = 0;

		SliderForce = 0;
		SliderHp = 0;
		SliderArmor = 0;
		SliderSpeed = 0;
		SliderTruck = 0;
		SliderExploration = 0;

		AddSliderForce = 0;
		AddSliderHp = 0;
		AddSliderArmor = 0;
		AddSliderSpeed = 0;
		AddSliderTruck = 0;
		AddSliderExploration = 0;
	}

	/// <summary>
	/// Entry point for showing a CV. CvId is the CV to buy, or the owned CV to upgrade from when
	/// IsUpGrade is true. The helpers depend on the order here: price before SetNeedItem, then
	/// AllSliderInit before SetInfoShow, SetBarText and SetValueShowBar.
	/// </summary>
	public void CvGoldInit(int CvId = 0, bool IsUpGrade = false)
	{
		SetAddTextActive();

		_IsUpGrade = IsUpGrade;
		NormalCVId = CvId;

		BuyAndUp.enabled = true;
		SetGoldBtColor(true);
		NormalLevel = 1;
        //是否有升级卡，或购买卡。兵工厂元宝界面
		if (IsUpGrade == false)
		{
			// The countdown starts from whichever offer time matches the mode.
			ResTime = Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime;
		}
		else
		{
			ResTime = Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime;
		}

		ExlRow row = null;

		// In buy mode this row supplies the icon and name; in upgrade mode it is replaced by the
		// target's row.
		row = ExlDataMgr.CVData.GetRowById(NormalCVId);
        //true为有升级卡
		if (_IsUpGrade == true)
		{
			if (TopTitleLa != null)
			{
				TopTitleLa.text = ExlDataMgr.GetText(10401);
			}

			SetUpdataCvAnr();

			NormalLevel = Game.CVMgr.GetCVInfo(CvId).level;//根据CV的Id获取它的等级

			ExlRow _row = ExlDataMgr.CVData.GetRowById(CvId);//Cv的Id在CVData表的行

			if (_row != null)
			{
				_UpCvID = (int)_row.GetRowField(ExlField_CVData.NextCVID);//获取升级品质
			}

			row = ExlDataMgr.CVData.GetRowById(_UpCvID);//查询升级品质 搜到升级品质的表的第几行

			// Buy type 1 pays for the upgrade with gold and materials; any other type sells the
			// target CV as a store product.
			if (Game.CVMgr.GoldCvStrctInfoC.BuyType == 1)
			{
				Debug.Log(float.Parse(ExlField_GameConfig.GetArg1(103).ToString()));
				// Multiplier from game config 103 applied to the gold price; a value of 1 means no
				// discount.
				float discount = float.Parse(ExlField_GameConfig.GetArg1(103).ToString());
				// When UpdataCount is not 2, GoldNumLa holds the full price and the discount panel
				// shows the cut price beside it. When it is 2, GoldNumLa itself holds the cut
				// price, for example 1000 × 0.8 shows 800, with no panel.
				if(Game.CVMgr.GoldCvStrctInfoC.UpdataCount!=2)
				{
					if (discount != 1)
					{
						IsShowDiscount(true);
						if (row != null)
							SetGoldBtInfo(row.GetRowField(ExlField_CVData.GoldPrice).ToString(), false);
						if (row != null)
							SetDisCountInfo(int.Parse(row.GetRowField(ExlField_CVData.GoldPrice).ToString()));
					}
					else
					{
						IsShowDiscount(false);
						if (row != null)
							SetGoldBtInfo(row.GetRowField(ExlField_CVData.GoldPrice).ToString(), false);
					}
				}
				else
				{
					if (discount != 1)
					{
						IsShowDiscount(false);
						if (row != null)
						{
							float PriceNum = float.Parse(row.GetRowField(ExlField_CVData.GoldPrice).ToString());
							SetGoldBtInfo((PriceNum * discount).ToString(), false);
						}
					}
					else
					{
						IsShowDiscount(false);
						if (row != null)
							SetGoldBtInfo(row.GetRowField(ExlField_CVData.GoldPrice).ToString(), false);
					}
				}
				// Runs after the price is written because it compares GoldNumLa's text with the
				// player's gold.
				SetNeedItem(row);
				SetGoldBtShow(false);
			}
			else
			{
				// Upgrade through the store: the price shown is that of the target CV's goods ID.
				SetBuyCvAnr();
				SetGoodIdTex(_UpCvID);
				IsShowDiscount(false);
				SetGoldBtShow(true);
			}
		}
		else
		{
			IsShowDiscount(false);
			SetGoldBtShow(true);
			if (TopTitleLa != null)
			{
				TopTitleLa.text = ExlDataMgr.GetText(10400);
			}

			NormalCVId = CvId;

			SetBuyCvAnr();
			SetGoodIdTex(NormalCVId);
		}


		// Resets sliders and caps after the price steps but before the stat fields are filled.
		AllSliderInit();
		if (row != null)
		{
			CvIconTexture.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_CVData.BodyRes).ToString(), true, true, true);
			CvNameTex.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString());
			AttributeOneTex.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVSpecial).ToString());
		}


		SetInfoShow();
		SetBarText();
		SetValueShowBar();
	}

	/// <summary>
	/// Shows the store price for the CV's goods ID and keeps the product for ClickBuyBt; if the CV
	/// row is missing, the previous NeedGoldID is kept. With no store product it falls back to the
	/// PayReward table, where the last row with a matching Goods_ID sets a "$"-prefixed price; with
	/// no match the button text is left unchanged.
	/// </summary>
	private void SetGoodIdTex(int inputid)
	{
		ExlRow cvRow = ExlDataMgr.CVData.GetRowById(inputid);
		if (cvRow != null)
		{
			NeedGoldID = cvRow.GetRowField(ExlField_CVData.Goods_ID).ToString();
		}

		payItemInfo = Game.PayMsg.getProductItem(NeedGoldID);
		if (payItemInfo == null)
		{
			int countOne = ExlDataMgr.PayReward.GetRowCount();

			for (int i = 0; i < countOne; i++)
			{
				ExlRow payRewardRow = ExlDataMgr.PayReward.GetRowByIndex(i);

				if (payRewardRow != null && NeedGoldID == payRewardRow.GetRowField(ExlField_Pay.Goods_ID).ToString())
				{
					SetGoldBtInfo("$" + payRewardRow.GetRowField(ExlField_Pay.Pay).ToString(), true);
				}
			}
		}
		else
		{
			SetGoldBtInfo(payItemInfo.GetPrice_amount_micros(), true);
		}
	}

	/// <summary>
	/// Reads the target row's NextCVItemNum and NextCVItemID, each split on commas, and needs at
	/// least three entries in both; the first three fill the material slots. In upgrade mode it
	/// then sets the two sufficiency flags used by ClickBuyBt and recolors the gold labels.
	/// </summary>
	private void SetNeedItem(ExlRow Cvline = null)
	{
		string[] MaterialNum = null;

		string MaterialNumStr = Cvline.GetRowField(ExlField_CVData.NextCVItemNum).ToString();
		if (MaterialNumStr != null)
		{
			MaterialNum = MaterialNumStr.Split(',');
			if (MaterialNum != null)
			{
				OneItem.NeedItemNum = int.Parse(MaterialNum[0]);
				TwoItem.NeedItemNum = int.Parse(MaterialNum[1]);
				ThreeItem.NeedItemNum = int.Parse(MaterialNum[2]);
			}
		}

		MaterialNumStr = Cvline.GetRowField(ExlField_CVData.NextCVItemID).ToString();
		string[] MaterialID = MaterialNumStr.Split(',');
		if (MaterialNumStr != null && MaterialID != null)
		{
			OneItem.InitItem(int.Parse(MaterialID[0]));
			TwoItem.InitItem(int.Parse(MaterialID[1]));
			ThreeItem.InitItem(int.Parse(MaterialID[2]));
		}

		if (_IsUpGrade)
		{
			GoldFontLa.text = ExlDataMgr.GetText(3254);

			// The flag is true only when all three owned counts from AirPlaneMgr reach their
			// required counts.
			if (int.Parse(MaterialNum[0]) <= Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(MaterialID[0])) &&
				int.Parse(MaterialNum[1]) <= Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(MaterialID[1])) &&
				int.Parse(MaterialNum[2]) <= Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(MaterialID[2])))

			{
				IsMaterialLack = true;
			}
			else
			{
				IsMaterialLack = false;
			}

			// The price is read back from GoldNumLa, so the text there must parse as an integer.
			if (int.Parse(GoldNumLa.text) <= Singleton<Game>.Instance.ClientRoleInfo.gold)
			{
				IsGoldlLack = true;

				SetGoldBtColor(true);
			}
			else
			{
				IsGoldlLack = false;

				SetGoldBtColor(false);
			}
		}
	}

	/// <summary>
	/// Checks the row's three special boost slots; a slot counts only when its ID is not -1 and is
	/// below 200. The ID maps to an attribute through the RoleBoosts table, and the slot's value
	/// goes to AddValueByAttId. A missing boost row yields attribute 0, which matches no case and
	/// is dropped.
	/// </summary>
	private void SetAddProfileValue(ExlRow CvRow, bool newRow = false)
	{
		if (CvRow != null)
		{
			//Special 1
			int specialId = (int)CvRow.GetRowField(ExlField_CVData.SpecialBoostID_1);
			if (specialId != -1 && specialId < 200)
			{
				int attributeId = 0;
				ExlRow boostRow = ExlDataMgr.RoleBoosts.GetRowById(specialId);
				if (boostRow != null)
				{
					attributeId = (int)boostRow.GetRowField(ExlField_RoleBoosts.AttributeID);
				}
				int boostVal = (int)CvRow.GetRowField(ExlField_CVData.SpecialBoostVal_1);


				AddValueByAttId(attributeId, boostVal, newRow);

			}

			//Special 2
			int specialIdTwo = (int)CvRow.GetRowField(ExlField_CVData.SpecialBoostID_2);
			if (specialIdTwo != -1 && specialIdTwo < 200)
			{
				int attributeIdTwo = 0;
				ExlRow boostRowTwo = ExlDataMgr.RoleBoosts.GetRowById(specialIdTwo);
				if (boostRowTwo != null)
				{
					attributeIdTwo = (int)boostRowTwo.GetRowField(ExlField_RoleBoosts.AttributeID);
				}
				int boostValTwo = (int)CvRow.GetRowField(ExlField_CVData.SpecialBoostVal_2);

				AddValueByAttId(attributeIdTwo, boostValTwo, newRow);
			}

			//Special 3
			int specialIdThree = (int)CvRow.GetRowField(ExlField_CVData.SpecialBoostID_3);
			if (specialIdThree != -1 && specialIdThree < 200)
			{
				int attributeIdThree = 0;
				ExlRow boostRowThree = ExlDataMgr.RoleBoosts.GetRowById(specialIdThree);
				if (boostRowThree != null)
				{
					attributeIdThree = (int)boostRowThree.GetRowField(ExlField_RoleBoosts.AttributeID);
				}
				int boostValThree = (int)CvRow.GetRowField(ExlField_CVData.SpecialBoostVal_3);

				AddValueByAttId(attributeIdThree, boostValThree, newRow);
			}
		}
	}

	/// <summary>
	/// Writes the Now stats to the labels. In upgrade mode it then turns each NowAdd into target
	/// minus current; for example, NowHp 120 and NowAddHp 180 give +60. The subtraction is done in
	/// place, so this must run only once per SetInfoShow and before SetValueShowBar, which uses the
	/// differences.
	/// </summary>
	private void SetBarText()
	{
		HpTex.text = GameCoinUtil.ToQianFenHaoString(NowHp);
		ArmorTex.text = GameCoinUtil.ToQianFenHaoString(NowArmor);
		SpeedTex.text = GameCoinUtil.ToQianFenHaoString(NowSpeed) + " " + ExlDataMgr.GetText(4901);//apm
		ForceTex.text = GameCoinUtil.ToQianFenHaoString(NowForce);
		TruckTex.text = GameCoinUtil.ToQianFenHaoString(NowTruck) + " " + ExlDataMgr.GetText(4900);//吨
		ExplorationTex.text = GameCoinUtil.ToQianFenHaoString(NowExploration) + " " + ExlDataMgr.GetText(4904);//L/h

		if (_IsUpGrade)
		{
			NowAddArmor -= NowArmor;
			NowAddHp -= NowHp;
			NowAddSpeed -= NowSpeed;
			NowAddTruck -= NowTruck;
			NowAddForce -= NowForce;
			NowAddExploration -= NowExploration;
		}

		// A gain of zero or less leaves its label hidden by SetAddTextActive.
		if (NowAddArmor > 0)
		{
			if (!AddArmorTex.gameObject.activeSelf)
			{
				AddArmorTex.gameObject.SetActive(true);
			}
			AddArmorTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddArmor);
		}
		if (NowAddHp > 0)
		{
			if (!AddHpTex.gameObject.activeSelf)
			{
				AddHpTex.gameObject.SetActive(true);
			}
			AddHpTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddHp);
		}
		if (NowAddSpeed > 0)
		{
			if (!AddSpeedTex.gameObject.activeSelf)
			{
				AddSpeedTex.gameObject.SetActive(true);
			}
			AddSpeedTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddSpeed);
		}
		if (NowAddTruck > 0)
		{
			if (!AddTruckTex.gameObject.activeSelf)
			{
				AddTruckTex.gameObject.SetActive(true);
			}
			AddTruckTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddTruck);
		}
		if (NowAddForce > 0)
		{
			if (!AddForceTex.gameObject.activeSelf)
			{
				AddForceTex.gameObject.SetActive(true);
			}
			AddForceTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddForce);
		}
		if (NowAddExploration > 0)
		{
			if (!AddExplorationTex.gameObject.activeSelf)
			{
				AddExplorationTex.gameObject.SetActive(true);
			}
			AddExplorationTex.text = "+" + GameCoinUtil.ToQianFenHaoString(NowAddExploration);
		}
	}

	/// <summary>
	/// Turns stats into fractions of the caps. HP alone is scaled by the exponent in game config
	/// 83: with exponent 0.5, NowHp 25 and MaxHp 100 give 5/10 = 0.5, while armor 25 of 100 gives
	/// 0.25. Gains are always linear, HP included.
	/// </summary>
	private void SetValueShowBar()
	{
		float power = float.Parse(ExlField_GameConfig.GetArg1(83));
		SliderHp = ((Mathf.Pow(NowHp, power) * 1f) / (Mathf.Pow(MaxHp, power) * 1f));
		SliderArmor = ((NowArmor * 1f) / (MaxArmor * 1f));
		SliderSpeed = ((NowSpeed * 1f) / (MaxSpeed * 1f));
		SliderForce = ((NowForce * 1f) / (MaxForce * 1f));
		SliderTruck = ((NowTruck * 1f) / (MaxTruck * 1f));
		SliderExploration = ((NowExploration * 1f) / (MaxExploration * 1f));

		AddSliderArmor = (NowAddArmor * 1f) / (MaxArmor * 1f);
		AddSliderHp = (NowAddHp * 1f) / (MaxHp * 1f);
		AddSliderSpeed = (NowAddSpeed * 1f) / (MaxSpeed * 1f);
		AddSliderTruck = (NowAddTruck * 1f) / (MaxTruck * 1f);
		AddSliderForce = (NowAddForce * 1f) / (MaxForce * 1f);
		AddSliderExploration = (NowAddExploration * 1f) / (MaxExploration * 1f);
	}

	/// <summary>
	/// Routes a boost to the stat whose attribute ID matches; other IDs are ignored. For the owned
	/// CV in buy mode the boost replaces the NowAdd value, in upgrade mode it is added to the Now
	/// value, and for the target row (newRow) it is added to the NowAdd value.
	/// </summary>
	private void AddValueByAttId(int attributeId, int val, bool newRow = false)
	{
		switch (attributeId)
		{
			case 2://护甲
				// In buy mode, two slots on the same attribute do not sum: the later slot's value
				// replaces the earlier one.
				if (newRow == false && _IsUpGrade == false)
				{
					NowAddArmor = val;
				}
				else if (newRow == false && _IsUpGrade == true)
				{
					NowArmor += val;
				}
				else
				{
					NowAddArmor += val;
				}
				break;
			case 3://血量
				if (newRow == false && _IsUpGrade == false)
				{
					NowAddHp = val;
				}
				else if (newRow == false && _IsUpGrade == true)
				{
					NowHp += val;
				}
				else
				{
					NowAddHp += val;
				}
				break;
			case 4://速度
				if (newRow == false && _IsUpGrade == false)
				{
					NowAddSpeed = val;
				}
				else if (newRow == false && _IsUpGrade == true)
				{
					NowSpeed += val;
				}
				else
				{
					NowAddSpeed += val;
				}
				break;
			case 5://负载
				if (newRow == false && _IsUpGrade == false)
				{
					NowAddTruck = val;
				}
				else if (newRow == false && _IsUpGrade == true)
				{
					NowTruck += val;
				}
				else
				{
					NowAddTruck += val;
				}
				break;
			case 11://输出
				if (newRow == false && _IsUpGrade == false)
				{
					NowAddForce = val;
				}
				else if (newRow == false && _IsUpGrade == true)
				{
					NowForce += val;
				}
				else
				{
					NowAddForce += val;
				}
				break;
			case 12://采集
				if (newRow == false && _IsUpGrade == false)
				{
					NowAddExploration = val;
				}
				else if (newRow == false && _IsUpGrade == true)
				{
					NowExploration += val;
				}
				else
				{
					NowAddExploration += val;
				}
				break;
		}
	}

	/// <summary>
	/// Closes every world window; Update calls this when the countdown runs out.
	/// </summary>
	private void CloseThisWorld()
	{
		WorldUIMain.Instance.CloseAllWindows();
	}

	/// <summary>
	/// Runs two independent jobs each frame: a once-per-second countdown and the slider animation.
	/// </summary>
	void Update()
	{

		// nextCuredTime starts at zero, so the first frame ticks at once and lowers ResTime by one
		// right away; after that, each tick needs delayCuredTime real seconds.
		if (Time.realtimeSinceStartup > nextCuredTime)
		{
			nextCuredTime = Time.realtimeSinceStartup + delayCuredTime;
			ResTime -= 1;
			// At or below zero the label shows a zero time and all world windows are closed.
			if (ResTime <= 0)
			{
				timeRes = timeStr + "00:00:00";
				CloseThisWorld();
			}
			else
			{
				timeRes = (timeStr + DateTimeExtend.ToDayHourMinuteSecondString((int)ResTime));
			}
			if (TimeCountLa != null)
			{
				TimeCountLa.text = timeRes;
			}
		}

		// Each slider moves 0.1 per frame toward its target and snaps to it on reaching or passing
		// it; from 0 to 0.45 that is 0.1, 0.2, 0.3, 0.4, then 0.5 snapped to 0.45 on the fifth
		// frame. A settled slider stays at its target because the downward branch snaps it
		// straight back.
		if (isChange == true && isCanChange == true)
		{
			if (HpSlider.value < SliderHp)
			{
				HpSlider.value += 0.1f;
				if (HpSlider.value >= SliderHp)
				{
					HpSlider.value = SliderHp;
					flag1 = true;
				}
			}
			else
			{
				HpSlider.value -= 0.1f;
				if (HpSlider.value <= SliderHp)
				{
					HpSlider.value = SliderHp;
					flag1 = true;
				}
			}
			if (ArmorSlider.value < SliderArmor)
			{
				ArmorSlider.value += 0.1f;
				if (ArmorSlider.value >= SliderArmor)
				{
					ArmorSlider.value = SliderArmor;
					flag2 = true;
				}
			}
			else
			{
				ArmorSlider.value -= 0.1f;
				if (ArmorSlider.value <= SliderArmor)
				{
					ArmorSlider.value = SliderArmor;
					flag2 = true;
				}
			}
			if (SpeedSlider.value < SliderSpeed)
			{
				SpeedSlider.value += 0.1f;
				if (SpeedSlider.value >= SliderSpeed)
				{
					SpeedSlider.value = SliderSpeed;
					flag3 = true;
				}
			}
			else
			{
				SpeedSlider.value -= 0.1f;
				if (SpeedSlider.value <= SliderSpeed)
				{
					SpeedSlider.value = SliderSpeed;
					flag3 = true;
				}
			}

			if (ExplorationSlider.value < SliderExploration)
			{
				ExplorationSlider.value += 0.1f;
				if (ExplorationSlider.value >= SliderExploration)
				{
					ExplorationSlider.value = SliderExploration;
					flag4 = true;
				}
			}
			else
			{
				ExplorationSlider.value -= 0.1f;
				if (ExplorationSlider.value <= SliderExploration)
				{
					ExplorationSlider.value = SliderExploration;
					flag4 = true;
				}
			}
			if (ForceSlider.value < SliderForce)
			{
				ForceSlider.value += 0.1f;
				if (ForceSlider.value >= SliderForce)
				{
					ForceSlider.value = SliderForce;
					flag5 = true;
				}
			}
			else
			{
				ForceSlider.value -= 0.1f;
				if (ForceSlider.value <= SliderForce)
				{
					ForceSlider.value = SliderForce;
					flag5 = true;
				}
			}
			if (TruckSlider.value < SliderTruck)
			{
				TruckSlider.value += 0.1f;
				if (TruckSlider.value >= SliderTruck)
				{
					TruckSlider.value = SliderTruck;
					flag6 = true;
				}
			}
			else
			{
				TruckSlider.value -= 0.1f;
				if (TruckSlider.value <= SliderTruck)
				{
					TruckSlider.value = SliderTruck;
					flag6 = true;
				}
			}


			// Only once all six have settled are the gain fractions appended, and clearing
			// isChange makes this happen once per refresh.
			if (flag1 && flag2 && flag3 && flag4 && flag5 && flag6)
			{
				isChange = false;
				ArmorSlider.AddValue(AddSliderArmor);
				HpSlider.AddValue(AddSliderHp);
				SpeedSlider.AddValue(AddSliderSpeed);
				TruckSlider.AddValue(AddSliderTruck);
				ForceSlider.AddValue(AddSliderForce);
				ExplorationSlider.AddValue(AddSliderExploration);
			}
		}

	}

	/// <summary>
	/// Buy layout: shows the buy anchor, hides the upgrade anchor and the material group, and
	/// anchors HaveAnr to the buy anchor.
	/// </summary>
	private void SetBuyCvAnr()
	{
		if (!BuyCvAnchorsObj.activeSelf)
		{
			BuyCvAnchorsObj.SetActive(true);
		}
		if (UpdataCvAnchorsObj.activeSelf)
		{
			UpdataCvAnchorsObj.SetActive(false);
		}
		if (ItemGropObj.activeSelf)
		{
			ItemGropObj.SetActive(false);
		}

		HaveAnr.SetAnchor(BuyCvAnchorsObj.transform);
	}

	/// <summary>
	/// Upgrade layout: shows the upgrade anchor and the material group but leaves BuyCvAnchorsObj
	/// as it is.
	/// </summary>
	private void SetUpdataCvAnr()
	{
		if (!UpdataCvAnchorsObj.activeSelf)
		{
			UpdataCvAnchorsObj.SetActive(true);
		}
		if (!ItemGropObj.activeSelf)
		{
			ItemGropObj.SetActive(true);
		}
		HaveAnr.SetAnchor(UpdataCvAnchorsObj.transform);
	}

	/// <summary>
	/// Chooses the action by which offer time is still running, checking the buy time first. A
	/// running buy time, or an upgrade with a buy type other than 1, goes to the store with the
	/// product ID, or with NeedGoldID when no product was found. Buy type 1 upgrades need both
	/// sufficiency flags; a failure pushes a message and returns with the window still open. Every
	/// other path closes the window, including when neither time is running.
	/// </summary>
	public void ClickBuyBt()
	{
		if ((Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime) > 0)
		{
			if(payItemInfo != null)
			{
				SdkforWin.ThroughArgs(payItemInfo.GetProductID());
			}
			else
			{
				SdkforWin.ThroughArgs(NeedGoldID);
			}
		}
		else if ((Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime) > 0)
		{
			if (Game.CVMgr.GoldCvStrctInfoC.BuyType == 1)
			{
				if (!IsMaterialLack)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-20010, false);
                    return;
				}
				else if (!IsGoldlLack)
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                    return;
				}
				else
				{
					int produceId = 0;
					// Finds the produceId of the owned CV; the last entry with a matching infoId
					// wins, and 0 means none was found.
					for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
					{
						if (Game.CVMgr.CVInfoList[i].infoId == NormalCVId)
						{
							produceId = Game.CVMgr.CVInfoList[i].produceId;
						}
					}
					if (produceId == 0)
					{
						Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);

					}
					else
					{
						GameSendMsg.C2SUpGradeCV(produceId);
					}
				}
			}
			else
			{
				if (payItemInfo != null)
				{
					SdkforWin.ThroughArgs(payItemInfo.GetProductID());
				}
				else
				{
					SdkforWin.ThroughArgs(NeedGoldID);
				}
			}
		}
		DelObj();
	}

	public void DelObj()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	/// <summary>
	/// Switches between the store button text (true) and the gold cost labels and sprites (false);
	/// GoldIconBg is not touched.
	/// </summary>
	private void SetGoldBtShow(bool isBuy = true)
	{
		if (isBuy == true)
		{
			if (!BuyCvBtTex.gameObject.activeSelf)
			{
				BuyCvBtTex.gameObject.SetActive(true);
			}
			if (GoldFontLa.gameObject.activeSelf)
			{
				GoldFontLa.gameObject.SetActive(false);
			}
			if (GoldNumLa.gameObject.activeSelf)
			{
				GoldNumLa.gameObject.SetActive(false);
			}
			if (GoldSp.gameObject.activeSelf)
			{
				GoldSp.gameObject.SetActive(false);
			}
			if (GoldIcon.gameObject.activeSelf)
			{
				GoldIcon.gameObject.SetActive(false);
			}

		}
		else
		{
			if (BuyCvBtTex.gameObject.activeSelf)
			{
				BuyCvBtTex.gameObject.SetActive(false);
			}
			if (!GoldFontLa.gameObject.activeSelf)
			{
				GoldFontLa.gameObject.SetActive(true);
			}
			if (!GoldNumLa.gameObject.activeSelf)
			{
				GoldNumLa.gameObject.SetActive(true);
			}
			if (!GoldSp.gameObject.activeSelf)
			{
				GoldSp.gameObject.SetActive(true);
			}
			if (!GoldIcon.gameObject.activeSelf)
			{
				GoldIcon.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// isGoodid true writes a store price to the button text; false writes a gold amount to
	/// GoldNumLa, which SetNeedItem later parses.
	/// </summary>
	private void SetGoldBtInfo(string btGoldString, bool isGoodid = false)
	{
		if (isGoodid == true)
		{
			BuyCvBtTex.text = btGoldString;
		}
		else
		{
			GoldNumLa.text = btGoldString;
		}
	}

	/// <summary>
	/// Normal is white; otherwise the gold labels get green and blue lowered to 83/255, which
	/// SetNeedItem applies when the player's gold is short.
	/// </summary>
	private void SetGoldBtColor(bool IsNorom = true)
	{
		if (IsNorom == true)
		{
			Color Normal = new Color(1, 1, 1, 1);
			GoldNumLa.color = Normal;
			GoldFontLa.color = Normal;
		}
		else
		{
			Color disNormal = new Color(1f, (83f / 255f), (83f / 255f), 1);
			GoldNumLa.color = disNormal;
			GoldFontLa.color = disNormal;
		}
	}

	/// <summary>
	/// 设置打折显示价格
	/// </summary>
	private void SetDisCountInfo(int _pirce)
	{
		PriceTitleLa.text = ExlDataMgr.GetText(10415);//原价
		// The discounted price, for example 1000 × 0.8 = 800, while PriceLa keeps the undiscounted
		// 1000.
		NoPriceLa.text = (_pirce * float.Parse(ExlField_GameConfig.GetArg1(103).ToString())).ToString();
		PriceLa.text = _pirce.ToString();
	}

	/// <summary>
	/// 是否显示打折
	/// </summary>
	private void IsShowDiscount(bool isShow = false)
	{
		// Does nothing when DisCountObj is not assigned.
		if (DisCountObj != null)
		{
			if (isShow == true)
			{
				if (!DisCountObj.activeSelf)
				{
					DisCountObj.SetActive(true);
				}
			}
			else
			{
				if (DisCountObj.activeSelf)
				{
					DisCountObj.SetActive(false);
				}
			}
		}
	}

}
