/*
 * Turns Cue-table entries plus caller arguments into pop-up tips and shows them one at a time
 * through a single shared TipMessageUI. Show looks up the Cue row and picks a formatting branch by
 * the row's IconType. It writes the result into the manager's shared fields, copies those into a
 * TipMessage appended to tipList, and displays it at once if SingleAddValue says no tip is up. The
 * head of tipList is the tip on screen. When the UI hides, it calls OnTipsDestroy, which drops
 * that head and reloads the fields from the next entry. ShowNotice drives a separate notice
 * object, and ShowTop only replaces Desc and hides the current box.
 */
using UnityEngine;
using System.Collections.Generic;


public class TipMessageMgr : Singleton<TipMessageMgr> 
{
	//Tip不会重复创建
	public static bool SingleAddValue = false;
	//子节点对象
	public TipMessageUI SingleTipMUI;
	//预制物
	private GameObject prefab;
	//父节点
	private GameObject parent;
	//公告
	public GameObject NoticeObj;	
	//提示信息
	public int TipId;
	//标题
	private string Title;
	//内容
	private string Desc;
	//图标
	private string IconImg;
	//品质
	public string QuaImg;
	private GameObject ParentObj;
	//特殊提示
	private  ExlRow Tipline;
	//类型
	private int Type;
	
	/// <summary>
	/// Tips in arrival order, with index 0 being the one currently displayed, so it is removed only
	/// after the UI reports it hidden. TipId, Title, Desc, IconImg, QuaImg, Type and Tipline are
	/// scratch state shared by Show, OnTipsDestroy and InitMessageBox. InitMessageBox reads those
	/// fields, never tipList itself.
	/// </summary>
	public List<TipMessage> tipList=new List<TipMessage>();
	
	/// <summary>
	/// Only replaces Desc and hides the current box; nothing is queued or displayed here.
	/// </summary>
	public void ShowTop(string messageStr)
	{
		Desc = messageStr;
		ClearOtherBox();
	}
	//公告
	public void ShowNotice(string des, int count = 1, float interval = 0.1f)
	{
		// Empty text or a repeat count below 1 is ignored.
		if(string.IsNullOrEmpty(des) || count< 1)
			return;
		// The notice object is created once under UICamera and reused. A new one is shown as
		// instantiated, while a hidden one is reopened with a horizontal scale tween.
		if(NoticeObj == null)
		{
			GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/Notice");
			GameObject ui_camera = GameObject.Find("UICamera");
			if(ui_camera != null)
			{
				NoticeObj = NGUITools.AddChild(ui_camera,prefab);
			}
		}
		else if(NoticeObj.activeSelf == false)
		{
			TweenScale tweenScale = NoticeObj.GetComponent<TweenScale>();
			// Scales X from 0 to 1 while keeping the current Y and Z, so the notice opens
			// sideways; when the tween ends, it calls BeginNotice on NoticeObj.
			tweenScale.from = new Vector3(0, tweenScale.gameObject.transform.localScale.y,
			                               tweenScale.gameObject.transform.localScale.z);
			tweenScale.to = new Vector3(1, tweenScale.gameObject.transform.localScale.y,
			                             tweenScale.gameObject.transform.localScale.z);
			tweenScale.callWhenFinished = "BeginNotice";
			tweenScale.eventReceiver = NoticeObj;
			// Resetting before PlayForward restarts from X scale 0 even if an earlier run ended at
			// 1.
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
			NoticeObj.SetActive(true);
		}
		
		// InitNotice runs on every accepted call, whether the object was just created, reopened or
		// already visible.
		Notice notice = NoticeObj.GetComponent<Notice>();
		notice.InitNotice(des, count, interval);
	}

	/// <summary>
	/// Same Cue lookup and game-state check as Show, but the text goes only into Desc via
	/// FString.Format and nothing is queued.
	/// </summary>
	public void ShowTop(int tipId, List<string> arrayStr)
	{
		if(!Singleton<Game>.Instance.EnterGameState)
			return;
		ExlRow row = ExlDataMgr.Cue.GetRowById(tipId);
		if(row!=null)
		{
			string s1 = ExlDataMgr.GetTranslation( row.GetRowField(ExlField_Cue.CueText).ToString() );
			Desc = FString.Format(s1, arrayStr.ToArray ());
			ClearOtherBox();
		}
	}
	//清除上一次显示的
	private void ClearOtherBox()
	{
		// Deactivating the box fires TipMessageUI.OnDisable, which clears SingleAddValue, so the
		// next Show displays at once; tipList is left as it is.
		if(SingleTipMUI != null && SingleTipMUI.gameObject.activeSelf )
		{
				SingleTipMUI.gameObject.SetActive(false);
		}
	}
		
	//判断是否需要创建
	private void GetTipMes()
	{
		// The flag is raised before InitMessageBox, so any Show arriving while a tip is up only
		// queues.
		if(!SingleAddValue)
		{
			SingleAddValue = true;
			InitMessageBox();
		}
	}
	
	/// <summary>
	/// Called from TipMessageUI.HideMessage2 after a tip hides. Index 0 is the tip just shown, so
	/// it is removed first. The next entry's values are copied back into the shared fields because
	/// InitMessageBox reads only those. Example: with three queued tips, one call leaves two and
	/// displays the former index 1.
	/// </summary>
	public void OnTipsDestroy(bool juesDel = false)
	{
		if(tipList.Count <= 0)
		{
			SingleAddValue = false;
		}
		else
		{
			tipList.Remove(tipList[0]);
			if(tipList.Count>0)
			{
				TipMessage tip = tipList[0];
				TipId = tip.TipId;
				Title = tip.TipTitle;
				Desc = tip.TipDesc;
				IconImg = tip.TipIconImg;
				QuaImg = tip.TipQuaImg;
				Type = tip.TipType;
				Tipline = tip.TipTipline;
				GetTipMes();
			}
			else
			{
				SingleAddValue = false;
			}
		}
	}
	
	void Update()
	{

	}

	/// <summary>
	/// 初始化提示框
	/// </summary>
	private void InitMessageBox()
	{
		// The prefab and parent are cached after the first lookup; the parent is CenterCityUI, and
		// nothing is shown while it is null.
		if(prefab == null)
		{
			prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/TipMessageUI");
		}
		if(parent == null)
		{
			parent = WorldUIMain.Instance.CenterCityUI;
		}
		if(parent != null)
		{
			// Only one TipMessageUI is created: on first use it is placed at local Y 535, keeping
			// the prefab's X and Z, and afterwards it is reinitialised and reactivated.
			if(Singleton<TipMessageMgr>.instance.SingleTipMUI == null)
			{
				GameObject Game_Obj = NGUITools.AddChild(parent,prefab);
				Vector3 initPs = Game_Obj.transform.localPosition;
				Game_Obj.transform.localPosition = new Vector3(initPs.x, 535, initPs.z);
				Singleton<TipMessageMgr>.instance.SingleTipMUI = Game_Obj.GetComponent<TipMessageUI>();
			}
			
			if(SingleTipMUI != null)
			{
				// Values come from the shared fields, which hold either the tip Show just built or
				// the one OnTipsDestroy loaded from tipList[0].
				SingleTipMUI.InitTipMessage(TipId, Title, Desc, IconImg, QuaImg, Type, Tipline);
				if(!Singleton<TipMessageMgr>.instance.SingleTipMUI.gameObject.activeSelf)
				{
					Singleton<TipMessageMgr>.instance.SingleTipMUI.gameObject.SetActive(true);
				}
			}
		}
	}
	
	//cueType = 0 mesStr010 + arrayStr 
	//cueType = 1 mesStr010 + arrayStr[linenumber in Item.csv,itemNum ] 
	/// <summary>
	/// 添加到队列进入GetTipMes()进行创建
	/// </summary>
	public void Show(int tipId, List<string> arrayStr,int itemid=0)
	{
		// The Cue row's IconType selects how arrayStr is read. Each branch writes Desc and
		// IconImg, and some also TipId or QuaImg, into the shared fields before they are copied
		// into a TipMessage. QuaImg is written only by types 1, 7, 10 and 12, so other types keep
		// whatever it already held.
		if(!Singleton<Game>.Instance.EnterGameState)
			return;
		
		//是否存在需要的提示格式
		ExlRow row = ExlDataMgr.Cue.GetRowById(tipId);
		if(row != null)
		{
			TipId = tipId;
			Title = ExlDataMgr.GetTranslation( row.GetRowField(ExlField_Cue.CueTitle).ToString() );
			
			string s1 = ExlDataMgr.GetTranslation( row.GetRowField(ExlField_Cue.CueText).ToString() );
			Type = (int)row.GetRowField(ExlField_Cue.IconType);
			
			//配置CSV = 0，直传arrayStr
			if(Type == 0)
			{
				//经验
				if(tipId.Equals(28)||tipId.Equals(30)||tipId.Equals(32)||tipId.Equals(34))
				{
					// For these ids each numeric argument is replaced by the translated name of
					// its QuestArg row, other text is kept, and empty strings are dropped; for
					// example ["12", "abc"] becomes [name of QuestArg 12, "abc"].
					List<string> questList = new List<string>();
					
					int intval = 0;

					foreach (string idstr in arrayStr) 
					{
						if (!string.IsNullOrEmpty(idstr)) 
						{
							if(int.TryParse (idstr, out intval))
								questList.Add (ExlDataMgr.GetTranslation(ExlDataMgr.QuestArg.GetRowById(intval).GetRowField(ExlField_DailyQuestArg.Name).ToString ()));
							else
								questList.Add (idstr);
						}
					}
					
					Desc = string.Format (s1,questList.ToArray());

				}
				else if (TipId == 66)
				{
					// Only the first two arguments are used; with an empty list, Desc keeps its
					// previous value.
					if(arrayStr.Count > 0)
						Desc = string.Format(s1, arrayStr[0], arrayStr[1]);
				}
				else
				{
					Desc = string.Format (s1,arrayStr.ToArray());
				}
				// Type 0 takes its icon straight from the Cue row's Res column.
				IconImg = row.GetRowField(ExlField_Cue.Res).ToString();
			}
			//配置CSV = 1,物品掉落时的提示,参数1为物品的果行，参数2为物品数量
			else if(Type == 1)
			{
				// Icon "0" and the raw Cue text remain when the list is empty or the Item row is
				// missing.
				IconImg = "0";
				Desc = s1;
				string itemnumstr = string.Empty;
				
				int itemnum = 0;
				int linenum = -1;
				Desc = s1;
				
				// arrayStr[0] is the Item row id and arrayStr[1] the count.
				if(arrayStr.Count > 0)
				{
					if(arrayStr.Count > 0)
						linenum = int.Parse(arrayStr[0]);
					if(arrayStr.Count > 1)
						itemnum = int.Parse(arrayStr[1]);
					
					ExlRow innerRow = ExlDataMgr.Item.GetRowById(linenum);
					if(innerRow != null)
					{
						// For counts other than 0 and 1, the translated item name is itself used
						// as a format string with the count, so a count of 5 fills its {0} with 5.
						if(itemnum != 0 && itemnum != 1)
							itemnumstr = string.Format(ExlDataMgr.GetTranslation(innerRow.GetRowField(ExlField_Item.ItemName).ToString()), itemnum);
						else
							itemnumstr = ExlDataMgr.GetTranslation(innerRow.GetRowField(ExlField_Item.ItemName).ToString());
						
						Desc = FString.Format(s1,itemnumstr);
						IconImg = innerRow.GetRowField(ExlField_Item.Res).ToString();
						QuaImg = GameAssetCache.GetQualityTipBg((int)innerRow.GetRowField(ExlField_Item.ItemQuality));
					}
				}
			}
			//联盟科技
			//配置CSV = 2,传过来的第一个参数是科技标号
			else if(Type == 2)
			{
				// arrayStr[0] is the alliance gift id; with no arguments, id 0 is used for the
				// icon and the name stays empty.
				string linename = string.Empty;
				int linenum = 0;

				if(arrayStr.Count > 0)
				{
					linenum = int.Parse(arrayStr[0]);
						linename = ExlField_AllianceGift.GetGiftName (linenum);
				}
				
				Desc = FString.Format(s1,new string[]{linename});
				
				IconImg = ExlField_AllianceGift.GetGiftIcon (linenum);
			}
			//配置CSV = 3,传过来的第一个参数是建筑名字
			else if(Type == 3)
			{
				// arrayStr[0] is a building id whose name fills the text; a second argument is
				// applied to the already formatted Desc in a further FString.Format pass.
				int linenum=0;
				string linename = string.Empty;
				
				if(arrayStr.Count >0)
				{
					linenum = int.Parse (arrayStr[0]);
					linename = ExlField_Building.GetBuildingName (linenum);
				}

				Desc = string.Format(s1, linename);
				
				if(arrayStr.Count >1)
				{
					Desc = FString.Format(Desc, arrayStr[1].ToString());
				}
				
				IconImg = ExlField_Building.GetBuildingIcon(linenum);
			}
			//配置CSV = 4
			else if(Type == 4)
			{
				// arrayStr[0] is a skill type id giving both the name and the icon.
				int linenum=0;
				string linename = string.Empty;
				
				if(arrayStr.Count >0)
				{
					linenum = int.Parse (arrayStr[0]);
						linename = ExlField_SkillType.GetSkillName(linenum);
				}
				
				Desc = FString.Format(s1,new string[]{linename});
				IconImg = ExlField_SkillType.GetSkillIcon (linenum);
			}
			//配置CSV = 5,JuQingStepWindow
			else if(Type == 5)
			{
				string[] Params;
				// A first argument of -1 switches layout. Then arrayStr[1] is the id used for the
				// icon and Unlock lookup and arrayStr[2] the ship whose name is shown, giving
				// {arrayStr[1], name}. Otherwise arrayStr[0] is the ship and the parameters are
				// {name, arrayStr[1]}.
				if(int.Parse(arrayStr[0]) == -1)
				{
					int linenum=0;
					string linename = string.Empty;
					
					if(arrayStr.Count >0)
					{
						linenum = int.Parse (arrayStr[1]);
						linename = ExlField_Ship.GetShipName( int.Parse(arrayStr[2]) );
					}
					
					Params = new string[]{arrayStr[1],linename};
					
					
					Desc = FString.Format(s1, Params);
					IconImg = ExlField_Ship.GetShipIcon (linenum);
					// Scans every Unlock row; a row whose SorWID equals linenum and whose
					// UnlockType is 1 replaces the ship icon, and the last such row wins.
					for (int r=0; r<ExlDataMgr.Unlock.GetRowCount(); r++) 
					{
						ExlRow tempRow = ExlDataMgr.Unlock.GetRowByIndex(r);
						if (linenum == (int)tempRow.GetRowField(ExlField_Unlock.SorWID)) 
						{
							if (((int)tempRow.GetRowField(ExlField_Unlock.UnlockType)) == 1) 
							{//基地
								IconImg = tempRow.GetRowField(ExlField_Unlock.Res).ToString ();
							}
							
						}
					}
				}
				else
				{
					int linenum=0;
					string linename = string.Empty;
					
					if(arrayStr.Count >0)
					{
						linenum = int.Parse (arrayStr[0]);
						linename = ExlField_Ship.GetShipName(linenum);
					}
					
					Params = new string[]{linename,arrayStr[1]};
					
					Desc = FString.Format(s1, Params);
					IconImg = ExlField_Ship.GetShipIcon (linenum);
					// Same Unlock icon override as above, keyed by the ship id.
					for (int r=0; r<ExlDataMgr.Unlock.GetRowCount(); r++) 
					{
						ExlRow tempRow = ExlDataMgr.Unlock.GetRowByIndex(r);
						if (linenum == (int)tempRow.GetRowField(ExlField_Unlock.SorWID)) 
						{
							if (((int)tempRow.GetRowField(ExlField_Unlock.UnlockType)) == 1) 
							{//基地
								IconImg = tempRow.GetRowField(ExlField_Unlock.Res).ToString ();
							}
							
						}
					}
				}
			}
			else if(Type == 6)
			{

				// With no arguments, the raw Cue text and icon "0" are stored and the method
				// returns here, so no TipMessage is queued and Tipline is not updated.
				if(arrayStr.Count <= 0)
				{
					Desc = s1;
					IconImg = "0";
					return;
				}
				
				// arrayStr[0] is a BoostsID. The first Buff row with that BoostsID gives the buff
				// id, and rows that come back null are skipped. With no match, buff id 0 is used
				// for the title and icon.
				int boostsID = int.Parse (arrayStr[0]);
				int buffID = 0;
				for (int i = 0; i <= ExlDataMgr.Buff.GetRowCount(); i++) 
				{
					ExlRow innerRow = ExlDataMgr.Buff.GetRowByIndex(i);
					if(innerRow != null)
					{
						int boosts = (int)innerRow.GetRowField(ExlField_Buff.BoostsID);
						if(boosts == boostsID)
						{
							buffID = (int)innerRow.GetRowField(ExlField_Buff.ID);
							break;
						}
					}
				}
				string title = ExlField_Buff.GetTitle(buffID);
				Desc = string.Format(s1, title);
				IconImg =ExlField_Buff.GetIcon(buffID);
			}
			else if(Type == 7)
			{
				// Same early return as type 6: nothing is queued.
				if(arrayStr.Count <= 0)
				{
					Desc = s1;
					IconImg = "0";
					return;
				}
				
				// arrayStr[0] is the CVSkillType id; its SkillQuality picks the quality
				// background, and a second argument is applied to the formatted text in a further
				// pass.
				int linenum = int.Parse (arrayStr[0]);
				string linename = ExlField_CVSkillType.GetHeroSkillName(linenum);
				Desc = FString.Format(s1,new string[]{linename});
				
				ExlRow cvskillrow = ExlDataMgr.CVSkillType.GetRowById(linenum);
				if(arrayStr.Count > 1)
					Desc = FString.Format(Desc, arrayStr[1].ToString());
				IconImg = ExlField_CVSkillType.GetHeroSkillIcon (linenum);
				QuaImg = GameAssetCache.GetQualityBg ((int)cvskillrow.GetRowField(ExlField_CVSkillType.SkillQuality));

			}
			else if(Type == 8)
			{
				// All arguments go to the format; with at least two, arrayStr[1] is also used
				// directly as the icon path.
				Desc = FString.Format(s1,arrayStr.ToArray ());
				if(arrayStr.Count > 1)
				{
					IconImg = arrayStr[1];
				}
			}
			else if( Type == 9)
			{
				string linename = string.Empty;
				int linenum=0;
				IconImg = string.Empty;
				if(arrayStr.Count > 0)
					linenum = int.Parse(arrayStr[0]);
				// arrayStr[0] is a CountryType value mapped to a text entry and a fixed icon path;
				// any other value leaves the name and icon empty.
				switch(linenum)
				{
				case (int)Common.CountryType.Football:
					linename = ExlDataMgr.GetText(1067);
					IconImg = "Textures/NewCommonIcons/SJ-favorite";
					break;
				case (int)Common.CountryType.Friendly:
					linename = ExlDataMgr.GetText(1068);
					IconImg = "Textures/NewCommonIcons/SJ-friendly";
					break;
				case (int)Common.CountryType.Enemy:
					linename = ExlDataMgr.GetText(1069);
					IconImg = "Textures/NewCommonIcons/SJ-enemy";
					break;
				}
				Desc = FString.Format(s1, linename);
			}
			else if(Type == 10)
			{
				IconImg = "0";
				Desc = s1;
				string airplaneName = string.Empty;
				int linenum = 0;
				
				// arrayStr[0] is an AirPlane row id, which replaces TipId when the row exists.
				if(arrayStr.Count > 0)
				{
					if(arrayStr.Count > 0)
						linenum = int.Parse(arrayStr[0]);
					ExlRow innerRow = ExlDataMgr.AirPlane.GetRowById(linenum);
					if(innerRow != null)
					{
						TipId = linenum;
						airplaneName = ExlDataMgr.GetTranslation(innerRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
						IconImg = innerRow.GetRowField(ExlField_AirPlane.Res).ToString();
					}
					
					int qua = -1;
					// Each AirPlaneMake row lists plane ids separated by commas. Contains matches
					// whole entries, so for id 7 "3,7,12" matches but "17" does not. The break
					// exits only the inner loop, so the last matching row sets the quality, and a
					// value of 0 or less leaves QuaImg unchanged.
					for(int i = 0; i< ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
					{
						innerRow = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
						List<string> makePlaneID = new List<string>(innerRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID).ToString().Split(','));
						for(int j = 0; j< makePlaneID.Count; j++)
						{
							if(makePlaneID.Contains(linenum.ToString()))
							{
								qua = (int)innerRow.GetRowField(ExlField_AirPlaneMake.ChipQua);
								break;
							}
						}
					}
					if(qua > 0)
						QuaImg = Game.AirPlaneMgr.ShowQualBackgroundSpr(qua);
				}
				Desc = FString.Format(s1, airplaneName);
			}
			else if(Type == 11)
			{
				string linename=string.Empty;
				int linenum = 0;
				Desc = null;
				// arrayStr[0] is an EmpireQuest id, which replaces TipId so TipMessageUI can look
				// the quest up again for its frame. Cue id 28 shows the quest name and 29 a reward
				// summary; other Cue ids leave the name empty.
				if(arrayStr.Count > 0)
				{
					if(arrayStr.Count > 0)
						linenum = int.Parse(arrayStr[0]);
					ExlRow innerRow = ExlDataMgr.EmpireQuest.GetRowById(linenum);
					if(innerRow != null)
					{
						if(TipId == 28)
						{
							linename = ExlDataMgr.GetTranslation(innerRow.GetRowField(ExlField_EmpireQuest.EmpireQuestName).ToString());
						}
						else if(TipId == 29)
						{
							// Each positive reward becomes "label*amount " and zero amounts add
							// nothing. The parts join in gold, energy, oil, uranium, item order,
							// so 500 gold and 20 oil give goldName "…*500 " followed by oilName
							// "…*20 ".
							string goldName = null, oilName = null, energyName = null, uraniumName = null,itemName = null;
							List<net_pb.PBReward> listReward = new List<net_pb.PBReward>();
							if((int)innerRow.GetRowField(ExlField_EmpireQuest.RewardGold) > 0)
							{
								goldName = ExlDataMgr.GetText(1081)+"*"+innerRow.GetRowField(ExlField_EmpireQuest.RewardGold).ToString()+" ";
							}
							else
							{
								goldName = string.Empty;
							}
							if((int)innerRow.GetRowField(ExlField_EmpireQuest.RewardEnergy) > 0)
							{
								energyName = ExlDataMgr.GetText(11)+"*"+innerRow.GetRowField(ExlField_EmpireQuest.RewardEnergy).ToString()+" ";
							}
							else
							{
								energyName = string.Empty;
							}
							if((int)innerRow.GetRowField(ExlField_EmpireQuest.RewardOil) > 0)
							{
								oilName = ExlDataMgr.GetText(10)+"*"+innerRow.GetRowField(ExlField_EmpireQuest.RewardOil).ToString()+" ";
							}
							else
							{
								oilName = string.Empty;
							}
							if((int)innerRow.GetRowField(ExlField_EmpireQuest.RewardUranium) > 0)
							{
								uraniumName = ExlDataMgr.GetText(14)+"*"+innerRow.GetRowField(ExlField_EmpireQuest.RewardUranium).ToString()+" ";
							}
							else
							{
								uraniumName = string.Empty;
							}
							if((int)innerRow.GetRowField(ExlField_EmpireQuest.RewardItem) > 0)
							{
								int itemID = (int)innerRow.GetRowField(ExlField_EmpireQuest.RewardItem);
								// An item reward is also passed to GetResAndGoosMgr.ItemUpDate as
								// a PBReward, with arg1 the item id and arg2 the amount;
								// ItemUpDate is called even when the list is empty.
								net_pb.PBReward  reward= new net_pb.PBReward();
								reward.arg1 = itemID;
								reward.type = 7;
								ExlRow itemRow =  ExlDataMgr.Item.GetRowById(itemID);
								itemName = ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemName).ToString())+"*"+innerRow.GetRowField(ExlField_EmpireQuest.Num).ToString();
								reward.arg2 = (int)innerRow.GetRowField(ExlField_EmpireQuest.Num);
								listReward.Add(reward);
							}
							else
							{
								itemName = string.Empty;
							}
							Singleton<Game>.Instance.IsOpenByLevelUp = false;
							Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(listReward);
							linename = goldName+energyName+oilName+uraniumName+itemName;
						}
						TipId = linenum;
						IconImg = innerRow.GetRowField(ExlField_EmpireQuest.QuestIcon).ToString();
					}
				}
				Desc = FString.Format(s1,linename);
			}
			else if(Type == 12)
			{
				string linename=string.Empty;
				int linenum = 0;
				Desc = null;
				if(arrayStr.Count > 0)
				{
					if(arrayStr.Count > 0)
						linenum = int.Parse(arrayStr[0]);
					// arrayStr[0] is a CVData id that replaces TipId. The body texture becomes the
					// icon, and the quality comes from the Item row named by CVPieceID. With no
					// arguments, Desc stays null.
					ExlRow innerRow = ExlDataMgr.CVData.GetRowById(linenum);
					if(innerRow != null)
					{
						TipId = linenum;
						linename = ExlDataMgr.GetTranslation(innerRow.GetRowField(ExlField_CVData.CVName).ToString());
						IconImg = innerRow.GetRowField(ExlField_CVData.BodyRes).ToString();
						innerRow = ExlDataMgr.Item.GetRowById((int)innerRow.GetRowField(ExlField_CVData.CVPieceID));
						if(innerRow != null)
							QuaImg = GameAssetCache.GetQualityTipBg((int)innerRow.GetRowField(ExlField_Item.ItemQuality));
					}
					Desc = FString.Format(s1, linename);
				}
			}
			
			// Tipline is assigned only when the Cue row exists. Otherwise nothing is queued.
			Tipline = row;
		}
		if(row == null)
			return;
		// The TipMessage snapshots the shared fields, so later Show calls can overwrite them while
		// this tip waits in tipList.
		TipMessage tip = new TipMessage();
		tip.TipId = TipId;
		if(Title != null)
		{
			tip.TipTitle = Title;
		}
		tip.TipDesc = Desc;
		tip.TipIconImg = IconImg;
		tip.TipType = Type;
		tip.TipTipline = Tipline;
		tip.TipQuaImg = QuaImg;
		if(tipList != null)
		{
			tipList.Add(tip);
			tip = null;
		}
		else
		{
			tip = null;
		}
		// Displays at once only when nothing is showing; otherwise the tip waits until
		// OnTipsDestroy reaches it.
		if(!SingleAddValue)
			GetTipMes();
	}
}
