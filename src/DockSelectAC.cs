/*
 * Drives a carousel for choosing which carrier to assign to a formation. InitSelectAC stores the
 * formation data, rebuilds one DockSelectACList child per entry of Game.CVMgr.CVInfoList, keyed
 * 1..N in Children, and after 0.05 s centers the preselected child. Each time UICenterOnChild
 * finishes centering, InitAC redraws the labels, stat sliders, health bar and plane slots from the
 * centered item. Server carrier updates and a once-per-second poll in Update refresh the same
 * carrier. ClickOKBtn checks carrier state and formation membership, sometimes through chains of
 * confirmation dialogs, before sending C2SForMationAircraftCarrier and closing the window.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
public class DockSelectAC : ComponentBase
{
    public GameObject LeftBtn;
    public GameObject RightBtn;
	public UIGrid ACParent;
	public SpringPanel ACSpringPanel;
	public UIScrollView AcScrollView;

	public UILabel HealthNum;
	public UILabel DefenceNum;
	public UILabel SpeedNum;
	public UILabel GatherNum;
	public UILabel CommondNum;
	public UILabel LoadNum;
    public SliderValueAndAddValue HealthSlider;
    public SliderValueAndAddValue DefencethSlider;
    public SliderValueAndAddValue SpeedSlider;
    public SliderValueAndAddValue GatherSlider;
    public SliderValueAndAddValue CommondSlider;
    public SliderValueAndAddValue LoadSlider;
	public UISlider ExpSlider;
	public UILabel Exp;
    public UISprite BloodFront;
    public GameObject AddHpBtn;
	public UILabel Level;
	public UILabel ACName;
	public UITexture ACIcon;
	public GameObject ACNo;
	public UITexture ACBack;
	
	public UIButton OkBtn;
	public UILabel BtnLabel;

	public DockSelectACPlaneList[] PlaneList;
	public UICenterOnChild CenterOnChild;
    public TweenAlpha AddHpTween;
    public GameObject SliderEffect;

	/// <summary>
	/// List item prefab, loaded once in Awake and cloned for every carrier in AddAC.
	/// </summary>
	GameObject ACListPrafab;

	private DockFormationInfo DockForMationInfo;
	private net_pb.S2CWarShipFormation FprmationInfo;
	
	private net_pb.S2CAirCraftCarrier thisAirCraftCarrier;
	/// <summary>
	/// produceId of the carrier to center first; -9999 skips the initial centering in InitSelectAC.
	/// </summary>
	private int AirID;
	private int produceID = -1;

	private float Speed = 0.04f;
	/// <summary>
	/// Each stat has three values: the base ratio of the real value to the table's Z column
	/// (…Value), the special-boost ratio (…Value2), and a …Temp copy. Value2 and Temp are zeroed in
	/// InitAllLabel before boosts are applied.
	/// </summary>
	private float HealthValue;
    private float HealthValueTemp;
    private float HealthValue2;
	private float DefencethValue;
	private float SpeedValue;
	private float GatherValue;
	private float CommondValue;
	private float LoadValue;
	
	private float DefencethValueTemp;
	private float SpeedValueTemp;
	private float GatherValueTemp;
	private float CommondValueTemp;
	private float LoadValueTemp;
	
	private float DefencethValue2;
	private float SpeedValue2;
	private float GatherValue2;
	private float CommondValue2;
	private float LoadValue2;
	
	/// <summary>
	/// While true, Update re-reads the carrier about once a second so the health bar follows
	/// repairs; SetSliderValue and SetBloodSlider switch it on below full HP and off at full.
	/// </summary>
	private bool isInAutoHealth = false;
	private float CountDown = 0;
	
	/// <summary>
	/// 1-based key into Children of the item to center first; 0 means none chosen yet.
	/// </summary>
	private int FristPosition = 0;
	
	private ExlRow curCVLine;

	
	/// <summary>
	/// Keys are the same 1-based positions passed as Index to each DockSelectACList, which lets
	/// GetIndex and the left/right buttons step between neighbours by key.
	/// </summary>
	private Dictionary<int,GameObject> Children = new Dictionary<int, GameObject>();
	
	#region 关联文字颜色
	
	/// <summary>
	/// Sprite names for the health bar, and NGUI color tags closed later by "[-]".
	/// </summary>
	private string GreenBlood = "MT-hangmuxuetiao_lv";
	private string YelloBlood = "MT-hangmuxuetiao";
	private string BlueText   = "[478BB1]";
	private string GreenText  = "[7EC45C]";
	
	Color Red  = new Color(0.95686275f, 0.34901962f, 0.34901962f, 1);
	Color Blue = new Color(0.29411766f, 0.7137255f, 0.94509804f, 1);
	
	#endregion
	private void Awake()
	{
        ACListPrafab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectACList");
	}
    private void OnEnable()
    {
		// Every finished centering reloads the panel from the centered item; unsubscribing in
		// OnDisable keeps repeated enables from stacking handlers.
		this.CenterOnChild.onFinished += this.InitAC;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }
	private void OnDisable()
	{
		this.CenterOnChild.onFinished -= this.InitAC;
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
	}
	void Start()
	{
	
	}

	/// <summary>
	/// Closes the loading indicator even when no carrier is shown. The info argument is not used;
	/// the current carrier is looked up again by produceId, and update=true makes InitThisAC redraw
	/// even though the id is unchanged.
	/// </summary>
	void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        LittleLoading.Close();
		if (this.thisAirCraftCarrier == null)
		{
			return;
		}
		foreach (net_pb.S2CAirCraftCarrier item in Game.CVMgr.CVInfoList)
        {
            if (item.produceId == this.thisAirCraftCarrier.produceId)
			{
				this.InitThisAC(item,true);
				return;
            }
        }
    }

	/// <summary>
	/// CountDown is set to 1 and decremented by RealTime.deltaTime, so the carrier is re-fetched
	/// from CVInfoList roughly once per second while isInAutoHealth holds.
	/// </summary>
	void Update()
	{
		if (isInAutoHealth)
		{
			if (CountDown > 0)
			{
				CountDown -= RealTime.deltaTime;
			}
			else
			{
				CountDown = 1;
				if (thisAirCraftCarrier != null)
				{
                    foreach (net_pb.S2CAirCraftCarrier item in Game.CVMgr.CVInfoList)
					{
						if (item.produceId == thisAirCraftCarrier.produceId)
						{
							thisAirCraftCarrier = item;
							SetBloodSlider();
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The bar is currentHp / max HP. Below 1 the label shows the remaining repair time instead of
	/// the HP figures; at 1 SetSliderValue shows "have/all" and stops the polling.
	/// </summary>
	private void SetBloodSlider()
	{
		if (this.thisAirCraftCarrier == null)
		{
			return;
		}
		ExpSlider.value = this.thisAirCraftCarrier.currentHp * 1.0f / ExlField_CVData.GetHpRealValue(thisAirCraftCarrier.infoId,thisAirCraftCarrier.level);
		if (ExpSlider.value < 1f)
		{
		    // Missing HP divided by config arg 73 in integer division, e.g. max 1000, current 400,
		    // rate 7 gives 600 / 7 = 85.
		    int repairTime = ((ExlField_CVData.GetHpRealValue(thisAirCraftCarrier.infoId, thisAirCraftCarrier.level) - thisAirCraftCarrier.currentHp)) / int.Parse(ExlField_GameConfig.GetArg1(73));
			Exp.text = string.Format(ExlDataMgr.GetText(2160),DateTimeExtend.ToSmartTimeFormatString(repairTime));
			
			isInAutoHealth = true;
		}
		else
		{
			SetSliderValue(thisAirCraftCarrier.currentHp, ExlField_CVData.GetHpRealValue(thisAirCraftCarrier.infoId, thisAirCraftCarrier.level));
			isInAutoHealth = false;
		}
	}
	

	/// <summary>
	/// AddAC must run before InitLeftRightBtns, which reads the Children count. Centering is
	/// delayed through Invoke, and the finished centering then triggers InitAC.
	/// </summary>
	public void InitSelectAC(DockFormationInfo ForMationInfo,net_pb.S2CWarShipFormation Formationinfo, int airID)
	{
		DockForMationInfo = ForMationInfo;
		FprmationInfo = Formationinfo;
		AirID = airID;
		AddAC();
		InitLeftRightBtns();
	    if (AirID != -9999)
	    {
	        Invoke("InitPosition", 0.05f);
	    }
    }

	private void AddAC()
	{
		// Old items are destroyed and Children cleared, so keys restart at 1 on every rebuild.
		NGUITools.DestroyChildren(this.ACParent.transform);
		this.Children.Clear();
		GameObject ACList = null;
        int Count = 0;
		foreach (net_pb.S2CAirCraftCarrier item in Game.CVMgr.CVInfoList)       
        {
            Count++;


            ACList = NGUITools.AddChild(this.ACParent.gameObject, this.ACListPrafab);
			// A carrier whose produceId matches AirID always takes FristPosition. Otherwise, while
			// FristPosition is still 0, the first carrier with formationId 0 is taken.
			if (AirID == item.produceId)
			{
				this.FristPosition = Count;
			}
			if (this.FristPosition == 0 && item.formationId == 0)
			{
				this.FristPosition = Count;
			}
			// Names are zero-padded to three digits so that comparing them as text keeps list
			// order, e.g. 7 gives ACList007, 42 gives ACList042 and 120 gives ACList120.
			if (Count < 10)
			{
				ACList.name = "ACList00"+Count;
			}
			if (Count < 100 && Count >= 10)
			{
				ACList.name = "ACList0"+Count;
			}
			if (Count>=100)
			{
				ACList.name = "ACList"+ Count;
			}
			this.Children.Add(Count,ACList);
            DockSelectACList MyAC = ACList.GetComponent<DockSelectACList>();
			MyAC.InitACList(this, item, Count);
        }
		// Toggling the scroll view off and on re-runs its disable and enable handling after the
		// children change.
		this.AcScrollView.gameObject.SetActive(false);
		this.AcScrollView.gameObject.SetActive(true);
	}
	
	void InitLeftRightBtns()
	{
		// The centered item's Index decides which arrows show, defaulting to 1 when nothing is
		// centered. Left hides at 1 and right hides at the last key. Both hide when there is at
		// most one item.
		if (this.Children.Count > 1)
		{
			int temp = 1;
			if (this.CenterOnChild.centeredObject != null)
			{
			    temp = this.CenterOnChild.centeredObject.GetComponent<DockSelectACList>().Index;
			}
			if (temp == 1)
			{
				this.LeftBtn.SetActive(false);
				this.RightBtn.SetActive(true);
			}
			else if (temp == this.Children.Count)
			{
				this.LeftBtn.SetActive(true);
				this.RightBtn.SetActive(false);
			}
			else
			{
				this.LeftBtn.SetActive(true);
				this.RightBtn.SetActive(true);
			}
		}
		else
		{
			this.LeftBtn.SetActive(false);
			this.RightBtn.SetActive(false);
		}
	}

	public void InitAC()
	{
		// The centered item's ThisInfo is the carrier shown; this handler is attached to
		// onFinished in OnEnable.
		this.InitThisAC(this.CenterOnChild.centeredObject.GetComponent<DockSelectACList>().ThisInfo);
	}
	
	public void InitThisAC(net_pb.S2CAirCraftCarrier AC, bool update = false)
	{
		this.InitLeftRightBtns();
		
		// Re-centering the same carrier is ignored unless the call comes from a server update.
		if (this.thisAirCraftCarrier != null && AC != null && !update)
		{
		    if (this.thisAirCraftCarrier.produceId == AC.produceId)
			{
				return;
			}
		}
		this.thisAirCraftCarrier = AC;
		this.InitAllLabel();

		// All slots are cleared first, so slots the new carrier does not fill show empty. gridId
		// is 1-based, hence the -1 into PlaneList.
		for (int temp = 0; temp < this.PlaneList.Length; temp++)
		{
			this.PlaneList[temp].InitPlaneList(null, true, null);
		}
		if (AC != null)
		{
            foreach (net_pb.PBIntPlaneInfo item in AC.battlePlane)
            {
				if (this.PlaneList[item.gridId - 1] != null)
				{
					this.PlaneList[item.gridId - 1].InitPlaneList(item.info, true, AC);
				}
            }
			this.ACBack.color = WatchTowerDetailTroop.GetCvColor(ExlField_CVData.GetQuality(AC.infoId));
		}
	}
	/// <summary>
	/// Base labels are written first because SetAddProfileValue appends green "+bonus" text to
	/// them. The …Value2 fields are zeroed just before it, so a previous carrier's bonuses do not
	/// carry over. The sliders are initialised last with base and bonus ratios.
	/// </summary>
	public void InitAllLabel()
	{
		if (this.thisAirCraftCarrier == null)
		{
			return;
		}
		// 信息
		int infoId = this.thisAirCraftCarrier.infoId;
		curCVLine = ExlDataMgr.CVData.GetRowById(infoId);
		if (curCVLine == null)
		{
			return;
		}
		int level = thisAirCraftCarrier.level;
		produceID = thisAirCraftCarrier.produceId;
		HealthNum.text = BlueText + GameCoinUtil.ToQianFenHaoString(thisAirCraftCarrier.currentHp)+"[-]";
		DefenceNum.text = BlueText + GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetDefRealValue(infoId,level))+"[-]";
		SpeedNum.text = BlueText + GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetSpeedRealValue(infoId,level))+ " " +ExlDataMgr.GetText(4901)+"[-]";
		GatherNum.text = BlueText + GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetGatherRealValue(infoId, level)) + " " + ExlDataMgr.GetText(1736) + "[-]";
        CommondNum.text = BlueText + GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetCommandRealValue(infoId, level)) + " " + ExlDataMgr.GetText(4904) + "[-]";
        LoadNum.text = BlueText + GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetLoadRealValue(infoId, level)) + " " + ExlDataMgr.GetText(4900) + "[-]";
        
		SetSliderValue(thisAirCraftCarrier.currentHp, ExlField_CVData.GetHpRealValue(infoId, level));

		//滚动条设置	
		float value = float.Parse(ExlField_GameConfig.GetArg1(83).ToString());
        HealthValue = Mathf.Pow(thisAirCraftCarrier.currentHp, value) / 
                            Mathf.Pow((int)curCVLine.GetRowField(ExlField_CVData.CV_HP_Z), value);

        HealthValueTemp	  = 0;
		DefencethValueTemp = 0;
		SpeedValueTemp     = 0;
		GatherValueTemp    = 0;
		CommondValueTemp   = 0;
		LoadValueTemp      = 0;
		
		HealthValue2	 = 0;
		DefencethValue2  = 0;
		SpeedValue2      = 0;
		GatherValue2     = 0;
		CommondValue2    = 0;
		LoadValue2       = 0;

		// 特种值
		SetAddProfileValue();
		DefencethValue = ExlField_CVData.GetDefRealValue(infoId,level) * 1.0f / (int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z);
		SpeedValue = ExlField_CVData.GetSpeedRealValue(infoId,level) * 1.0f / (int)curCVLine.GetRowField(ExlField_CVData.Speed_Z);
		GatherValue = ExlField_CVData.GetGatherRealValue(infoId,level) * 1.0f / (int)curCVLine.GetRowField(ExlField_CVData.Gather_Z);
		CommondValue = ExlField_CVData.GetCommandRealValue(infoId,level) * 1.0f / (int)curCVLine.GetRowField(ExlField_CVData.Command_Z);
        LoadValue = ExlField_CVData.GetLoadRealValue(infoId,level) * 1.0f / (int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z);

		this.ExpSlider.gameObject.SetActive(true);
		
		// In DAMAGE_NOT_UPDATE the bar turns yellow and the slider effect and HP tween run; any
		// other state uses green with both off.
		if (this.thisAirCraftCarrier.state == (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE)
		{
			this.BloodFront.spriteName = this.YelloBlood;
            this.SliderEffect.SetActive(true);
            this.AddHpTween.enabled = true;
		}
		else
		{
			this.BloodFront.spriteName = this.GreenBlood;
            this.SliderEffect.SetActive(false);
            this.AddHpTween.enabled = false;
        }
		
		// 其他信息
		int quality = ExlField_CVData.GetQuality(infoId);
		this.ACName.text = ExlField_CVData.GetName(infoId);
		this.ACName.color = Game.DockMgr.GetQualityColor(quality);
		this.ACIcon.gameObject.SetActive(true);
		this.ACNo.SetActive(false);
		this.Level.text = ExlDataMgr.GetText(2147)+level;
		Level.color = Game.DockMgr.GetQualityColor(quality);
		
		// A carrier that is already this formation's carrier gets the red button and text 2161;
		// any other carrier gets blue and text 2162. ClickOKBtn follows the same split.
		if (FprmationInfo.airCraft == this.thisAirCraftCarrier.produceId)
		{
			this.OkBtn.normalSprite = "TY-ANhong_da_01";
			this.OkBtn.hoverSprite = "TY-ANhong_da_01";
			this.OkBtn.pressedSprite = "TY-ANhong_da_02";
			this.OkBtn.disabledSprite = "TY-ANhong_da_02";
			this.OkBtn.gameObject.GetComponentInChildren<UILabel>().color = this.Red;
			this.OkBtn.gameObject.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2161);
		}
		else
		{
			this.OkBtn.normalSprite = "TY-ANlan_da_01";
			this.OkBtn.hoverSprite = "TY-ANlan_da_01";
			this.OkBtn.pressedSprite = "TY-ANlan_da_02";
			this.OkBtn.disabledSprite = "TY-ANlan_da_02";
			this.OkBtn.gameObject.GetComponentInChildren<UILabel>().color = this.Blue;
			this.OkBtn.gameObject.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2162);
		}
		
		SetState(thisAirCraftCarrier.state, thisAirCraftCarrier.formationId);

        HealthSlider.Init(HealthValue, HealthValue2, HealthNum);
	    DefencethSlider.Init(DefencethValue, DefencethValue2, DefenceNum);
	    SpeedSlider.Init(SpeedValue, SpeedValue2, SpeedNum);
	    GatherSlider.Init(GatherValue, GatherValue2, GatherNum);
	    CommondSlider.Init(CommondValue, CommondValue2, CommondNum);
	    LoadSlider.Init(LoadValue, LoadValue2, LoadNum);
    }
    
	/// <summary>
	/// Each of the three boost slots is applied only when its id is neither -1 nor 200 or above. A
	/// missing RoleBoosts row leaves the attribute at 0, which matches no case in AddValueByAttId
	/// and so adds nothing.
	/// </summary>
	private void SetAddProfileValue()
	{
		if (curCVLine != null)
		{
			int SpecialBoostID_1 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_1);
			if (SpecialBoostID_1!=-1 && SpecialBoostID_1<200)
			{
				int EAttributeType_1 = 0;
				ExlRow data = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostID_1);
				if (data != null)
				{
					EAttributeType_1 = (int)data.GetRowField(ExlField_RoleBoosts.AttributeID);
				}
				
				int SpecialBoostVal_1 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_1);
				AddValueByAttId(EAttributeType_1,SpecialBoostVal_1);
			}
			
			int SpecialBoostID_2 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_2);
			if (SpecialBoostID_2!=-1 && SpecialBoostID_2<200)
			{
				int EAttributeType_2= 0;
				ExlRow data = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostID_2);
				if (data != null)
				{
					EAttributeType_2 = (int)data.GetRowField(ExlField_RoleBoosts.AttributeID);
				}
				
				int SpecialBoostVal_2 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_2);
				AddValueByAttId(EAttributeType_2,SpecialBoostVal_2);
			}
			
			int SpecialBoostID_3 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_3);
			if (SpecialBoostID_3!=-1 && SpecialBoostID_3<200)
			{
				int EAttributeType_3 = 0;
				ExlRow data = ExlDataMgr.RoleBoosts.GetRowById(SpecialBoostID_3);
				if (data != null)
				{
					EAttributeType_3 = (int)data.GetRowField(ExlField_RoleBoosts.AttributeID);
				}
				
				int SpecialBoostVal_3 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_3);
				AddValueByAttId(EAttributeType_3,SpecialBoostVal_3);
			}
		}
	}


	
	/// <summary>
	/// Attribute ids 2, 3, 4, 5, 11 and 12 feed defence, health, speed, load, command and gather.
	/// Each bonus is val over that stat's Z column, e.g. 100 against Cargo_Z 2000 gives 0.05. The
	/// green "+val" text is appended only for a positive result, and any other id changes nothing.
	/// </summary>
	private void AddValueByAttId(int attributeId, int val)
	{
		switch (attributeId)
		{
		case 2:
			this.DefencethValue2 = val * 1.0f / ((int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z) * 1.0f);
			if (DefencethValue2 > 0)
			{
                this.DefenceNum.text += GreenText + "+" + val;
            }
			break;
		case 3:
			this.HealthValue2 = val * 1.0f / ((int)curCVLine.GetRowField(ExlField_CVData.CV_HP_Z) * 1.0f);
			if (HealthValue2 > 0)
			{
                this.HealthNum.text += GreenText + "+" + val;
            }
            break;
		case 4:
			this.SpeedValue2 = val * 1.0f / ((int)curCVLine.GetRowField(ExlField_CVData.Speed_Z) * 1.0f);
			if (SpeedValue2 > 0)
			{
                this.SpeedNum.text = this.SpeedNum.text + GreenText + "+" + val +" "+ExlDataMgr.GetText(4901);
            }
			break;
		case 5:
			this.LoadValue2 = val * 1.0f / ((int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z) * 1.0f);
			if (LoadValue2 > 0)
			{
                this.LoadNum.text += GreenText + "+" + val +" "+ExlDataMgr.GetText(4900);
            }
            break;
		case 11:
			this.CommondValue2 = val * 1.0f / ((int)curCVLine.GetRowField(ExlField_CVData.Command_Z) * 1.0f);
			if (CommondValue2 > 0)
			{
                this.CommondNum.text += GreenText + "+" + val +" "+ExlDataMgr.GetText(4904);
            }
			break;
		case 12:
			this.GatherValue2 = val * 1.0f / ((int)curCVLine.GetRowField(ExlField_CVData.Gather_Z) * 1.0f);
			if (GatherValue2 > 0)
			{
                this.GatherNum.text += GreenText + "+" + val +" "+  ExlDataMgr.GetText(1736) ;
            }
			break;
		}
	}

	/// <summary>
	/// Resetting CountDown to 0 makes the next Update poll at once. The add-HP button shows only
	/// while HP is below full.
	/// </summary>
	private void SetSliderValue(int have, int all)
	{
		this.Exp.text = GameCoinUtil.ToQianFenHaoString(have) + "/" + GameCoinUtil.ToQianFenHaoString(all);
		this.ExpSlider.value = (float)have / (float)all;
		if (ExpSlider.value < 1f)
		{
			isInAutoHealth = true;
			this.AddHpBtn.SetActive(true);
			this.CountDown = 0;
		}
		else
		{
			this.AddHpBtn.SetActive(false);
			isInAutoHealth = false;
		}
	}
	/// <summary>
	/// States up to NORMAL, and PRODUCTED, LOADING_PLANE and DAMAGE_NOT_UPDATE, allow the button;
	/// SetBtn can still disable it because of the formation's state.
	/// </summary>
	public void SetState(int state,int formationid)
	{
		if (state <= (int)AirCraftCarrierState.NORMAL || state == (int)AirCraftCarrierState.PRODUCTED || state == (int)AirCraftCarrierState.LOADING_PLANE || state == (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE)
		{
			this.SetBtn(true);
		}
		else
		{
			
			this.SetBtn(false);
		}
		return;
	}
	
	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	// 按钮点击事件
	public void ClickLeft()
	{
		// When index - 1 is missing, the item two steps left is tried. GetIndex returns -100 when
		// nothing is centered, so neither key exists and nothing moves.
		int index = this.GetIndex();
		if (this.Children.ContainsKey(index - 1))
		{
			this.CenterOnChild.CenterOn(this.Children[index - 1].transform);
		}
		else if(this.Children.ContainsKey(index - 2))
		{
			this.CenterOnChild.CenterOn(this.Children[index - 2].transform);
		}

    }

	public void ClickRight()
	{
		int index = this.GetIndex();
		if (this.Children.ContainsKey(index + 1))
		{
			this.CenterOnChild.CenterOn(this.Children[index + 1].transform);
		}
		else if(this.Children.ContainsKey(index + 2))
		{
			this.CenterOnChild.CenterOn(this.Children[index + 2].transform);
		}
	}

	private void InitPosition()
	{
		if (this.Children.ContainsKey(this.FristPosition))
		{
			this.CenterOnChild.CenterOn(this.Children[this.FristPosition].transform);
		}
	}
	
	/// <summary>
	/// Scans keys 0..childCount for the GameObject that is currently centered and returns its key,
	/// or -100 if none matches.
	/// </summary>
	private int GetIndex()
	{
		for (int temp = 0; temp <= this.ACParent.transform.childCount; temp++)
		{
			if (this.Children.ContainsKey(temp))
			{
				if (this.Children[temp] == this.CenterOnChild.centeredObject)
				{
					return temp;
				}
			}
		}
		return -100;
	}
	
	public void ClickOKBtn()
	{
		if (this.thisAirCraftCarrier == null)
		{
			return;
        }
		// Any state outside these four only shows message -120018.
		if (this.thisAirCraftCarrier.state != (int)AirCraftCarrierState.NORMAL && 
			this.thisAirCraftCarrier.state != (int)AirCraftCarrierState.PRODUCTED && 
			this.thisAirCraftCarrier.state != (int)AirCraftCarrierState.LOADING_PLANE && 
			this.thisAirCraftCarrier.state != (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE)
		{
			ShowCant();
			return;
		}
		
		// Picking the formation's own carrier means removing it. Outside the alert formation a
		// confirmation leads to WillHaveNoAC, which sends -1; in the alert formation only a
		// message is pushed and the window closes.
		if (this.FprmationInfo.airCraft == this.thisAirCraftCarrier.produceId)
		{
            if (FprmationInfo.formationId != Game.DockMgr.AlertFormationID)
            {
                MessageCase temp = new MessageCase();
                temp.Show(ExlDataMgr.GetText(2163), WorldUIMain.Instance.CenterCityUI, this.WillHaveNoAC);
            }
            else
            {
                // 需要先取消预设队伍
                if ( DockUI.IsFristPeaceTime)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127009);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120016);
                }

                CloseUIWindow();
            }
        }
        else
        {
			// A carrier held by the alert formation cannot move into a different formation.
			if (this.thisAirCraftCarrier.formationId == Game.DockMgr.AlertFormationID && FprmationInfo.formationId != Game.DockMgr.AlertFormationID)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120017);
                return;
            }

			// A busy carrier from another formation needs confirmation 2164 before ChangeCV.
			if (this.thisAirCraftCarrier.state != (int)AirCraftCarrierState.NORMAL 
				&& this.thisAirCraftCarrier.state != (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE &&
				FprmationInfo.formationId != this.thisAirCraftCarrier.formationId )
			{
				MessageCase temp = new MessageCase();
				temp.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI, this.ChangeCV);
				return;
			}
			if (this.thisAirCraftCarrier.state == (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE &&
				this.FprmationInfo.formationId != this.thisAirCraftCarrier.formationId && this.thisAirCraftCarrier.formationId == 0)
			{
				MessageCase temp = new MessageCase();
				temp.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI, this.ChangeCV);
				return;
			}
			// A damaged carrier in another formation gets two dialogs: 2164 here, then 2165 from
			// RepairAC, and only then ChangeCV.
			if (this.thisAirCraftCarrier.state == (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE &&
				this.FprmationInfo.formationId != this.thisAirCraftCarrier.formationId && this.thisAirCraftCarrier.formationId != 0)
			{
				MessageCase temp = new MessageCase();
				temp.Show(ExlDataMgr.GetText(2164), WorldUIMain.Instance.CenterCityUI, this.RepairAC);
				return;
			}
			// No case applied, so the assignment is sent at once.
			GameSendMsg.C2SForMationAircraftCarrier(this.DockForMationInfo.FormationID,this.thisAirCraftCarrier.produceId);
			CloseUIWindow();
		}
		

    }
	
	private void RepairAC(object obj)
	{
		MessageCase temp = new MessageCase();
		temp.Show(ExlDataMgr.GetText(2165), WorldUIMain.Instance.CenterCityUI, this.ChangeCV);
	}
	
	private void ChangeCV(object obj)
	{
		// equip becomes true when any battle plane slot has no plane (info null or plane_id at
		// most 0).
		bool equip = false;
		foreach (net_pb.PBIntPlaneInfo item in thisAirCraftCarrier.battlePlane)
		{
			if (item.info == null || item.info.plane_id <= 0 )
			{
				equip = true;
            }
        }
		if (equip)
		{
			// When the carrier has an empty plane slot and the player owns planes, one more
			// confirmation (2166) comes first; ChangeCV3 then sends the same request.
			if (Game.AirPlaneMgr.AirPlaneList.Count > 0)
			{
				MessageCase temp = new MessageCase();
				temp.Show(ExlDataMgr.GetText(2166), WorldUIMain.Instance.CenterCityUI, this.ChangeCV3);
				return;
			}
		}
		GameSendMsg.C2SForMationAircraftCarrier(this.DockForMationInfo.FormationID,this.thisAirCraftCarrier.produceId);
		CloseUIWindow();
	}
	
	private void WillHaveNoAC(object obj)
	{
		GameSendMsg.C2SForMationAircraftCarrier(this.DockForMationInfo.FormationID,-1);
		CloseUIWindow();
	}
	
	private void ChangeCV3(object obj)
	{
		GameSendMsg.C2SForMationAircraftCarrier(this.DockForMationInfo.FormationID,this.thisAirCraftCarrier.produceId);
		CloseUIWindow();
	}
	
	private void ShowCant()
	{
		Singleton<MessageTotalMgr>.Instance.PushMessage(-120018);
		return;
	}

	public void ClickAddExpBtn()
	{
		foreach (net_pb.S2CAirCraftCarrier temp in Game.CVMgr.CVInfoList)
		{
			if (temp.produceId == this.thisAirCraftCarrier.produceId)
			{
				// Cost is charged per started block of 60 of the cure time, with at least one
				// block, e.g. 150 gives 2 + 1 = 3 × cost, 120 gives 2 × cost and 30 gives 1 ×
				// cost.
				ComponentBase SellAItemUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox");
				int cost = int.Parse(ExlField_GameConfig.GetArg2(73));
				float time = Game.CVMgr.GetCureTimeById(temp.produceId);
				int TotalCost = 0;
				if (time >= 60)
				{
					TotalCost = ((int)time / 60 + ((time % 60 == 0) ? 0 : 1)) * cost;
				}
				else
				{
					TotalCost = 1 * cost;
				}
				
				ExlRow tempRow = ExlDataMgr.CVData.GetRowById(temp.infoId);
				CVCureBox tempBox = (CVCureBox)SellAItemUI;
				tempBox.Init(temp.produceId,TotalCost,tempRow);
				break;
			}
		}
	}
	
	void SetBtn(bool temp)
	{
		// The button is enabled only when the carrier state allows it and the formation is neither
		// ATKING nor ATKED.
		if (temp && this.FprmationInfo.state != (int)FormationState.ATKING && this.FprmationInfo.state != (int)FormationState.ATKED)
		{
			this.OkBtn.isEnabled = true;
		}
		else
		{
			this.OkBtn.isEnabled = false;
			this.BtnLabel.color = Color.gray;
		}
	}

}
