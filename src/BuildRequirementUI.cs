/*
 * Builds the upgrade panel for one city building plot. Init, or UpBuildingInit, which also runs a
 * guide step, reads the building row and its upgrade table. It fills the top grid with requirement
 * rows and the centre grid with reward rows, then passes the summed gold cost and build-up state
 * to BuildingUI. Rows come from two pools that are hidden, not destroyed, and reused on the next
 * Init. While enabled, the panel listens to queue-time events, and an update for this plot shows a
 * timer bar and rebuilds the panel. Fields set by Init (line, upgradeDataName, needItem*) are read
 * again by OnEnable and RefreshGold.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class BuildRequirementUI : ComponentBase 
{
	/// <summary>
	/// SetLogoSize scales the building icon to this fixed width and derives the height from the
	/// texture's aspect ratio.
	/// </summary>
	private const int logoWidth = 130;                                      //建造中的建筑图片宽度
	private const int powerRewardTextId = 4840;                             //升级战力奖励文字ID

	public GameObject TopRequireGrid;                                       //建筑Require的父层表格
	public GameObject CenterRewardGrid;                                     //建筑Reward的父层表格


	/// <summary>
	/// Receives the summed gold cost and the state from CityBuildNeedChecker.CheckBuildUpState; it
	/// also owns the GoldLab that RefreshGold rewrites.
	/// </summary>
	public BuildingRequirementUpUI BuildingUI;								//主行为界面   升级、取消等

	public GameObject UpgradeBtnBottom;										//升级按钮
	public GameObject Require;												//建筑需求的Title
	public GameObject Reward;												//建筑收益的Title
	public UILabel nameLabel;												//建筑名称
	public UILabel detailLabel;												//建筑描述
	public UITexture Icon;													//建筑Icon
	public UITexture TypeIcon;												//资源Icon

	/// <summary>
	/// Running counter shared by SetName, SetBgTitle and InitReward. It starts at 101, grows by one
	/// per created item and is never reset between Init calls, so names under a grid stay distinct.
	/// </summary>
	private int index = 101;
	
	
	//ExlDatas
	private int curLandId;													//当前建筑ID
	/// <summary>
	/// Prefab cache: loaded on the first pool miss in GetFreeItem and reused for every later new
	/// row.
	/// </summary>
	private GameObject item;												//需求的Item
	private GameObject buildingrewarditem;									//奖励的Item
	/// <summary>
	/// Row for info.level + 1. When it is null, Init adds no requirement or reward rows, and
	/// OnEnable and RefreshGold do nothing with gold or state.
	/// </summary>
	private ExlRow line;													//当前升级的数据
	/// <summary>
	/// Row for the current level, which may be null (for example at level 0). Its values are
	/// subtracted from line's so that rewards show gains.
	/// </summary>
	private ExlRow curLine;													//当前的数据

	//建筑信息
	[HideInInspector]
	public S2CBuildingInfo buildinginfo;									//建筑信息
	
	/// <summary>
	/// Name of the per-building upgrade table, read from the Building row's Upgrade field.
	/// ExlField_BuildingUpgradeCommon.Init must receive it before that class's field indices are
	/// used on line.
	/// </summary>
	private string upgradeDataName;
	/// <summary>
	/// Icon paths for the three boost reward rows, taken as strings from the Building row's Res_1
	/// to Res_3 fields.
	/// </summary>
	private string InfoRes1;
	private string InfoRes2;
	private string InfoRes3;
	/// <summary>
	/// Current-level boost values; they are zeroed when curLine is missing, so the full next-level
	/// value is then shown as the gain.
	/// </summary>
	private int curInfo1Num;
	private int curInfo2Num;
	private int curInfo3Num;
	/// <summary>
	/// Current-level power. For example, next-level power 1500 with curPower 1200 shows a power
	/// reward of + and the formatted 300.
	/// </summary>
	private int curPower;
	
	
	//升级需要道具
	private int needItemId1 = -1;
	/// <summary>
	/// -1 means no item is needed. Init only ever sets the first id and count, and RefreshGold adds
	/// gold only for ids other than -1.
	/// </summary>
	private int needItemId2 = -1;
	private int needItemId3 = -1;
	private int needItemNum1;
	private int needItemNum2;
	private int needItemNum3;
	
	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance awoke most recently.
	/// </summary>
	public static BuildRequirementUI CB;
	
	
	//建造
	private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();

	//奖励
	private List<BuildingRewardItem> totalReward = new List<BuildingRewardItem>();
	
	//排队时间
	[HideInInspector]
	public bool QueueTimeState = false;
	/// <summary>
	/// Timer bar created by AddQueueTime from a prefab as a child of this object on first need,
	/// then reused and toggled.
	/// </summary>
	private QueueTimeBuildList QueueTimeBottom;
	/// <summary>
	/// Fourth queue argument of the last matching update, parsed as an int.
	/// </summary>
	private int _ags;

	private void Awake()
	{
		CB = this;
	}
	/// <summary>
	/// Subscribes to queue events only while enabled (OnDisable removes both handlers), then
	/// re-prices gold and state from the last Init's line so that reopening reflects resources
	/// changed since. Before any Init, line is null and only the button is shown.
	/// </summary>
	public void OnEnable()
	{
		UpgradeBtnBottom.SetActive(true);
		Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
		Game.Instance.QueueTimeFinish += QueueTimeFinish;
		RefreshGold();
		if (line != null)
		{
			int BuildUpState = CityBuildNeedChecker.CheckBuildUpState(line, upgradeDataName);
			BuildingUI.SetActiveState(BuildUpState);
		}
	}
	void OnDisable()
	{
		Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
		Game.Instance.QueueTimeFinish -= QueueTimeFinish;
	}
	/// <summary>
	/// A finished queue of any type closes the building window; the upgrade button is reshown only
	/// for building queues.
	/// </summary>
	private void QueueTimeFinish(QueueTimeType type)
	{
		WorldUIMain.Instance.CloseUIWindow((int)BaseIndex.CITY_BUILDING_UI);
		if (type == QueueTimeType.QUEUE_BUILDING)
		{
			UpgradeBtnBottom.SetActive(true);
		}
	}
	/// <summary>
	/// The queue args hold the plot id in values[0] and a further integer in values[3], both read
	/// with int.Parse, which throws on non-numeric text. A match marks the local info as UPGRADE
	/// and rebuilds the panel, so pooled rows are refilled for the new state.
	/// </summary>
	private void QueueTimeUpdate(PBQueueTimeInfo ays)
	{
		if (ays.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(ays.args.values[0]) == curLandId)
		{
			UpgradeBtnBottom.SetActive(false);
			_ags = int.Parse(ays.args.values[3]);
			AddQueueTime();
			buildinginfo.state = (int)BuildingState.UPGRADE;

			UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);            //刷新排队界面
		}
	}

	private void AddQueueTime()
	{
		PBQueueTimeInfo queueTimeInfo = null;
		// Only the first building queue for this plot is shown; with none, the timer bar is hidden
		// and the method returns, leaving the buttons as they are.
		foreach (var v in Game.QueTimeMgr.QueueTimeList)
		{
			if (v.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(v.args.values[0]) == curLandId)
			{
				queueTimeInfo = v;
				break;
			}
		}
		if (queueTimeInfo == null)
		{
			if (QueueTimeBottom != null)
			{
				QueueTimeBottom.gameObject.SetActive(false);
			}
			return;
		}

		if (queueTimeInfo.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(queueTimeInfo.args.values[0]) == curLandId)
		{
			// The prefab is loaded and attached once; later calls only pass the newly found
			// PBQueueTimeInfo to the same bar.
			if (QueueTimeBottom == null)
			{
				GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CreateBuildTimeUI", false, true) as GameObject;
				GameObject obj = NGUITools.AddChild(gameObject, prefab);
				QueueTimeBottom = obj.GetComponent<QueueTimeBuildList>();
			}
			QueueTimeBottom.QueueTimeInfo(queueTimeInfo);
			QueueTimeBottom.gameObject.SetActive(true);
			UpgradeBtnBottom.SetActive(false);
		}
		else
		{
			UpgradeBtnBottom.SetActive(true);
		}
	}

	/// <summary>
	/// Names the object Item followed by the shared counter, then advances it; for example, the
	/// first item made is Item101 and the next Item102.
	/// </summary>
	private void SetName(GameObject go)
	{
		go.name = "Item" + index;
		index++;
	}

	/// <summary>
	/// Returns the first inactive pooled requirement row, activated, while skipping null entries.
	/// Only when none is free does it create a row under TopRequireGrid and add it to totalItem.
	/// Init makes rows free by hiding every child of the grid.
	/// </summary>
	private CityBUildingRequireItemMgr GetFreeItem()
	{
		foreach (var v in totalItem)
		{
			if (v != null && !v.gameObject.activeSelf)
			{
				v.gameObject.SetActive(true);
				return v;
			}
		}
		if (item == null)
		{
			item = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItemRes", false, true) as GameObject;
		}
		GameObject go = NGUITools.AddChild(TopRequireGrid, item);
		if (go == null)
		{
			Debug.LogError("Load itemList is null...");
		}
		SetName(go);
		CityBUildingRequireItemMgr mgr = go.GetComponent<CityBUildingRequireItemMgr>();
		totalItem.Add(mgr);
		return mgr;
	}

	/// <summary>
	/// The same pooling as GetFreeItem, for reward rows under CenterRewardGrid, with its own prefab
	/// cache and totalReward pool.
	/// </summary>
	private BuildingRewardItem GetFreeRewardObj()
	{
		foreach (var v in totalReward)
		{
			if (v != null && !v.gameObject.activeSelf)
			{
				v.gameObject.SetActive(true);
				return v;
			}
		}
		if (buildingrewarditem == null)
		{
			buildingrewarditem = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRewardItemRes", false, true) as GameObject;
		}
		GameObject go = NGUITools.AddChild(CenterRewardGrid, buildingrewarditem);
		SetName(go);
		BuildingRewardItem mgr = go.GetComponent<BuildingRewardItem>();
		totalReward.Add(mgr);
		return mgr;
	}
	
	private GameObject SetRewardItem(GameObject item)
	{
		GameObject go = NGUITools.AddChild(TopRequireGrid, item);
		SetName(go);
		return go;
	}
	
	/// <summary>
	/// Passes no BuildingInfo, so the name, description, colours, icons and curLandId keep their
	/// previous values. Game.C2CGuide runs only after the panel is filled.
	/// </summary>
	public void UpBuildingInit(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
		Init(info, state);
		Game.C2CGuide();
	}
	
	private void SetLogoSize(UITexture logo)
	{
		// The product and division happen in int before assignment, so the height is truncated;
		// for example, a 260x200 texture gives 130*200/260 = 100.
		float height = logoWidth * logo.mainTexture.height / logo.mainTexture.width;
		logo.height = (int)height;
		logo.width = logoWidth;
	}

	/// <summary>
	/// BuildingType.NUCLEAR：核电厂
	/// BuildingType.OIL：油田
	/// BuildingType.ELECTRO：电网
	/// </summary>
	private void ShowTextColor(int type)
	{
		// Types other than these three leave both label colours as they were.
		switch (type)
		{
			case (int)BuildingType.NUCLEAR:                    //核
				nameLabel.color = new Color(226.0f / 255.0f, 194.0f / 255.0f, 97.0f / 255.0f);
				detailLabel.color = new Color(156.0f / 255.0f, 127.0f / 255.0f, 72.0f / 255.0f);
				break;
			case (int)BuildingType.OIL:                        //油田
				nameLabel.color = new Color(75.0f / 255.0f, 182.0f / 255.0f, 241.0f / 255.0f);
				detailLabel.color = new Color(70.0f / 255.0f, 113.0f / 255.0f, 125.0f / 255.0f);
				break;
			case (int)BuildingType.ELECTRO:                    //电
				nameLabel.color = new Color(142.0f / 255.0f, 232.0f / 255.0f, 255.0f / 255.0f);
				detailLabel.color = new Color(206.0f / 255.0f, 252.0f / 255.0f, 255.0f / 255.0f);
				break;
		}
	}

	#region 显示建筑信息,显示需求和收益

	/// <summary>
	/// Order: stop on null info; with reInfo, set texts, colours, icons and curLandId; refresh the
	/// timer bar; at max level, hand off to InitByBuildingMaxLev and stop. Otherwise hide all
	/// pooled rows, add queue, resource, building and item requirements while summing their gold,
	/// then add power, boost and skill rewards.
	/// </summary>
	public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state, BuildingInfo reInfo = null)
	{
		if (info == null)
		{
			return;
		}

		buildinginfo = info;

		if (reInfo != null)
		{
			nameLabel.text = reInfo.BuildingName;
			detailLabel.text = reInfo.DetailString;
			ShowTextColor(reInfo.BuildingType);
			// curLandId changes only on this path, so calls without reInfo keep matching queues
			// against the earlier plot id.
			curLandId = info.id;
			if (reInfo.BuildingType == (int)BuildingType.NUCLEAR)    //核吧
			{
				Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Nuclear", true, true);
				TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium", true, true);
			}
			else if (reInfo.BuildingType == (int)BuildingType.OIL)    //油田
			{
				Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Oil", true, true);
				TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil", true, true);
			}
			else if (reInfo.BuildingType == (int)BuildingType.ELECTRO)    //电
			{
				Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Electricity", true, true);
				TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric", true, true);
			}
			SetLogoSize(Icon);
            
		}
		AddQueueTime();
		// The limit is the BuildLevelMax config argument, parsed with int.Parse. At or above it,
		// no rows are hidden or rebuilt, so earlier rows remain as they were.
		if (buildinginfo.level >= int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.BuildLevelMax)))
		{
			BuildingUI.InitByBuildingMaxLev(info);
			return;
		}

		#region 隐藏旧条目
		//删除资源
		for (int i = 0; i < TopRequireGrid.transform.childCount; i++)
		{
			// Hiding marks each row free; the pools hand them back in creation order, so old rows
			// are overwritten before new ones are made.
			TopRequireGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		//删除建筑奖励
		for (int i = 0; i < CenterRewardGrid.transform.childCount; i++)
		{
			CenterRewardGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
		#endregion
		Require.SetActive(true);    //显示建筑需求标题
		Reward.SetActive(true);     //显示建筑收益标题

		//建筑资源
		ExlRow exlUpInfo = ExlDataMgr.Building.GetRowById(info.type);
		
		#region 排队
		// A single building queue adds a queue row only when CheckBuildQueueTime is false; more
		// than one queue always adds it. A null or empty list adds nothing.
		List<PBQueueTimeInfo> queueTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);

		CityBUildingRequireItemMgr mgr;
		if (queueTimeInfo != null)
		{
			if (queueTimeInfo.Count == 1)                   //排队1队列 可用时显示 ，原来排队1队列 建造 则显示建造排队时间
			{
				if (!CheckBuildQueueTime())                 //1队列时间到了
				{
					mgr = GetFreeItem();
					mgr.InitQueueTimeRequire(null, 1);
					mgr.SetBgTitle(index);
				}
			}
			else if (queueTimeInfo.Count > 1)               //2队列正在排队 显示
			{
				mgr = GetFreeItem();
				mgr.InitQueueTimeRequire(null, 1);
				mgr.SetBgTitle(index);
			}
		}
		#endregion
		if (exlUpInfo != null)
		{
			// If the Building row is missing, upgradeDataName and InfoRes1 to InfoRes3 keep the
			// values from the previous Init.
			upgradeDataName = (string)exlUpInfo.GetRowField(ExlField_Building.Upgrade);

			InfoRes1 = exlUpInfo.GetRowField(ExlField_Building.Res_1).ToString();
			InfoRes2 = exlUpInfo.GetRowField(ExlField_Building.Res_2).ToString();
			InfoRes3 = exlUpInfo.GetRowField(ExlField_Building.Res_3).ToString();
		}

		//建筑升级需求
		ExlData exlUpgradeData = ExlDataMgr.GetDataByName(upgradeDataName);
		line = exlUpgradeData.GetRowById(info.level + 1);
		curLine = exlUpgradeData.GetRowById(info.level);
		int needGold = 0;
		// Sets the shared field indices for this table before any GetRowField call on line;
		// RefreshGold repeats this for the same reason.
		ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
		if (line != null)
		{
			#region
			// Each nonzero resource count adds one requirement row and its gold price to needGold;
			// a zero count adds neither.
			int countWood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
			if (countWood != 0)
			{
				GetFreeItem().InitResoureceRequire(ResourceType.EWood, countWood);
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, countWood);
			}

			int countRock = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
			if (countRock != 0)
			{
				GetFreeItem().InitResoureceRequire(ResourceType.EStone, countRock);
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, countRock);
			}

			int countSilver1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
			if (countSilver1 != 0)
			{
				GetFreeItem().InitResoureceRequire(ResourceType.ESilver, countSilver1);
				needGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, countSilver1);
			}
			#endregion

			//需求的建筑
			object needBuilding = line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
			// -1 means no required building. The field is unboxed straight to int, so the table
			// must hold an int there.
			if ((int)needBuilding != -1)
			{
				object needBuildingLv = line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
				GetFreeItem().InitBuildingRequire((int)needBuilding, (int)needBuildingLv);
			}

			
			//需求的道具
			int needItem = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
			// The id is always overwritten, but needItemNum1 only when an item is required; each
			// item row is passed RallyBook as its resource type.
			needItemId1 = needItem;
			ResourceType needResType = ResourceType.RallyBook;
			if (needItem != -1)
			{
				int needItemCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
				needItemNum1 = needItemCount;
				GetFreeItem().InitItemRequire(needItem, needItemCount, needResType);
				needGold += CityBuildNeedChecker.GetNeedItemGold(needItem, needItemCount);
			}

            //排队加速
            needGold += CityBuildNeedChecker.GetNeedQueueTimeGold(info);

			// needGold now sums resource, item and queue-time gold. OnEnable and RefreshGold later
			// recompute the same state and sum from the stored fields.
			BuildingUI.Init(info, state, CityBuildNeedChecker.CheckBuildUpState(line, upgradeDataName), needGold);

			#region 取得当前升级所属性值
			int Info1Type = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_1);
			int Info2Type = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_2);
			int Info3Type = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_3);
			
			int Info1Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
			int Info2Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
			int Info3Num = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);
			// At level 0 there may be no current row; the cur* fields are then zero, so the shown
			// gains are the full values.
			if (curLine != null)
			{
				curInfo1Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
				curInfo2Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
				curInfo3Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);
				curPower = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.Power);
			}
			else
			{
				curInfo1Num = 0;
				curInfo2Num = 0;
				curInfo3Num = 0;
				curPower = 0;
			}
			#endregion
			#region 取得建筑解锁技能
			int skill1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_1);
			int skill2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_2);
			int skill3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_3);
			#endregion

			#region 设置战力显示
			string powerResPath = "Textures/Item/Get/TY-zaochuanshuliang";
			int power = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Power);
			// Power gain is next-level power minus curPower; with no curLine this is the full
			// next-level power.
			int PowerNumber = power - curPower;
			SetRewardTitle(ExlDataMgr.GetText(powerRewardTextId), "+" + GameCoinUtil.ToQianFenHaoString(PowerNumber), powerResPath);
			#endregion
			

			#region 设置属性显示
			//属性1，颜色显示
			if (Info1Type != -1)
			{
				// A boost type of -1, or an id missing from RoleBoosts, adds no reward row; the
				// same holds for boosts 2 and 3.
				ExlRow boostsInfo1Row = ExlDataMgr.RoleBoosts.GetRowById(Info1Type);
				if (boostsInfo1Row != null)
				{
					int boostsInfo1EnumType = (int)boostsInfo1Row.GetRowField(ExlField_RoleBoosts.ValueType);
					string boostsInfo1Name = ExlDataMgr.GetTranslation((string)boostsInfo1Row.GetRowField(ExlField_RoleBoosts.BoostsName));
					int boostsInfo1NewValue = Info1Num - curInfo1Num;
					string boostsResult = string.Empty;
					// ValueType 0 shows the raw gain formatted. Any other type treats the value as
					// parts of 10000 and shows a percent: a gain of 250 gives 250/10000*100 = 2.5,
					// shown as 2.5%. Boosts 2 and 3 follow this rule too.
					if (boostsInfo1EnumType == 0)
					{
						boostsResult = GameCoinUtil.ToQianFenHaoString(boostsInfo1NewValue);
					}
					else
					{
						boostsResult = (boostsInfo1NewValue * 1.0f / 10000 * 100f) + "" + "%";
					}
					SetRewardTitle(boostsInfo1Name, boostsResult, InfoRes1);
				}
			}


			//属性2，颜色显示
			if (Info2Type != -1)
			{
               
				ExlRow boostsInfo2Row = ExlDataMgr.RoleBoosts.GetRowById(Info2Type);
				if (boostsInfo2Row != null)
				{
					int boostsInfo2EnumType = (int)boostsInfo2Row.GetRowField(ExlField_RoleBoosts.ValueType);
					string boostsInfo2Name = ExlDataMgr.GetTranslation((string)boostsInfo2Row.GetRowField(ExlField_RoleBoosts.BoostsName));
					int boostsInfo2NewValue = Info2Num - curInfo2Num;
					string boostsResult = string.Empty;
					if (boostsInfo2EnumType == 0)
					{
						boostsResult = GameCoinUtil.ToQianFenHaoString(boostsInfo2NewValue);
					}
					else
					{
						boostsResult = (boostsInfo2NewValue * 1.0f / 10000 * 100f) + "" + "%";
					}
					SetRewardTitle(boostsInfo2Name, boostsResult, InfoRes2);
				}
			}


			//属性3，颜色显示
			if (Info3Type != -1)
			{
				ExlRow boostsInfo3Row = ExlDataMgr.RoleBoosts.GetRowById(Info3Type);
				if (boostsInfo3Row != null)
				{
					int boostsInfo3EnumType = (int)boostsInfo3Row.GetRowField(ExlField_RoleBoosts.ValueType);
					string boostsInfo3Name = ExlDataMgr.GetTranslation((string)boostsInfo3Row.GetRowField(ExlField_RoleBoosts.BoostsName));
					int boostsInfo3NewValue = Info3Num - curInfo3Num;
					string boostsResult = string.Empty;
					if (boostsInfo3EnumType == 0)
					{
						boostsResult = GameCoinUtil.ToQianFenHaoString(boostsInfo3NewValue);
					}
					else
					{
						boostsResult = (boostsInfo3NewValue * 1.0f / 10000 * 100f) + "" + "%";
					}
					SetRewardTitle(boostsInfo3Name, boostsResult, InfoRes3);
				}
			}
			#endregion

			#region 设置技能显示
			//描述、名称显示
			if (skill1 != -1)
			{
				// Each skill id other than -1 adds a reward row with the common skill text as its
				// title, the skill name as its value and the skill icon.
				string skillName = ExlField_Skill.GetSkillNameByID(skill1);    //技能名字
				string skillIcon = ExlField_Skill.GetSkillIconByID(skill1);
				SetRewardTitle(ExlDataMgr.GetText((int)TextForMatConst.COMMON_SKILL), skillName, skillIcon);
			}
			if (skill2 != -1)
			{
				string skillName = ExlField_Skill.GetSkillNameByID(skill2);    //技能名字
				string skillIcon = ExlField_Skill.GetSkillIconByID(skill2);
				SetRewardTitle(ExlDataMgr.GetText((int)TextForMatConst.COMMON_SKILL), skillName, skillIcon);
			}
			if (skill3 != -1)
			{
				string skillName = ExlField_Skill.GetSkillNameByID(skill3);    //技能名字
				string skillIcon = ExlField_Skill.GetSkillIconByID(skill3);
				SetRewardTitle(ExlDataMgr.GetText((int)TextForMatConst.COMMON_SKILL), skillName, skillIcon);
			}
			#endregion

			// Both tables are asked to lay out again once rows have been shown, hidden or added.
			TopRequireGrid.GetComponent<UITable>().RepositionLate();
			CenterRewardGrid.GetComponent<UITable>().RepositionLate();
		}
	}

    //队列时间是否可用
	bool CheckBuildQueueTime()                                          
	{
		// Strictly greater returns true; a time equal to the server time divided by 1000 counts as
		// elapsed.
		if (Game.QueTimeMgr.ItemTime > Game.GetServerTimeSeconds() / 1000)  //时间大于当前时间
		{
			return true;
		}
		return false;
	}
	
	private int objIndex = 0;
	
	/// <summary>
	/// 设置需求列表
	/// </summary>
	/// <param name="type">资源类型</param>
	/// <param name="ResourceNum">道具数量</param>
	private void SetObjPanel(ResourceType type, int ResourceNum)
	{
		GameObject go = null;
		go.GetComponent<BuildingRecourcesItem>().InitResoureceRequire(type, ResourceNum);
		switch (objIndex)
		{
			case 0:
				go.transform.localPosition = new Vector3(-200, 0, 0);
				break;
			case 1:
				go.transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 2:
				go.transform.localPosition = new Vector3(200, 0, 0);
				break;
		}
		objIndex++;
	}
	
	
	//刷新金币值
	private void RefreshGold()
	{
		// Recomputes the same sum as Init from the stored line, item fields and the current
		// buildinginfo, then writes it to BuildingUI.GoldLab. With no line, the label is left
		// unchanged.
		if (line != null)
		{
			ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
			int curGold = 0;
			// needItemId fields are set by Init; -1 means no item is needed.
			if (needItemId1 != -1)      //需要的道具
			{
				curGold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
			}
			if (needItemId2 != -1)
			{
				curGold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
			}
			if (needItemId3 != -1)
			{
				curGold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
			}

			// Reads the fields through ExlField_BuildingUpgradeCommon, set up for this table above
			// as in Init.
			int countStone=(int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
			if(countStone!=0)       //需要石头
			{
				curGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone,countStone);
			}
			int countWood=(int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
			if(countWood!=0)        //需要木头
			{
				curGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood,countWood);
			}
			int countSilver=(int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
			if(countSilver!=0)
			{
				curGold += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver,countSilver);
			}
			//排队时间
            curGold += CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);
			BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(curGold);
		}
	}
	#endregion

	void SetItemPowerOrHeroXp(int type, int vIndex, int level, ExlRow line, ExlData data)
	{
		int value = 0;
		if (level == 0)
		{
			value = (int)(line.GetRowField(vIndex));
		} 
		else
		{
			ExlRow exlRow2 = data.GetRowById(level);
			if (type == 1)
			{
				value = (int)(line.GetRowField(vIndex));
			}
			else
			{
				int value2 = (int)(exlRow2.GetRowField(vIndex));
				int value3 = (int)(line.GetRowField(vIndex));
				value = value3 - value2;
			}
		}	
		string desTxt = "+" + GameCoinUtil.ToQianFenHaoString(value);
		if (type == 1)             //战力
		{
			desTxt = ExlDataMgr.GetText((int)TextForMatConst.BUILDING_UPGRADE_POWER) + ":" + desTxt;
		} 
		else if (type == 2)        //经验
		{
			desTxt = ExlDataMgr.GetText((int)TextForMatConst.BUILDING_UPGRADE_XP) + desTxt;
		}
		CityBUildingRequireItemMgr mgr = GetFreeItem();
		mgr.InitReward(type, desTxt);
	}

	private void SetRewardTitle(string title, string val, string resPath)
	{
		BuildingRewardItem mgr = GetFreeRewardObj();
		// The shared counter goes along with the title, value and icon path.
		mgr.InitReward(title, val, resPath, index);     //设置名称和奖励值
	}
	
	//获得属性或者技能
	void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
	{
		object obj = line.GetRowField(tIndex);
		string tmp = obj.ToString();
		int val = (int) line.GetRowField(vIndex);
		string result = string.Format(tmp, GameCoinUtil.ToQianFenHaoString(val));
		CityBUildingRequireItemMgr mgr = GetFreeItem();
		mgr.InitReward(type, result);
	}

	//老的 取得属性或者技能
	void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
	{
		object obj = line.GetRowField(tIndex);
		string tmp = obj.ToString();
		int val = 0;
		if (level == 0)
		{
			val = (int)line.GetRowField(vIndex);
		} 
		else
		{
			ExlRow exlRow2 = data.GetRowById(level);
			int val2 = (int)exlRow2.GetRowField(vIndex);
			int val3 = (int)line.GetRowField(vIndex);
			val = val3 - val2;
		}

		string result = string.Empty;
		if (isPercent)
		{
			result = string.Format(tmp, (GameCoinUtil.ToQianFenHaoString(val / 100)));
		} 
		else
		{
			result = string.Format(tmp, (GameCoinUtil.ToQianFenHaoString(val)));
		}
		CityBUildingRequireItemMgr mgr = GetFreeItem();
		mgr.InitReward(type, result);
	}
	
	
	public void CloseBtn()
	{
		// Closes by window index, in the same way QueueTimeFinish does.
		WorldUIMain.Instance.CloseUIWindow((int)BaseIndex.CITY_BUILDING_UI);
	}
}
