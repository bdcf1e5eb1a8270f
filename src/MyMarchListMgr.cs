/*
 * Keeps the client's copy of the player's own marches, keyed by march id, plus a list of
 * watch-tower alerts, and answers lookups over both. Init replaces the whole march dictionary and
 * updates pirate info and land textures for pirate-attack marches. UpdateMyBattleMarchInfo and the
 * watch-tower methods apply single changes, and each of them ends by calling
 * Game.OnWathTowerInfoTriggerSt. Update must run every frame to advance march and alert timers,
 * clamped at their totals. Most queries scan linearly and return the first match in dictionary
 * enumeration order, so when several entries match, the code does not fix which one is returned.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

//无人机出发
//玩家的出征

public class MyMarchListMgr
{

	/// <summary>
	/// Scratch field that Update uses to hold the alert it is working on; after Update it still
	/// refers to the last alert visited.
	/// </summary>
	S2CWatchInfo _info;

	// 玩家的所有我的出军队列
	public Dictionary<int, PBMarchInfo> MyBattleMarchInfoList = new Dictionary<int, PBMarchInfo>();

	// 玩家的所有监视瞭望塔列表
	public List<S2CWatchInfo> WatchTowerInfoList = new List<S2CWatchInfo>();

	public MyMarchListMgr()
	{
	}

	public void Init(List<PBMarchInfo> list)
	{
		// Clearing first makes Init a full replacement; if the list repeats a marchId, the first
		// entry is kept and later ones are skipped.
		MyBattleMarchInfoList.Clear();
		foreach (PBMarchInfo info in list)
		{
			if (!MyBattleMarchInfoList.ContainsKey(info.marchId))
			{
				MyBattleMarchInfoList.Add(info.marchId,info);

				//初始化时有叛军需要删除队列
				if (info.marchType == (int)MarchType.MARCH_TYPE_ATTACK_PIRATE 
					|| info.marchType == (int)MarchType.MARCH_TYPE_ATTACK_QUEST_PIRATE 
					|| info.marchType == (int)MarchType.MARCH_TYPE_QUEST_PIRATE)
				{

					if (info.pirateId > 0)
					{

						WorldUnit unit = World.TransformLandToUnit(info.target.x,info.target.y);
						ExlRow row = ExlDataMgr.PirateData.GetRowById(info.pirateId);
						if (row != null)
						{

							// Integer division groups pirate ids in blocks of 21: ids 1 to 21 give
							// zone 0, and id 22 gives zone 1.
							int zone = (info.pirateId - 1) / 21;
							int level = (int)row.GetRowField(ExlField_PirateData.Pirate_LV);
							Game.PirateMgr.SavePirateInfo(unit.x, unit.y, level, zone);

							if (World.Instance != null)
							{
								WorldLandData landData = World.Instance.GetWorldLandData(unit.x, unit.y);

								if (landData == null
								        || (landData.Data != null && landData.Data.landType == 11)) //空地或者叛军营地）
								{
									// The texture is reset only when the land data exists, the
									// world UI is active and the land object has been created; a
									// null landData passes the outer check but stops here.
									if (WorldUIMain.Instance.isInWorld && landData != null && landData.worldLandObj  != null)
									{
										landData.worldLandObj.SetTexture(landData, null);
									}
								}
							}
						}
					}
				}
			}
		}

		Game.OnWathTowerInfoTriggerSt();
	}

	public void UpdateMyBattleMarchInfo(PBMarchInfo info)
	{
		//当删除
		if (MyBattleMarchInfoList.ContainsKey(info.marchId))
		{
			// Retreat-finished removes a known march. An unknown march is added only if it is not
			// finished and belongs to the client's role, while known marches are overwritten
			// whatever their roleId.
			if (info.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH)
			{
				MyBattleMarchInfoList.Remove(info.marchId);
			}
			else
			{
				MyBattleMarchInfoList[info.marchId] = info;

			}
		}
		else if (info.state != (int)MarchState.MILITARY_STATE_RETREAT_FINISH && info.roleId == Game.Instance.ClientRoleInfo.role_id)
		{
			MyBattleMarchInfoList.Add(info.marchId, info);
		}

		Game.OnWathTowerInfoTriggerSt();
	}

	//修复屯田部队位置。0.22.1006.284
	public int GetBattleMarchIdByIndex(int x, int y)
	{
		// Returns the marchId of the first march targeting (x, y) that is camping or returning
		// from camp, or -1 when none matches.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.target.x == x && item.Value.target.y == y)
			{
				if (item.Value.state == (int)MarchState.MILITARY_STATE_CAMP  || item.Value.state == (int)MarchState.MILITARY_STATE_CAMPRETURN)
				{
					return item.Value.marchId;
				}

			}
		}

		return -1;
	}

	//有些无人机 地图上没显示采集特效时 添加该方法
	public PBMarchInfo GetBattleMarchById(int marchId)
	{
		// The scan gives the same result as a key lookup, because Init and UpdateMyBattleMarchInfo
		// always store each entry under its own marchId.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.marchId == marchId)
			{
				return item.Value;
			}
		}

		return null;
	}


	/// <summary>
	/// True if any buff-build quest march is in some state other than gather-return.
	/// </summary>
	public bool IfHaveWonderMarch()
	{	
		foreach (var item in MyBattleMarchInfoList)
		{
			if (item.Value.marchType == (int)MarchType.MARCH_TYPE_QUEST_BUFF_BUILD && item.Value.state != (int)MarchState.MILITARY_STATE_GATHERRETURN)
			{
				return true;
			}
		}
		return false;
	}

	//根据类型艺术部队
	public PBMarchInfo GetBattleMarchByMarchType(int marchType)
	{
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.marchType == marchType)
			{
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// 有传送部队时，不能传送
	/// </summary>
	/// <returns></returns>
	public bool CanTeleport()
	{
		//没有队列可以传送
		if (MyBattleMarchInfoList.Count == 0)
		{
			return true;
		}
		else
		{
			// Returns true only when every march is a transfer march; an empty dictionary is
			// caught above and also yields true.
			foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
			{
				//传送部队可以传送，攻击的部队不能传送
				if (item.Value.marchType != (int)MarchType.MARCH_TYPE_TRANSFER)
				{
					return false;
				}
			}
		}

		return true;
	}


	/// <summary>
	/// Returns (-1, -1) when there is no transfer march. A live animation position converted from
	/// pixels to land coordinates is returned at once; otherwise the position is interpolated, and
	/// the last transfer march interpolated wins.
	/// </summary>
	public WorldUnit getResBackUnit()
	{
		WorldUnit unit = new WorldUnit();
		unit.x = -1;
		unit.y = -1;
		foreach (var item in MyBattleMarchInfoList)
		{
			if (item.Value.marchType == (int)MarchType.MARCH_TYPE_TRANSFER)
			{
				WorldMarchMgr mgr = World.Instance.GetWorldMarchMgr(item.Value.marchId);

				WorldUnit unit1;
				if (mgr != null)
				{

					unit1 = new WorldUnit();
					unit1.x = (int)mgr.GetAnimationPosition().x;
					unit1.y = (int)mgr.GetAnimationPosition().y;
					// An animation position with x or y equal to 0 is treated as unavailable and
					// falls through to interpolation.
					if (unit1.x != 0 && unit1.y != 0)
					{
						GameDebug.Log("处理前的坐标："+unit1.x +" "+ unit1.y ,"MyDebug=");
						unit = World.TransformPixelToLand(unit1.x,unit1.y);
						GameDebug.Log("处理后的坐标："+unit.x +" "+ unit.y ,"MyDebug=");
						return unit;
					}
				}

				// Update clamps curTime to targetTime, so val stays at most 1. For example, origin
				// (10,10), target (20,30), curTime 5 and targetTime 10 give val 0.5 and the result
				// (15,20).
				float val = item.Value.curTime / item.Value.targetTime;
				unit.x = Mathf.RoundToInt(Mathf.Lerp(item.Value.origin.x, item.Value.target.x, val));
				unit.y = Mathf.RoundToInt(Mathf.Lerp(item.Value.origin.y, item.Value.target.y, val));

				GameDebug.Log("处理后的坐标："+unit.x +" "+ unit.y ,"MyDebug=");
			}
		}
		return unit;
	}

	/// <summary>
	/// A nonzero type is compared with the march state, not its marchType, unlike the
	/// GetBattleMarchByMarchType overload below.
	/// </summary>
	public PBMarchInfo GetBattleMarchByIndex(int x, int y, int type = 0)
	{
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.target.x == x && item.Value.target.y == y)
			{
				if (type == 0)
				{
					return item.Value;
				}
				else
				{
					if (item.Value.state == type)
					{
						return item.Value;
					}
				}
			}
		}

		return null;
	}

	//是否有该集结id的部队
	public bool HaveRallyByRallyID(int rallyid)
	{
		// Matches on rallyId in any state.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.rallyId == rallyid)
			{
				return true;
			}
		}
		return false;
	}

	//该集结id的部队是否已到达
	public bool RallyByRallyIDReached(int rallyid)
	{
		// Only a march with this rallyId that is in the garrison state counts as arrived.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.rallyId == rallyid && item.Value.state == (int)MarchState.MILITARY_STATE_GARRISON)
			{
				return true;
			}
		}
		return false;
	}

	//是否有集结部队
	public bool HaveRally()
	{
		// A rally march counts in any state; a quest-pirate attack march counts only while
		// marching, waiting for the rally or on the rally march.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.marchType == (int)MarchType.MARCH_TYPE_RALLY
			    || (item.Value.marchType == (int)MarchType.MARCH_TYPE_ATTACK_QUEST_PIRATE
			        && (item.Value.state == (int)MarchState.MILITARY_STATE_MARCH
			            || item.Value.state == (int)MarchState.MILITARY_STATE_RALLY_WAIT
			            || item.Value.state == (int)MarchState.MILITARY_STATE_RALLY_MARCH)))
			{
				return true;
			}
		}
		return false;
	}

	//根据射线的坐标点来获得对应显示的部队信息
	public PBMarchInfo GetBattleMarchByMarchType(int x, int y, int type = 0, bool ContainReturn = true)
	{
		// A nonzero type filters on marchType, and ContainReturn false skips gather-return
		// marches; a skipped entry does not end the search.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.target.x == x && item.Value.target.y == y)
			{
				if (type == 0)
				{
					if (ContainReturn)//包含返回部队
					{
						return item.Value;
					}
					else
					{
						if (item.Value.state != (int)MarchState.MILITARY_STATE_GATHERRETURN)
						{
							return item.Value;
						}
					}
				}
				else
				{
					if (item.Value.marchType == type)
					{
						if (ContainReturn)//包含返回部队
						{
							return item.Value;
						}
						else
						{
							if (item.Value.state != (int)MarchState.MILITARY_STATE_GATHERRETURN)
							{
								return item.Value;
							}
						}
					}
				}
			}
		}
		return null;
	}

	//根据联盟id返回部队信息
	public PBMarchInfo GetByRallyID(int Rallyid)
	{

		// Returns the first march with this rallyId, or null.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.rallyId == Rallyid)
			{
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// 通过formationID，得到出城部队的信息
	/// </summary>
	/// <param name="formationID"></param>
	/// <returns></returns>
	public PBMarchInfo GetMarchByID(int formationID)
	{
		// Matches on formationId, not on the dictionary key.
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.formationId == formationID)
			{
				return item.Value;
			}
		}

		return null;
	}


	//统计所有陆战、海战、空战带有的不同船种和士兵的个数
	public int GetMarchShipNumById(int shipId)
	{

		// Each march's ship list maps a slot key to a ship id, and troop maps the same key to a
		// count. With ship {1:5, 2:7}, troop {1:100, 2:50} and shipId 5, the march adds 100.
		int totleNum = 0;
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			foreach (var ship in item.Value.ship)
			{
				if (shipId == ship.value)
				{
					foreach (var soldiernum in item.Value.troop)
					{
						if (soldiernum.key == ship.key)
						{
							totleNum += soldiernum.value;
						}
					}
				}
			}
		}
		return totleNum;
	}


	public bool isHeroInCity()
	{
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			// A heroLevel of -1 is taken to mean the march carries no hero, so the result is true
			// only when no march has any other value, including when there are no marches.
			if (item.Value.heroLevel != -1)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 是否有同盟驻防
	/// </summary>
	public bool IfHaveAllianceMarch()
	{
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			// Only defend-land alliance marches that are already garrisoned count.
			if (item.Value.marchType == (int)MarchType.MARCH_TYPE_LEAGUE_DEFEND_LAND && item.Value.state == (int)MarchState.MILITARY_STATE_GARRISON)
			{
				return true;
			}
		}
		return false;
	}

	//删除对应的瞭望塔警报数据
	public void RemoveWatchTowerInfoList(S2CWatchInfo watch)
	{
		// The break is required: removing from a list inside its own foreach throws on the next
		// iteration. Only the first entry matching both id and type is removed.
		foreach (S2CWatchInfo item in WatchTowerInfoList)
		{
			if (item.id == watch.id && item.type == watch.type)
			{
				WatchTowerInfoList.Remove(item);
				break;
			}
		}

		Game.OnWathTowerInfoTriggerSt();
	}

	public S2CWatchInfo GetWatchTowerInfoByIdAndType(long id , int type)
	{
		foreach (S2CWatchInfo item in WatchTowerInfoList)
		{
			if (item.id == id && item.type == type)
			{
				return item;
			}
		}
		return null;
	}

	//更新对应的看守任务数据
	public void UpdateWatchTowerInfoList(S2CWatchInfo watch)
	{
		// Replace-or-append: the old entry with the same id and type is dropped, and the new one
		// goes to the end of the list.
		foreach (S2CWatchInfo item in WatchTowerInfoList)
		{
			if (item.id == watch.id && item.type == watch.type)
			{
				WatchTowerInfoList.Remove(item);
				break;
			}
		}
		WatchTowerInfoList.Add(watch);		

		//增加对还地换阵搬迁时没有消息的处理
		foreach (S2CWatchInfo item in WatchTowerInfoList)
		{			
			// Only a patrol-type incoming alert triggers this pass. It checks every entry with the
			// same id whatever that entry's type, including the alert just added, and removes at
			// most one entry per call.
			int Type = watch.type;

			#region 巡逻
			if (Type.Equals((int)WatchInfoType.WATCH_NPC_PATROL_INFO))
			{	
				if (watch.id.Equals(item.id))
				{				
					// If either hint is missing, the first same-id entry found is removed, which
					// may be the new alert itself.
					if (watch.hint == null || item.hint == null)
					{
						WatchTowerInfoList.Remove(item);
						break;
					}

					if (watch.hint.target != null && watch.hint.target.point != null && item.hint.target != null && item.hint.target.point != null)
					{
						if (watch.hint.target.point.x.Equals(item.hint.target.point.x))
						{						
							if (watch.hint.target.point.y.Equals(item.hint.target.point.y))
							{							
								continue;
							}
						}
						// Reached when the target points differ, so a same-id entry pointing
						// elsewhere is dropped; when either side has no target point, nothing is
						// removed.
						WatchTowerInfoList.Remove(item);
						break;
					}

				}

			}
			#endregion
		}

		Game.OnWathTowerInfoTriggerSt();

	}

	public void Update()
	{
		// Alert timers advance by Time.deltaTime and march timers by RealTime.deltaTime. Each
		// timer is clamped at its total so progress ratios never exceed 1.
		for (int i = 0; i < WatchTowerInfoList.Count; i++)
		{	
			_info = WatchTowerInfoList[i];
			if (_info.type == (int)WatchInfoType.WATCH_NPC_PATROL_INFO && _info.hint != null && _info.hint.march != null)
			{	
				_info.hint.march.currTime += Time.deltaTime;

				if (_info.hint.march.currTime > _info.hint.march.targetTime)
				{
					_info.hint.march.currTime = _info.hint.march.targetTime;
				}
			}
			if (_info.type == (int)WatchInfoType.WATCH_NPC_TRACK_INFO && _info.track != null)
			{
				if (_info.track != null)
				{				
					_info.track.time += Time.deltaTime;

					if (_info.track.time > _info.track.totalTime)
					{					
						_info.track.time = _info.track.totalTime;
					}
					
				}
			}
		}
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			item.Value.curTime += RealTime.deltaTime;
			if (item.Value.curTime > item.Value.targetTime)
			{	
				item.Value.curTime = item.Value.targetTime;
			}

		}
	}

	public void OnWatchTowerInfoRemove(int id)
	{
		foreach (S2CWatchInfo item in WatchTowerInfoList)
		{
			// Removes the first patrol alert with this id and passes the removed item to
			// Game.OnDoWatchTowerInfoRm; the break keeps the foreach from failing after the
			// removal.
			if (item.id == id && item.type == (int)WatchInfoType.WATCH_NPC_PATROL_INFO)
			{
				WatchTowerInfoList.Remove(item);	
				Game.OnDoWatchTowerInfoRm(item);
				break;
			}
		}

		Game.OnWathTowerInfoTriggerSt();
	}

	//处理叛军攻击特效。删除叛军标志
	public PBMarchInfo GetPirateAttackMarch()
	{
		PBMarchInfo mInfo = null;
		foreach (KeyValuePair<int, PBMarchInfo> item in MyBattleMarchInfoList)
		{
			if (item.Value.marchType == (int)MarchType.MARCH_TYPE_ATTACK_PIRATE 
			    || item.Value.marchType == (int)MarchType.MARCH_TYPE_ATTACK_QUEST_PIRATE 
			    || item.Value.marchType == (int)MarchType.MARCH_TYPE_QUEST_PIRATE)
			{
				if (mInfo == null)
				{
					mInfo = item.Value;
				}
				else
				{
					// Keeps the pirate march with the least remaining time: remaining times of 4
					// and 2 pick the 2. On a tie, the later entry replaces the current one.
					mInfo = mInfo.targetTime - mInfo.curTime < item.Value.targetTime - item.Value.curTime ? mInfo : item.Value;
				}
			}
		}
		return mInfo;
	}
}
