/*
 * Shows the upgrade panel for one academy skill: the time, gold, prerequisites, resources and
 * bonus of going from the current level to the next, and sends the research or instant-upgrade
 * request. InitOneSkill stores the skill id and level, then InitOneSkillDetail finds the
 * current-level and next-level rows in the skill table and runs the checks that fill the
 * requirement slots and set three flags. SetButton turns those flags into the state of both
 * buttons. While enabled, the panel listens to the game's queue-time update and finish events. A
 * running science queue swaps the research area for a progress bar, and a finished one either
 * closes the window or rebuilds the details.
 */
using UnityEngine;
using Net=net_pb;

public class StrengthenOneSkill : ComponentBase {
	
	// component
	public GameObject ResearchObj;
	/// <summary>
	/// Progress bar for the science queue; OnEnable and a finished queue hide it again and show
	/// ResearchObj.
	/// </summary>
	public QueueTimeBuildList QueueTimeObj;
	public UITexture Icon;
	public UISprite Bg;
	public UISprite BgFrame;
	public UILabel Title;

	public UILabel ThisRank;
	public UILabel NextRank;
	public UILabel GetAddOnLabel;
	public UILabel GetAddOn;
	public UILabel GetPower;

	public UILabel GoldNum;
	public UILabel RealTimeLab;
	public UIButton ResearchBtn;
	public UIButton ImmediatelyBtn;
	public UILabel ResearchBtnLabel;
	public UILabel ImmediatelyBtnLabel;
	public UISprite GoldBg;
	public UITexture GoldTexture;

	/// <summary>
	/// Requirement slots, filled in order: SetResLabel takes the first inactive slot. Every slot
	/// must therefore be deactivated before a rebuild. Need[0] is claimed by the busy-queue notice
	/// whenever any science queue runs.
	/// </summary>
	public LabRequireitem[] Need;
	public GameObject SpecialEffect;

	// data
	private string AllDesTitle;
	private string AllDesTip;

	/// <summary>
	/// Skill id and current level, set only by InitOneSkill and used by every later lookup.
	/// </summary>
	private int id = 0;
	private int ThisLevel = 0;
	/// <summary>
	/// Research time after the time boost, written by ShowTime and priced by SetNeedGold.
	/// </summary>
	private int RealTimeNum = 0;
	private int AllTime = 0;

	/// <summary>
	/// Table rows for the current level and for the next level; ThisLine stays null for a level-0
	/// skill.
	/// </summary>
	private ExlRow ThisLine;
	private ExlRow NextLine;

	private StrengthenAcademyUI AcademyUI = null;
	
	// flag
	private bool ResOk = true;
	private bool TimeOk = true;
	private bool LevelsOK = true;
	private string GrayBg = "TY-huiseANdi";
	private string YellowBg = "TY-huangseANdi";

	new Color Blue = new Color(1,1,1,1);
	Color Yello = new Color(1,1,1,1);

	Net.PBQueueTimeInfo ResearchQueueTimeinfo;
	
	/// <summary>
	/// Gold for the instant upgrade, computed by SetNeedGold and checked against the role's gold in
	/// ClickImmediatelyBtn.
	/// </summary>
	int GoldCost;

    /// <summary>
    /// Called at the end of InitOneSkill, which hides the effect first, so the effect appears 0.8
    /// seconds after the panel is filled.
    /// </summary>
    void InitStart()
    {
        Invoke("ShowEffect", 0.8f);
    }

    void ShowEffect()
    {
        SpecialEffect.SetActive(true);
    }

    /// <summary>
    /// Resets to the research view and subscribes to queue events; OnDisable removes the same
    /// handlers, so enabling again does not stack them.
    /// </summary>
    void OnEnable()
    {
        if (QueueTimeObj != null)
        {
            QueueTimeObj.gameObject.SetActive(false);
        }
        if (ResearchObj != null)
        {
            ResearchObj.SetActive(true);
        }

        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    void QueueTimeUpdate(Net.PBQueueTimeInfo info)
    {
        // Reacts only to a science queue whose skill is this one, per QueueTimeAcademyState(id),
        // and blocks the research button while it runs.
        if (info.type == (int)QueueTimeType.QUEUE_SCIENCE && QueueTimeUI.QueueTimeAcademyState(id))
        {
            InitQueueTime(info);
            TimeOk = false;
            SetButton();
        }
    }

    // 科技研发完成
    void OnQueueTimeFinish(QueueTimeType type)
    {
        // Only the science queue changes the view here, but the rebuild after this block runs for
        // every queue type.
        if (type == QueueTimeType.QUEUE_SCIENCE)
        {
            // ResearchObj is hidden only when GetQueueTime found this very skill in research, so
            // the finished research closes the window and its tip instead of showing stale
            // numbers.
            if (!ResearchObj.activeSelf)
            {
                WorldUIMain.Instance.CloseUIWindow(EUIWidthType.EUIWIDTH_STANDARD);
                ClickIconUp();
                return;
            }
            else
            {
                QueueTimeObj.gameObject.SetActive(false);
                ResearchObj.SetActive(true);
                ResearchBtn.isEnabled = true;
                ResearchBtnLabel.color = Blue;
                ResearchQueueTimeinfo = null;
                TimeOk = true;
                SetButton();
            }
        }

        // SetResLabel fills the first inactive slot, so the slots are cleared first, or the
        // rebuild would find none free.
        for (int i = 0; i < Need.Length; i++)
        {
            if (Need[i].gameObject.activeSelf)
                Need[i].gameObject.SetActive(false);
        }
        InitOneSkillDetail();
    }

	/// <summary>
	/// Entry point from the skill list; it must run before anything else, because the id and level
	/// every lookup uses come from here.
	/// </summary>
	public void InitOneSkill(StrengthenAcademyUI AcademyUI, string name, int id, int level, Texture icon)
	{
		SpecialEffect.SetActive(false);

		this.AcademyUI = AcademyUI;
		this.id = id;
		// Title is the name, a space, localized text 1619 and the level.
		Title.text = name + " " + ExlDataMgr.GetText(1619) + level;
		ThisLevel = level;
		Icon.mainTexture = icon;
		// The window is reused, so slots left from the previous skill are cleared before
		// InitOneSkillDetail fills them.
		for(int i = 0; i < Need.Length; i++)
		{
			if(Need[i].gameObject.activeSelf)
				Need[i].gameObject.SetActive(false);
		}
		InitOneSkillDetail();
        // 打开科技研究界面取消主城新手引导
        WorldUIMain.Instance.HideWeakGuide();

        InitStart();
	}

	void InitOneSkillDetail()
	{
		// Flags are reset so that failures found for the previous skill do not carry over.
		ResOk = true;
		TimeOk = true;
		LevelsOK = true;

		int qua = ExlField_SkillType.GetQuality(id);
		Bg.spriteName = GameAssetCache.GetQualityBg(qua);
		BgFrame.spriteName = GameAssetCache.GetQualityFrame(qua);

		// The window is reused and a level-0 skill has no row of its level: the last skill's row must not stay.
		ThisLine = null;
		// The scan stores the current-level row and stops at the next-level row. It then runs the
		// checks in a fixed order: GetQueueTime sets TimeOk and may claim Need[0]. ShowTime must
		// precede SetNeedGold, which prices RealTimeNum. JudgeLevel and JudgeRes set the flags
		// that SetButton reads, and prerequisites take slots before resources. For example, at
		// level 3 the Lv 3 row becomes ThisLine and the Lv 4 row triggers the checks. With no
		// next-level row, only the quality background is refreshed.
		for(int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
		{	
			ExlRow line = ExlDataMgr.Skill.GetRowByIndex(i);
			if(line == null) continue;
			if((int)line.GetRowField(ExlField_Skill.SkillID) == id)
			{
				if((int)line.GetRowField(ExlField_Skill.Skill_Lv) == ThisLevel)
				{
					ThisLine = line;
				}
				else if((int)line.GetRowField(ExlField_Skill.Skill_Lv) == ThisLevel + 1)
				{
					NextLine = line;
					GetQueueTime();
					ShowTime();
					JudgeLevel();
					JudgeRes();
					SetNeedGold();
					SetButton();
					ShowGet();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Any running science queue blocks research and puts the queue notice in Need[0]. If that
	/// queue belongs to this skill, the progress bar replaces the research area and the method
	/// returns. When the queue belongs to another skill, the closing lines enable the button again,
	/// but SetButton later disables it because TimeOk stays false.
	/// </summary>
	void GetQueueTime()
	{
		TimeOk = true;
		foreach(Net.PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
		{
			if(info.type == (int)QueueTimeType.QUEUE_SCIENCE)
			{
				TimeOk = false;
				Need[0].gameObject.SetActive(true);
				Need[0].InitQueueTime();	
				if(QueueTimeUI.QueueTimeAcademyState(id))
				{
					InitQueueTime(info);
					ResearchObj.SetActive(false);
					return;
				}
				else
				{
					ResearchBtn.isEnabled = false;
					ResearchBtnLabel.color = Color.gray;
				}
			}

		}
		QueueTimeObj.gameObject.SetActive(false);
		ResearchBtn.isEnabled = true;
		ResearchBtnLabel.color = Blue;
		ResearchObj.SetActive(true);
	}
	// 初始化时间条
	void InitQueueTime(Net.PBQueueTimeInfo info)
	{
		QueueTimeObj.InitQueueTimeBottomUI((QueueTimeType)info.type, 0);
	}
	
	void ShowTime()
	{
		// The boost is counted so that 10000 doubles the speed: time / (1 + boost/10000),
		// truncated. For example, 3600 with a boost of 2500 gives 3600 / 1.25 = 2880.
		int time = (int)NextLine.GetRowField(ExlField_Skill.OriginalTime);
		long RealTimeBoost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoostsType.ROLEBOOSTS_TYPE_SHORT_SCIENCE_BUILD_TIME);
		RealTimeNum = (int)(time/(RealTimeBoost/10000.0f+1));
		RealTimeLab.text = DateTimeExtend.ToSmartTimeFormatString(RealTimeNum);
	}
	void JudgeRes()
	{
		// Condition 3 marks a resource check; the last argument is the resource type handed to the
		// requirement item. Each local stock is paired with the next-level field as written.
		SetResLabel(Game.LocalResMgr.GetLocalWood(), (int)NextLine.GetRowField(ExlField_Skill.NeedEnergy), 3, string.Empty, 2);
		SetResLabel(Game.LocalResMgr.GetLocalStone(), (int)NextLine.GetRowField(ExlField_Skill.NeedOil), 3, string.Empty, 1);
		SetResLabel(Game.LocalResMgr.GetLocalSilver(), (int)NextLine.GetRowField(ExlField_Skill.NeedUranium), 3, string.Empty, 3);
	}
	
	void JudgeLevel()
	{
		// The next level has three prerequisite slots, each with a type, a level and an id string;
		// JudgeLevel2 skips a slot whose type is -1.
		int Necessary1Type = (int)NextLine.GetRowField(ExlField_Skill.Necessary1Type);
		int Necessary2Type = (int)NextLine.GetRowField(ExlField_Skill.Necessary2Type);
		int Necessary3Type = (int)NextLine.GetRowField(ExlField_Skill.Necessary3Type);
		int Necessary1_Lv = (int)NextLine.GetRowField(ExlField_Skill.Necessary1_Lv);
		int Necessary2_Lv = (int)NextLine.GetRowField(ExlField_Skill.Necessary2_Lv);
		int Necessary3_Lv = (int)NextLine.GetRowField(ExlField_Skill.Necessary3_Lv);
		string Necessary1ID = NextLine.GetRowField(ExlField_Skill.Necessary1ID).ToString();
		string Necessary2ID = NextLine.GetRowField(ExlField_Skill.Necessary2ID).ToString();
		string Necessary3ID = NextLine.GetRowField(ExlField_Skill.Necessary3ID).ToString();
		JudgeLevel2(Necessary1Type, Necessary1_Lv, Necessary1ID);
		JudgeLevel2(Necessary2Type, Necessary2_Lv, Necessary2ID);
		JudgeLevel2(Necessary3Type, Necessary3_Lv, Necessary3ID);
	}
	void JudgeLevel2(int type, int level, string id)
	{
		if(type == -1)
		{
			return;
		}
		// Type 1 is a building: its current level is compared with the required level, and the
		// label reads the building name, text 1619 and the level.
		if(type == 1)
		{
			int temID = int.Parse(id);
			SetResLabel(Game.CityMgr.BuildLevel((BuildingType)temID), level, type, ExlField_Building.GetBuildingName(temID) + " " + ExlDataMgr.GetText(1619) + level, 0, temID);
		}
		
		else if (type == 2)
		{
			// Type 2 is a comma list of skills. temLean becomes 100 once any listed skill reaches
			// the level and stays 0 otherwise. SetResLabel compares it with the level, so one
			// qualifying skill is enough for any level up to 100.
			int MaxID = 0;
			int MaxIDLevel = 0;
			int temLean = 0;
			string des = string.Empty;
			
			foreach(string sid in id.Split(','))
			{
				MaxID = int.Parse(sid);
				MaxIDLevel =Game.AcademyMgr.GetLevel(MaxID);
				// Each name is followed by text 1618 as a separator; the Substring drops the
				// trailing one. For example, "12,15" gives two names joined by one separator.
				// resID receives the last id in the list.
				des = des + ExlField_SkillType.GetSkillName(MaxID) + " " + ExlDataMgr.GetText(1619) + level + ExlDataMgr.GetText(1618);
				if(MaxIDLevel >= level)
				{
					temLean = 100;
				}
			}
			SetResLabel(temLean, level, type, des.Substring(0, des.Length - ExlDataMgr.GetText(1618).Length), 0, MaxID);
		}
	}
	
	void SetResLabel(long thisnum, int neednum, int Condition, string text = "", int ResType = 0, int resID = 0)
	{
		// A shortfall clears ResOk for resources (Condition 3) and LevelsOK for anything else.
		// Resources display as "have/need" through ToQianFenHaoString, and other types display the
		// given text. If every slot is already active, the flag is still set but nothing is shown.
		bool isEnough = true;
		string Affect = string.Empty;
        if (thisnum >= neednum)
        {
        }
		else
		{
			isEnough = false;
			if(Condition == 3)
			{
				ResOk = false;
			}
			else
			{
				LevelsOK = false;
			}
		}							
		if(Condition == 3)
		{
			Affect = GameCoinUtil.ToQianFenHaoString(thisnum) + "/" + GameCoinUtil.ToQianFenHaoString(neednum);
		}
		else
		{
			Affect = text;
		}
		for(int i = 0; i < Need.Length; i ++)
		{
			if(!Need[i].gameObject.activeSelf)
			{
				Need[i].InitRequireItem(Affect, isEnough, Condition, ResType, resID, AcademyUI);
				break;
			}
		}
	}
	
	void SetNeedGold()
	{
		int temGold = 0;
		// Each term prices need minus stock, so a surplus is passed in as a negative amount; the
		// boosted time is priced last.
		temGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, (int)((int)NextLine.GetRowField(ExlField_Skill.NeedOil) - Game.LocalResMgr.GetLocalStone()));
		temGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, (int)((int)NextLine.GetRowField(ExlField_Skill.NeedEnergy) - Game.LocalResMgr.GetLocalWood()));
		temGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)((int)NextLine.GetRowField(ExlField_Skill.NeedUranium) - Game.LocalResMgr.GetLocalSilver()));
		temGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, RealTimeNum);
		GoldNum.text = GameCoinUtil.ToQianFenHaoString(temGold);
		GoldCost = temGold;
	}
	
	void SetButton()
	{
		// Unmet prerequisites take precedence and disable both buttons. With everything met, both
		// buttons are enabled. A resource shortfall or a busy queue leaves only the instant button
		// usable.
		if(!LevelsOK)
		{
			ResearchBtn.isEnabled = false;
			ResearchBtnLabel.color = Color.gray;
			ImmediatelyBtn.isEnabled = false;
			ImmediatelyBtnLabel.color = Color.gray;
			GoldTexture.color = Color.black;
			GoldBg.spriteName = GrayBg;
			GoldNum.color = Color.gray;
		}
		else if(ResOk && TimeOk)
		{
			ResearchBtn.isEnabled = true;
			ResearchBtnLabel.color = Blue;
			ImmediatelyBtn.isEnabled = true;
			ImmediatelyBtnLabel.color = Yello;
			GoldTexture.color = Color.white;
			GoldBg.spriteName = YellowBg;
			GoldNum.color = Yello;
		}
		else
		{
			ResearchBtn.isEnabled = false;
			ResearchBtnLabel.color = Color.gray;			
			ImmediatelyBtn.isEnabled = true;
			ImmediatelyBtnLabel.color = Yello;
			GoldTexture.color = Color.white;
			GoldBg.spriteName = YellowBg;
			GoldNum.color = Yello;
		}
	}

	void ShowGet()
	{
		// ThisAdd stays 0 when there is no current-level row, so a level-0 skill shows the full
		// next-level bonus as the gain.
		int ThisAdd = 0;
		if(ThisLine != null)
		{
			ThisAdd = (int)ThisLine.GetRowField(ExlField_Skill.BonusNum);
		}
		int NexttAdd = (int)NextLine.GetRowField(ExlField_Skill.BonusNum);
		int RoleBoostsTypeId = (int)NextLine.GetRowField(ExlField_Skill.BonusID);
		int Right = NexttAdd - ThisAdd;
		
		GetAddOnLabel.text = ExlField_RoleBoosts.GetBoostsName(RoleBoostsTypeId);
		// A VALUE boost shows raw numbers. Any other type is divided by 100 and shown as a
		// percent, for example 250 gives "2.5%".
		if(ExlField_RoleBoosts.GetValueType(RoleBoostsTypeId) == (int)ValueType.VALUE)
		{
			ThisRank.text = ExlDataMgr.GetText(1620) + " " + ThisAdd;
			NextRank.text = ExlDataMgr.GetText(1621) + " " + NexttAdd;
			GetAddOn.text = "+" + GameCoinUtil.ToQianFenHaoString(Right);
		}
		else
		{
			ThisRank.text = ExlDataMgr.GetText(1620) + " " + ThisAdd/100.0f + "%";
			NextRank.text = ExlDataMgr.GetText(1621) + " " +  NexttAdd/100.0f + "%";
			GetAddOn.text = "+" + Right/100.0f + "%";	
		}
		
		int LabAdd = 0;
		// The power gain is the whole next-level power at level 0, and otherwise the difference
		// between the two rows.
		if(ThisLevel == 0)
		{
			LabAdd = (int)NextLine.GetRowField(ExlField_Skill.Power);
		}
		else
		{
			LabAdd = (int)NextLine.GetRowField(ExlField_Skill.Power) - (int)ThisLine.GetRowField(ExlField_Skill.Power);
		}	
		GetPower.text = "+" + LabAdd;
	}
	
	public void ClickIcon()
	{
		AllDesTip = ExlField_SkillType.GetTips(id);
		AllDesTitle = ExlField_SkillType.GetSkillName(id);
		// Opens the skill's tip at a fixed offset from this panel; ClickIconUp closes it, and
		// every closing path here calls it.
		DesTipMgr.OnenTip(AllDesTitle, AllDesTip, this.gameObject, new Vector3(-89f, 257f, 0));
	}
	
	public void ClickIconUp()
	{
		DesTipMgr.CloseTip();
	}
	
	public void ClickResearch()
	{
		// Sends the upgrade with first argument 0; ClickImmediatelyBtn2 sends 1. The window then
		// closes along with any tip.
		GameSendMsg.C2SSkillUp (0, id);
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.CloseUIWindow(EUIWidthType.EUIWIDTH_STANDARD);
		ClickIconUp();
	}
	
	public void ClickImmediatelyBtn()
	{
        // Too little gold only shows a message. Otherwise, a nonzero gold-cost-off role value asks
        // for confirmation with text 222 and the cost, and ClickImmediatelyBtn2 runs as the
        // callback. Without that value, the request is sent directly with a null argument.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageType.NOT_ENOUGH_MONEY_1);
            return;
        }

        if (Singleton<Game>.Instance.RoleData[(int)RoleBoostsType.ROLEBOOSTS_TYPE_GOLD_COST_OFF] != 0)
        {
            MessageCase messageCase = new MessageCase();            
            messageCase.Show(string.Format(ExlDataMgr.GetText(222), 
                GameCoinUtil.ToQianFenHaoString(GoldCost)), 
                WorldUIMain.Instance.CenterCityUI, ClickImmediatelyBtn2);
        }
        else
        {
            ClickImmediatelyBtn2(null);
        }
		
	}
	
	public void ClickImmediatelyBtn2(System.Object obj)
	{
		GameSendMsg.C2SSkillUp (1, id);
		WorldUIMain.Instance.CloseUIWindow(EUIWidthType.EUIWIDTH_STANDARD);
		ClickIconUp();
	}
	
	public void Close()
	{
        WorldUIMain.Instance.CloseUIWindow(EUIWidthType.EUIWIDTH_STANDARD);
		ClickIconUp();
	}
}
