/*
 * Drives a panel that trains new ships of one type or upgrades existing ones to the next level.
 * InitSoldierOK reads the current and next table rows, fills the stat sliders and per-ship costs,
 * and calls ListPaiXu. ListPaiXu sets the largest affordable count and preselects it. The text
 * input and the slider both edit that count through ChangeInput and SliderChangeValue, which guard
 * each other with two flags, and both redraw resource totals, time, gold and upkeep.
 * UpdateBtnOnClick switches to upgrade mode using the rows stored by InitSoldierOK, and Train or
 * InstantTrain send the request and close the window.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class SoldierOK : MonoBehaviour {
	
	public GameObject HeadIconPanel;
	public GameObject UnLockPanel_1;
	public GameObject UnLockPanel_2;
	public GameObject LockPanel;

	public GameObject QDetail;
	public GameObject UpdateBtn;

	public UITexture HeadIcon;
	
	public UILabel WarShipName;
	public UILabel Strong;           
	public UILabel Weak;      
	public UILabel Upkeeps;      
	public UILabel UpkeepsNum;

	public UISprite TypeIcon;       
	public UILabel Type;

	public ShipFactoryWarShipLock shipFactoryWarShipLock;

	//属性
	public UISlider   AttackSliderBg;//攻击底
	public UISlider   AttackSliderFg;//攻击前
	public UILabel    AttackSliderValue;//攻击数值
	
	public UISlider   DefSliderBg;//防御底
	public UISlider   DefSliderFg;//防御前
	public UILabel    DefValue;//防御数值
	
	public UISlider   HealthSliderBg;//生命底
	public UISlider   HealthSliderFg;//生命前
	public UILabel    HealthValue;//生命数值
	
	public UISlider   SpeedSliderBg;//速度底
	public UISlider   SpeedSliderFg;//速度前
	public UILabel    SpeedValue;//速度数值
	
	public UISlider   FuzhongSliderBg;//负重底
	public UISlider   FuzhongSliderFg;//负重前
	public UILabel    FuzhongSliderValue;//负重数值

	//消耗资源
	public UILabel    OilNum;
	public UILabel    ElectricityNum;
	public UILabel    UnrainumNum;
	public UILabel    TimeLab;//时间
	public UILabel    GoldNum;//加速所需金币数
	//训练
	public UISlider   slider;
	public GameObject Thumb;
	public UIImageButton Instant_Train;
	public UIImageButton _Train;

	public UIInput input;
	[HideInInspector]
	public int     WarShipTropId;  //兵种ID
	/// <summary>
	/// True when the next level is unlocked; UpdateBtnOnClick does nothing while it is false.
	/// </summary>
	private bool   isNextUnlock;
	
	/// <summary>
	/// False in train mode and true after the upgrade button is pressed; it picks between the build
	/// and the upgrade cost, time and request.
	/// </summary>
	private bool   isUpdatePanel;
	/// <summary>
	/// Per-ship build cost and per-ship seconds of the current level, with the time already scaled
	/// by the boost.
	/// </summary>
	private int    NeedOil;
	private int    NeedElectricity;
	private int    NeedUranium;
	private float  NeedTrainingSpeed;
	private int    needSkillId;
	
	/// <summary>
	/// Per-ship upgrade cost, taken as the next level's value minus the current one; set only when
	/// a next row is given.
	/// </summary>
	private int    UpdateNeedOil;
	private int    UpdateNeedElectricity;
	private int    UpdateNeedUranium;
	private float  UpdateNeedTrainingSpeed;

	/// <summary>
	/// Number of ships owned, taken from the server info; it caps the upgrade count.
	/// </summary>
	private long   AllUpdateShipNum;

	private string trooptypesName;
	
	private int    Upkeep;

	private int    gold;

	public UITexture CurrentLvHead;
	public GameObject CurrentQDetailBtn;
	public UITexture NextLvHead;
	public GameObject NextQDetailBtn;

	public GameObject UpdateHeadPanel;
	//升级界面
	public GameObject CurrentQDatailBtn;
	public GameObject NextQDatailBtn;
	
	/// <summary>
	/// ChangeInput returns early while inputbol is false, and SliderChangeValue returns early while
	/// sliderChangebol is false; each one clears the flag the other checks while it writes to that
	/// control.
	/// </summary>
	private bool inputbol = true;
	private bool sliderChangebol = true;//判断是input还是slider造成的数值改变

	/// <summary>
	/// Count parsed from the text input.
	/// </summary>
	private long temp;
	/// <summary>
	/// Maximum stats of the next level, read only when the next level is unlocked and its row
	/// exists; UpdateAttrSlider divides by them.
	/// </summary>
	private float nextMaxAtk;
	private float nextMaxDef;
	private float nextMaxHealth;
	private float nextMaxSpeed;
	private float nextMaxLoad;

	List<long> resourceList;

	/// <summary>
	/// Sets the upkeep caption once from the text table.
	/// </summary>
	void Awake()
	{
		Upkeeps.text = ExlDataMgr.GetText(1302);
	}

	private void OnEnable()
	{
		// Adds ChangeInput to the input's change list and SliderFinish to the slider's
		// drag-finished event.
		EventDelegate.Add(input.onChange , new EventDelegate.Callback(ChangeInput));
		slider.onDragFinished += new UIProgressBar.OnDragFinished (SliderFinish);
	}

	private void OnDisable()
	{
		// A new delegate for the same method and target compares equal, so this removes the
		// handler added in OnEnable.
		slider.onDragFinished -= new UIProgressBar.OnDragFinished (SliderFinish);
	}

	void Start()
	{
		// The main detail button and the current-level button both open the current row's detail
		// (type 1); the next-level button opens the next row's detail (type 2).
		UIEventListener.Get (QDetail).onClick = QDetailOnClick (1);
		UIEventListener.Get (CurrentQDetailBtn).onClick = QDetailOnClick (1);
		UIEventListener.Get (NextQDetailBtn).onClick = QDetailOnClick (2);
		UIEventListener.Get (UpdateBtn).onClick = UpdateBtnOnClick;
	}

	public void InitSoldierOK( ExlRow line , ExlRow nextline , S2CTroopInfo info , int _Upkeep , bool isUnlock = false , bool nextIsUnLock = false)
	{
		// Every fill starts in train mode, even after an earlier upgrade view.
		isUpdatePanel = false;
		WarShipTropId = (int)line.GetRowField(ExlField_Ship.ShipId);

		isNextUnlock = nextIsUnLock;
		
		string HeadIconname;
		HeadIconname = line.GetRowField(ExlField_Ship.Res).ToString();
		HeadIcon.mainTexture = GameAssetCache.LoadTexture("Textures/City/AcademyIcons/" + HeadIconname);
		
		//兵种名
		WarShipName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
		
		//兵种类型
		trooptypesName = line.GetRowField(ExlField_Ship.ShipType).ToString();
		Type.text = trooptypesName;
		
		//需要研究所id
		needSkillId = (int)line.GetRowField(ExlField_Ship.NeedSkill);

		//检查下一级是否解锁
		if (nextIsUnLock == true)
		{
			//能升级
			UpdateBtn.gameObject.GetComponent<UIButton>().isEnabled = true;
			
			// When the next row is null, the next maximums keep their values from an earlier call.
			if (nextline != null)
			{	
				nextMaxAtk = (int)nextline.GetRowField(ExlField_Ship.Attack_Max) * 1.0f;
				nextMaxDef = (int)nextline.GetRowField(ExlField_Ship.Defense_Max) * 1.0f;
				nextMaxHealth = (int)nextline.GetRowField(ExlField_Ship.Health_Max) * 1.0f;
				nextMaxSpeed = (int)nextline.GetRowField(ExlField_Ship.Speed_Max) * 1.0f;
				nextMaxLoad = (int)nextline.GetRowField(ExlField_Ship.Load_Max) * 1.0f;
			}
		}
		else
		{
			//不可升级
			UpdateBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		
		//检查本级是否解锁		
		if (isUnlock == true)
		{			
			//可以造船
			if(nextline != null)
			{
				// _nextline is only replaced by a non-null row, so a null next row keeps any row
				// from an earlier call.
				_nextline = nextline;
			}
			
			_line = line;

			AllUpdateShipNum = info.count;

			Upkeep = _Upkeep;				
			
			UnLockPanel_1.SetActive (true);
			UnLockPanel_2.SetActive (true);
			LockPanel.SetActive (false);
			
			UpdateBtn.SetActive (true);

			// These maximums are the denominators for the foreground fills; for example, attack 30
			// with a maximum of 120 fills a quarter.
			float Max_AttackValue = (int)line.GetRowField(ExlField_Ship.Attack_Max) * 1.0f;
			float Max_DefensesValue = (int)line.GetRowField(ExlField_Ship.Defense_Max) * 1.0f;
			float Max_HealthValue = (int)line.GetRowField(ExlField_Ship.Health_Max) * 1.0f;
			float Max_SpeedValue = (int)line.GetRowField(ExlField_Ship.Speed_Max) * 1.0f;
			float Max_LoadValue = (int)line.GetRowField(ExlField_Ship.Load_Max) * 1.0f;

			// The next-level overlay sliders are hidden in train mode; UpdateAttrSlider shows
			// them.
			SliderBGChangeAlpha(false);

			int AttackValue = (int)line.GetRowField(ExlField_Ship.Attack);
			float Atk_Slider_Value = AttackValue /Max_AttackValue;
			AttackSliderFg.value = Atk_Slider_Value;
			AttackSliderBg.value = 0.0f;
			AttackSliderValue.text = AttackValue.ToString();
			
			int DefensesValue = (int)line.GetRowField(ExlField_Ship.Defense);
			float Def_Slider_Value = DefensesValue / Max_DefensesValue;			 
			DefSliderFg.value = Def_Slider_Value;
			DefSliderBg.value = 0.0f;
			DefValue.text = DefensesValue.ToString();
			
			int HealthValue = (int)line.GetRowField(ExlField_Ship.Health);
			float Health_Slider_Value = HealthValue / Max_HealthValue;
			HealthSliderFg.value = Health_Slider_Value;
			HealthSliderBg.value = 0.0f;
			this.HealthValue.text = HealthValue.ToString();
			
			int SpeedValue = (int)line.GetRowField(ExlField_Ship.Speed);
			float Speed_Slider_Value = SpeedValue / Max_SpeedValue;
			SpeedSliderFg.value = Speed_Slider_Value;
			SpeedSliderBg.value = 0.0f;
			this.SpeedValue.text = SpeedValue + "mph";
			
			int FuzhongValue = (int)line.GetRowField(ExlField_Ship.Load);
			float Fuzhong_Slider_Value = FuzhongValue / Max_LoadValue;
			FuzhongSliderFg.value = Fuzhong_Slider_Value;
			FuzhongSliderBg.value = 0.0f;
			FuzhongSliderValue.text = GameCoinUtil.ToQianFenHaoString(FuzhongValue);
			
			//消耗资源
			NeedOil = (int)line.GetRowField(ExlField_Ship.NeedOil);
			NeedElectricity = (int)line.GetRowField(ExlField_Ship.NeedEnergy);
			NeedUranium = (int)line.GetRowField(ExlField_Ship.NeedUranium);
			
			//时间
			int time = (int)line.GetRowField(ExlField_Ship.MakeShipSpeed);
			// Per-ship seconds shrink as the boost total for 4 grows: a time of 60 with a boost of
			// 2500 gives 600000 / 12500 = 48.
			NeedTrainingSpeed = time * 10000.0f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(4) );
			if(nextline != null)
			{
				// Example: next-level oil 150 and current oil 100 give an upgrade cost of 50 per
				// ship.
				UpdateNeedOil = (int)nextline.GetRowField(ExlField_Ship.NeedOil) - NeedOil;
				UpdateNeedElectricity = (int)nextline.GetRowField(ExlField_Ship.NeedEnergy) - NeedElectricity;
				UpdateNeedUranium = (int)nextline.GetRowField(ExlField_Ship.NeedUranium) - NeedUranium;
				
				// The upgrade time applies the same boost scaling to the difference in base time
				// between the two levels.
				UpdateNeedTrainingSpeed = ((int)nextline.GetRowField(ExlField_Ship.MakeShipSpeed) - time) * 10000.0f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(4) );
			}
			
			// Also sets the slider, the input box, the time and the gold for the preselected
			// count.
			ListPaiXu();		
			
			// BuildBarracksNum now holds the maximum set by ListPaiXu.
			OilNum.text = GameCoinUtil.CoinFormat( Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * BuildBarracksNum);
			ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat( NeedElectricity * BuildBarracksNum);
			UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" +  GameCoinUtil.CoinFormat(NeedUranium * BuildBarracksNum);
			
			//Upkeep
			if (BuildBarracksNum == 0)
			{
				// A count of zero shows a plain 0; any other count shows the total upkeep with a
				// minus sign.
				UpkeepsNum.text = (Upkeep * BuildBarracksNum).ToString();
			}
			else
			{
				UpkeepsNum.text = "-" + GameCoinUtil.ToQianFenHaoString(Upkeep * BuildBarracksNum);
			}
		}
		else
		{
			// Locked: only the lock panel shows, and the upgrade button is hidden and disabled.
			UpdateBtn.SetActive (false);
			UnLockPanel_1.SetActive (false);
			UnLockPanel_2.SetActive (false);
			LockPanel.SetActive (true);
			
			UpdateBtn.GetComponent<UIButton>().isEnabled = false;
		}
	}

	void SliderFinish()
	{
		// Once a drag ends, input from both the text box and the slider is accepted again.
		inputbol = true;
		sliderChangebol = true;
	}

	public void ChangeInput()
	{
		if (!inputbol) {
			return;
		}

		// Cleared so that SliderChangeValue ignores the slider write below.
		sliderChangebol = false;

		// A lone minus sign is removed, and one leading minus or zero is stripped: "05" becomes
		// "5", while "007" becomes "07" and parses as 7.
		if (input.value == "-") {
			input.value=input.value.Substring(0,input.value.Length-1);
		}
		if (input.value.Length >= 1) {
			if (input.value.Substring(0, 1) == "-" || input.value.Substring(0, 1) == "0") {
				input.value = input.value.Substring (1, input.value.Length-1);

			}
		}
		// Empty text or a lone "0" clears the box and counts as zero.
		if (input.value != string.Empty && input.value!="0") {
						temp = long.Parse (input.value);
				} else {
						input.value = string.Empty;
						temp = 0;
				}

		// Example: with a maximum of 40, typing 55 becomes 40 and sets the slider to 1, while
		// typing 10 sets it to 0.25.
		if (temp > AllBarracksNum) {
						temp = AllBarracksNum;
						input.value = temp.ToString ();
				}
		slider.value = (float)temp / (float)AllBarracksNum;

		sliderChangebol = true;

		BuildBarracksNum= temp;

		// Time uses the build or upgrade rate for the current mode, as in SliderChangeValue.
		AllTime = (long)(BuildBarracksNum * (isUpdatePanel ? UpdateNeedTrainingSpeed : NeedTrainingSpeed));
		Timeformat (AllTime);
		SpendGold (AllTime);

		// Resource totals multiply the build or upgrade per-ship cost by the count.
		if (!isUpdatePanel)
		{
			OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * BuildBarracksNum);
			ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * BuildBarracksNum);
			UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * BuildBarracksNum);
		}
		else
		{
			OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * BuildBarracksNum);
			ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * BuildBarracksNum);
			UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * BuildBarracksNum);						
		}

		// A count of zero disables both train buttons.
		if (BuildBarracksNum == 0)
		{
			UpkeepsNum.text = (Upkeep * BuildBarracksNum).ToString();
			_Train.isEnabled = false;
			Instant_Train.isEnabled = false;
		}
		else
		{
			UpkeepsNum.text = "-" + GameCoinUtil.ToQianFenHaoString(Upkeep * BuildBarracksNum);
			_Train.isEnabled = true;
			Instant_Train.isEnabled = true;
		}
	}

	public void SliderChangeValue()
	{
		// Returns while ChangeInput is setting the slider itself.
		if (!sliderChangebol)
		{
			return;
		}

		// inputbol stays false while the input is written, so ChangeInput returns early on the
		// change this write causes.
		inputbol = false;

		// Example: a maximum of 40 and a slider value of 0.26 give round(10.4) = 10.
		BuildBarracksNum = Mathf.RoundToInt(slider.value * AllBarracksNum);
		// A zero result still selects one ship when anything is affordable; only a maximum of zero
		// leaves the count at zero with both buttons off.
		if (BuildBarracksNum <= 0) {
						if (AllBarracksNum > 0) {
								BuildBarracksNum = 1;
								_Train.isEnabled = true;
								Instant_Train.isEnabled = true;
						} else {
								BuildBarracksNum = 0;
								Instant_Train.isEnabled = false;
								_Train.isEnabled = false;
						}

				}else {
						_Train.isEnabled = true;
						Instant_Train.isEnabled = true;
				}

		input.value = BuildBarracksNum.ToString();
		inputbol = true;

		if (!isUpdatePanel)
		{
			OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * BuildBarracksNum);
			ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * BuildBarracksNum);
			UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * BuildBarracksNum);	
			AllTime = (long)(BuildBarracksNum * NeedTrainingSpeed);
		}
		else
		{
			OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone())  + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * BuildBarracksNum);
			ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * BuildBarracksNum);
			UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * BuildBarracksNum);						

			AllTime = (long)(BuildBarracksNum * UpdateNeedTrainingSpeed);
		}

		Timeformat (AllTime);
		SpendGold (AllTime);

		//Upkeep
		if (BuildBarracksNum == 0)
		{
			UpkeepsNum.text = (Upkeep * BuildBarracksNum).ToString();
		}
		else
		{
			UpkeepsNum.text = "-" + GameCoinUtil.ToQianFenHaoString(Upkeep * BuildBarracksNum);
		}
	}

	/// <summary>
	/// Formats seconds as days plus h:m:s, as h:m:s, or as m:s depending on size, after casting to
	/// int; for example 90061 gives "1d 01:01:01", 3661 gives "01:01:01" and 61 gives "01:01".
	/// </summary>
	public void Timeformat(long _Time)
	{
		if ((int)_Time / 86400 > 0) {
						TimeLab.text = string.Format ("{0:d}d {1:d2}:{2:d2}:{3:d2}", (int)_Time / 86400, ((int)_Time % 86400) / 3600, ((int)_Time % 3600) / 60, (int)_Time % 60);
				} else if ((int)_Time / 3600 > 0) {
						TimeLab.text = string.Format ("{0:d2}:{1:d2}:{2:d2}",  (int)_Time / 3600, ((int)_Time % 3600) / 60, (int)_Time % 60);
				} else {
						TimeLab.text = string.Format ("{0:d2}:{1:d2}",  ((int)_Time % 3600) / 60, (int)_Time % 60);
				}
	}

	/// <summary>
	/// Shows the gold that GetCostGold returns for the given number of seconds.
	/// </summary>
	public void SpendGold(long AllTimeNum)
	{						
		GoldNum.text = ExlField_ItemInstantCost.GetCostGold (CostTypes.TIME, (int)AllTimeNum).ToString();
	}

	/// <summary>
	/// Largest selectable count, set by ListPaiXu.
	/// </summary>
	private long   AllBarracksNum;//总兵营数
	/// <summary>
	/// Currently chosen count, sent by Train or InstantTrain.
	/// </summary>
	private long   BuildBarracksNum;//兵营数
	/// <summary>
	/// Total seconds for the chosen count.
	/// </summary>
	private long   AllTime;//总时间
	
	private ExlRow _line;//当前级别
	private ExlRow _nextline;//下一级别
	
	private long troopMax;//能训练最大的士兵数量
	/// <summary>
	/// Computes the largest count the player can afford and preselects it. troopMax is the boost
	/// total for 42, and in upgrade mode it is also capped at the number of ships owned. Each
	/// resource gives its stock divided by the per-ship cost as a whole number, and a cost of zero
	/// or less leaves that resource at troopMax. The result is the smallest of these. Example:
	/// troopMax 500, stone 10000 at 100, wood 3000 at 50 and free uranium give 100, 60 and 500, so
	/// the maximum is 60.
	/// </summary>
	private void  ListPaiXu()
	{
		if (!isUpdatePanel) {//判断是训练还是升级
			troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts (42);
				}else{
			troopMax = (long)Mathf.Min ((float)AllUpdateShipNum, (float)Game.RoleBoostsBufferMgr.CommonBufferBoosts(42));
		}

		long OilNumber = troopMax;
		long ElectricityNumber = troopMax;
		long UnrainumNumber = troopMax;
		long _AllBarracksNum = troopMax;
		if (!isUpdatePanel)
		{
			if (NeedOil > 0) OilNumber = Game.LocalResMgr.GetLocalStone() / NeedOil;
			if (NeedElectricity > 0) ElectricityNumber = Game.LocalResMgr.GetLocalWood() / NeedElectricity;
			if (NeedUranium > 0) UnrainumNumber = Game.LocalResMgr.GetLocalSilver() / NeedUranium;
		}
		else
		{
			if (UpdateNeedOil > 0) OilNumber = Game.LocalResMgr.GetLocalStone() / UpdateNeedOil;
			if (UpdateNeedElectricity > 0) ElectricityNumber = Game.LocalResMgr.GetLocalWood() / UpdateNeedElectricity;
			if (UpdateNeedUranium > 0) UnrainumNumber = Game.LocalResMgr.GetLocalSilver() / UpdateNeedUranium;
		}

		resourceList = new List<long>();
		resourceList.Add (OilNumber);
		resourceList.Add (ElectricityNumber);
		resourceList.Add (UnrainumNumber);
		
		resourceList.Sort ();
		
		// Keeps the smallest entry that is below the cap.
		for (int i = 0; i < resourceList.Count; i++) {
			if (resourceList[i] < _AllBarracksNum) {
				_AllBarracksNum = resourceList[i];
			}
		}

		AllBarracksNum = _AllBarracksNum;

		if(AllBarracksNum == 0)
		{
			slider.value = 0f;
			// With nothing affordable, dragging is turned off. The branch below turns the
			// colliders back on.
			slider.gameObject.GetComponent<BoxCollider>().enabled = false;
			Thumb.GetComponent<BoxCollider>().enabled = false;
			Instant_Train.isEnabled = false;
			_Train.isEnabled = false;
		}
		else
		{
			// The slider starts at its full position to match the preselected maximum.
			slider.value = 1.0f;
			slider.gameObject.GetComponent<BoxCollider>().enabled = true;
			Thumb.GetComponent<BoxCollider>().enabled = true;
			Instant_Train.isEnabled = true;
			_Train.isEnabled = true;
		}
		
		// The text box shows the maximum, and BuildBarracksNum is set to match it for the time
		// below.
		input.value = _AllBarracksNum.ToString();
		BuildBarracksNum = _AllBarracksNum;
		AllTime = (long)(BuildBarracksNum * (isUpdatePanel ? UpdateNeedTrainingSpeed : NeedTrainingSpeed));
		Timeformat (AllTime);
		SpendGold (AllTime);
	}
	
	/// <summary>
	/// Shows next-level stats on the background sliders for upgrade mode, then recalculates the
	/// maximum with upgrade costs. It needs _line, _nextline and the next maximums, which
	/// InitSoldierOK sets.
	/// </summary>
	void UpdateAttrSlider()
	{	
		SliderBGChangeAlpha (true);
		
		int AttackValue = (int)_line.GetRowField (ExlField_Ship.Attack);		
		int NextAttackValue = (int)_nextline.GetRowField (ExlField_Ship.Attack);
		float Next_Atk_Slider_Value = NextAttackValue / nextMaxAtk;
		// Green when the next level is higher and red when it is equal or lower; the label then
		// shows the next value.
		if (NextAttackValue > AttackValue) {
						AttackSliderBg.GetComponentInChildren<UISprite> ().color = Color.green;
				} else {
						AttackSliderBg.GetComponentInChildren<UISprite> ().color = Color.red;
				}
		AttackSliderBg.value = Next_Atk_Slider_Value;
		AttackSliderValue.text = NextAttackValue.ToString ();
		
		
		int DefensesValue = (int)_line.GetRowField (ExlField_Ship.Defense);
		int NextDefensesValue = (int)_nextline.GetRowField (ExlField_Ship.Defense);
		float Next_Def_Slider_Value = NextDefensesValue / nextMaxDef;
		if (NextDefensesValue > DefensesValue) {
			DefSliderBg.GetComponentInChildren<UISprite>().color = Color.green;
		} else {
			DefSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
		}
		DefSliderBg.value = Next_Def_Slider_Value;
		DefValue.text = NextDefensesValue.ToString();
		
		
		int HealthValue = (int)_line.GetRowField (ExlField_Ship.Health);
		int NextHealthValue = (int)_nextline.GetRowField (ExlField_Ship.Health);
		float Next_Hp_Slider_Value = NextHealthValue / nextMaxHealth;
		if (NextHealthValue > HealthValue) {
			HealthSliderBg.GetComponentInChildren<UISprite> () .color = Color.green;
		} else {
			HealthSliderBg.GetComponentInChildren<UISprite>().color = Color.red;
		}
		HealthSliderBg.value = Next_Hp_Slider_Value;
		this.HealthValue.text = NextHealthValue.ToString ();
		
		
		int SpeedValue = (int)_line.GetRowField (ExlField_Ship.Speed);
		int NextSpeedValue = (int)_nextline.GetRowField (ExlField_Ship.Speed);

		float Next_Speed_Slider_Value = NextSpeedValue / nextMaxSpeed ;
		if (NextSpeedValue > SpeedValue) {
						SpeedSliderBg.GetComponentInChildren<UISprite> ().color = Color.green;
				} else {
						SpeedSliderBg.GetComponentInChildren<UISprite> ().color = Color.red;
				}
		SpeedSliderBg.value = Next_Speed_Slider_Value;
		this.SpeedValue.text = NextSpeedValue + "mph";
		
		int FuzhongValue = (int)_line.GetRowField (ExlField_Ship.Load);
		int NextFuzhongValue = (int)_nextline.GetRowField (ExlField_Ship.Load);
		float Next_Load_Slider_Value = NextFuzhongValue / nextMaxLoad;
		if (NextFuzhongValue > FuzhongValue) {
						FuzhongSliderBg.GetComponentInChildren<UISprite> ().color = Color.green;
				} else {
						FuzhongSliderBg.GetComponentInChildren<UISprite> ().color = Color.red;
				}
		FuzhongSliderBg.value = Next_Load_Slider_Value;
		FuzhongSliderValue.text = GameCoinUtil.ToQianFenHaoString(NextFuzhongValue);
		
		// isUpdatePanel is already true here, so the maximum uses upgrade costs and the ships
		// owned.
		ListPaiXu ();
		
		OilNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * BuildBarracksNum);
		ElectricityNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * BuildBarracksNum);
		UnrainumNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * BuildBarracksNum);					
	}	

	/// <summary>
	/// Shows the overlay sliders when true and hides them when false.
	/// </summary>
	private void SliderBGChangeAlpha(bool isactive)
	{
		if(!isactive)
		{
			AttackSliderBg.gameObject.SetActive(isactive);
			DefSliderBg.gameObject.SetActive(isactive);
			HealthSliderBg.gameObject.SetActive(isactive);
			SpeedSliderBg.gameObject.SetActive(isactive);
			FuzhongSliderBg.gameObject.SetActive(isactive);
		}
		else
		{
			AttackSliderBg.gameObject.SetActive(isactive);
			DefSliderBg.gameObject.SetActive(isactive);
			HealthSliderBg.gameObject.SetActive(isactive);
			SpeedSliderBg.gameObject.SetActive(isactive);
			FuzhongSliderBg.gameObject.SetActive(isactive);
		}
	}
	
	void closeSoldier()
	{
		WorldUIMain.Instance.CloseUIWindow (0);
	}
	
	/// <summary>
	/// Sends a build request in train mode or an upgrade request in upgrade mode, with the ship id,
	/// the chosen count and 0, then plays a sound and closes the window.
	/// </summary>
	void  Train()
	{
		if(!isUpdatePanel)
		{
			GameSendMsg.C2STroopBuild(WarShipTropId, (int)BuildBarracksNum, 0);
			BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/xunlian"));
			WorldUIMain.Instance.CloseUIWindow (0);
		}
		else
		{
			GameSendMsg.C2SUpdateTroop(WarShipTropId, (int)BuildBarracksNum, 0);
			BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/xunlian"));
			WorldUIMain.Instance.CloseUIWindow (0);
		}
	}
	
	/// <summary>
	/// Sends the same requests as Train but with 1 as the last argument; the sound plays only in
	/// upgrade mode.
	/// </summary>
	void  InstantTrain()
	{
		if(!isUpdatePanel)
		{
			GameSendMsg.C2STroopBuild(WarShipTropId, (int)BuildBarracksNum, 1);
			WorldUIMain.Instance.CloseUIWindow (0);
		}
		else
		{
			GameSendMsg.C2SUpdateTroop(WarShipTropId, (int)BuildBarracksNum, 1);
			BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/xunlian"));
			WorldUIMain.Instance.CloseUIWindow (0);
		}		
	}
	/// <summary>
	/// With exactly one ImprovedLab building nothing happens; otherwise the window closes and a
	/// one-button message with text 1052 opens over the city UI.
	/// </summary>
	void ClickGoToAcademy(GameObject btn)
	{
		if (Game.CityMgr.BuildingInfoWithType (BuildingType.ImprovedLab).Count == 1) 
		{
		}
		else
		{
			WorldUIMain.Instance.CloseUIWindow (0);
			
			MessageCase MsgCase = new MessageCase ();
			MsgCase.ShowSingleBtn (ExlDataMgr.GetText (1052), WorldUIMain.Instance.CenterCityUI );
		}	
	}


	/// <summary>
	/// Builds a click handler that captures btnType: 1 opens the current row's detail and 2 opens
	/// the next row's, and each does nothing while its row is null.
	/// </summary>
	private UIEventListener.VoidDelegate QDetailOnClick(int btnType)
	{
		UIEventListener.VoidDelegate btnClickDelegate = delegate(GameObject QDetailOnClick) 
		{
			switch(btnType)
			{
			case 1:
				if (_line != null)
					CommonMoreInfoUI.OpenCommonMoreInfoUI (ExlDataMgr.GetTranslation (_line.GetRowField (ExlField_Ship.ShipDetail).ToString ()), "Information");
				break;
			case 2:
				if (_nextline != null)
					CommonMoreInfoUI.OpenCommonMoreInfoUI (ExlDataMgr.GetTranslation (_nextline.GetRowField (ExlField_Ship.ShipDetail).ToString ()), "Information");
				break;
			}
		};
		return btnClickDelegate;
		
	}

	/// <summary>
	/// Switches to upgrade mode, swaps the head panels and shows the unlocked panels before drawing
	/// the next-level stats; the mode stays until the next InitSoldierOK.
	/// </summary>
	void UpdateBtnOnClick(GameObject btn)
	{
		if (isNextUnlock == false)
		{
			return;
		}

		isUpdatePanel = true;
		HeadIconPanel.gameObject.SetActive(false);
		UpdateHeadPanel.gameObject.SetActive (true);
		UnLockPanel_1.gameObject.SetActive (true);
		UnLockPanel_2.gameObject.SetActive (true);
		UpdateAttrSlider ();
	}
}
