/*
 * Runs on the main city root. It gathers its child CityBuildingMgr components into BuildingList,
 * keyed by ID, and keeps them in step with the server's main city data. Start builds the list and
 * initializes each building from MainCityInfo. While enabled, it listens to Game's MainCityDataEvt
 * and re-initializes only the buildings whose info object changed. Awake publishes the component
 * through the static Instance, which static helpers such as CanGetGiftFunc use.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 主城场景的管理: 主城里的建筑(按建筑id), 奖励直升机, 镜头缩放, 视野判断, 能否领取礼物
/// </summary>
public class CityMainManager : MonoBehaviour
{
	public static CityMainManager Instance;

	public delegate void OnCanGetGift();
	public event OnCanGetGift OnCanGetGiftEvent;

	//奖励直升机
	public RewardHelicopter rewardHelicopter;
	//建筑是否在视野内的判断
	public JudgeIfInViewCtrl _JudgeIfInViewCtrl;
	//主城镜头缩放
	public UIDragScaleCameraView ScaleCameraView;

	//是否可以领取礼物
	public bool CanGetGift;

	//建筑id, 建筑
	public Dictionary<int, CityBuildingMgr> BuildingList = new Dictionary<int, CityBuildingMgr>();
	//主城里的功能建筑
	public List<CityBuildingMgr> FunctionBuildList = new List<CityBuildingMgr>();

	void Awake()
	{
		// The last Awake wins; nothing here clears Instance when the object goes away.
		Instance = this;
	}

	void Start()
	{
		InitBuildings();
	}

	void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so a disabled city receives no data
		// updates and leaves no handler behind.
		Singleton<Game>.Instance.MainCityDataEvt += InitChangedBuildings;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.MainCityDataEvt -= InitChangedBuildings;
	}

	/// <summary>
	/// 服务器的建筑信息, 按地块id
	/// </summary>
	S2CBuildingInfo GetLandInfo(int id)
	{
		// Returns null both before any city info has arrived and when no entry has that id.
		return Game.CityMgr.MainCityInfo == null ? null : Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	/// <summary>
	/// 新的建筑信息到了(建造, 升级, 解锁): 信息变了的建筑重新初始化
	/// </summary>
	void InitChangedBuildings()
	{
		foreach (CityBuildingMgr building in BuildingList.Values)
		{
			S2CBuildingInfo info = GetLandInfo(building.ID);
			// This is a reference comparison. A building whose list entry was replaced by a new
			// object is re-initialized even if its fields are the same; entries left untouched are
			// skipped.
			if (info != null && info != building.BuildingInfo)
			{
				building.Init(info);
			}
		}
	}

	/// <summary>
	/// 主城里的每个建筑按id取服务器的建筑信息初始化
	/// </summary>
	void InitBuildings()
	{
		BuildingList.Clear();
		FunctionBuildList.Clear();
		// Passing true includes inactive children. For duplicate IDs the first component found is
		// kept, and later ones are left out of both lists.
		CityBuildingMgr[] buildings = GetComponentsInChildren<CityBuildingMgr>(true);
		for (int i = 0; i < buildings.Length; i++)
		{
			CityBuildingMgr building = buildings[i];
			if (BuildingList.ContainsKey(building.ID))
			{
				continue;
			}
			BuildingList.Add(building.ID, building);
			FunctionBuildList.Add(building);
			// A building with no server info stays registered but uninitialized;
			// InitChangedBuildings initializes it once its info arrives.
			S2CBuildingInfo info = GetLandInfo(building.ID);
			if (info != null)
			{
				building.Init(info);
			}
		}
	}

	/// <summary>
	/// 可以领取礼物时通知
	/// </summary>
	public static void CanGetGiftFunc()
	{
		// Does nothing when no city is loaded or nobody listens.
		if (Instance != null && Instance.OnCanGetGiftEvent != null)
		{
			Instance.OnCanGetGiftEvent();
		}
	}

	/// <summary>
	/// Returns the first match in the dictionary's enumeration order, or null when no building has
	/// that type.
	/// </summary>
	public CityBuildingMgr GetBuildingInfoByType(BuildingType type)
	{
		foreach (CityBuildingMgr building in BuildingList.Values)
		{
			if (building != null && building.Type == (int)type)
			{
				return building;
			}
		}
		return null;
	}

	/// <summary>
	/// 所有建筑的升级标记
	/// </summary>
	public void LevelUpProcess(bool levelUp)
	{
		foreach (CityBuildingMgr building in BuildingList.Values)
		{
			if (building != null)
			{
				building.LevelUpProcess(levelUp);
			}
		}
	}

	/// <summary>
	/// WalkPeople表里这种类型的人的id
	/// </summary>
	public static List<int> GetPeopleDataByType(EWalkPeopleType type)
	{
		// Returns an empty list when the WalkPeople table is not loaded.
		List<int> peopleList = new List<int>();
		if (ExlDataMgr.WalkPeople == null)
		{
			return peopleList;
		}
		for (int i = 0; i < ExlDataMgr.WalkPeople.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WalkPeople.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_WalkPeople.PeopleType) == (int)type)
			{
				peopleList.Add((int)row.GetRowField(ExlField_WalkPeople.PeopleId));
			}
		}
		return peopleList;
	}
}
