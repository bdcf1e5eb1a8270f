/*
 * Holds the main-city queue widgets and the open flag of each queue button, and offers static
 * lookups over the shared queue time list. AllClose clears every flag, moves both button groups
 * back and hides the details panel. The guide query and the plane and research helpers read
 * Game.QueTimeMgr directly and parse the queue's string arguments as integers.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 主城的时间队列界面: 城市队列按钮(CityTimeBT), 出征队列(queueTimeBattleUi) 和它们的展开收起
/// </summary>
public class QueueTimeUI : MonoBehaviour
{
	public static QueueTimeUI Instance;

	//城市队列按钮
	public CityTimeBt CityTimeBT;
	//出征队列
	public QueueTimeBattleUI queueTimeBattleUi;
	//城市队列展开收起
	public QueueTimeTween queueTimeTween;
	//出征队列展开收起
	public QueueTimeBattleTween queueTimeBattle;
	//队列详情面板
	public UIPanel Panel;

	//队列按钮1-5(建筑, 科研, 装备, 任务, 出征)是否点开, 6 出征队列的按钮
	public bool isClick1;
	public bool isClick2;
	public bool isClick3;
	public bool isClick4;
	public bool isClick5;
	public bool isClick6;

	//第二个建筑队列可用到的时间(秒): 购买的队列时间(QueueTimeMgr.ItemTime)
	public long freenscount { get { return Game.QueTimeMgr.ItemTime; } }
	//两个建筑队列是否在免费加速
	public bool freeBtone;
	public bool freeBttwo;
	//vip激活时有第三个建筑队列
	public bool isVipActive;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void OnEnable()
	{
		// Read only when the object is enabled, so a change while it stays enabled shows only
		// after it is enabled again.
		isVipActive = Game.VIPMgr.GetifActive();
	}

	/// <summary>
	/// 收起所有展开的队列
	/// </summary>
	public void AllClose()
	{
		isClick1 = false;
		isClick2 = false;
		isClick3 = false;
		isClick4 = false;
		isClick5 = false;
		isClick6 = false;
		// Either widget may be unassigned, and the null checks let AllClose still clear the flags
		// and close the panel.
		if (CityTimeBT != null)
		{
			CityTimeBT.AllResetPostion();
		}
		if (queueTimeBattleUi != null)
		{
			queueTimeBattleUi.AllResetPostion();
		}
		PanleClose();
	}

	/// <summary>
	/// 关闭队列详情面板
	/// </summary>
	public void PanleClose()
	{
		if (Panel != null)
		{
			Panel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 出征队列(按钮5)展开: 显示我的行军
	/// </summary>
	public void InitMarchInfoTime()
	{
		isClick5 = true;
		if (queueTimeBattleUi != null)
		{
			// Passes a new list copied from the dictionary values, so later changes to the
			// manager's dictionary do not alter the list handed over.
			queueTimeBattleUi.InitFormationMarch(new List<PBMarchInfo>(Game.MyMarchListMgr.MyBattleMarchInfoList.Values), 0);
		}
	}

	/// <summary>
	/// 新手引导用: 某类时间队列的状态 0:没有这个队列 1:进行中 2:已结束 3:可以免费加速
	/// </summary>
	public int QueueTimeStateGuidInterface(int type)
	{
		PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)type);
		if (info == null)
		{
			return 0;
		}
		// Server time is divided by 1000 before the subtraction: a server time of 500000 with
		// endTime 600 leaves 100, which gives state 1 or 3.
		long surplus = info.endTime - Game.GetServerTimeSeconds() / 1000;
		if (surplus <= 0)
		{
			return 2;
		}
		// The free speed-up state applies only to the building queue and only while time remains;
		// once time is up, 2 is returned first.
		if (type == (int)QueueTimeType.BUILDING && Game.QueTimeMgr.CheckBuildingQueue())
		{
			return 3;
		}
		return 1;
	}

	/// <summary>
	/// 指挥中心队列里正在制造飞机(args[0]==1)用的芯片id, 没有时为0
	/// </summary>
	public static int ChipIdOfQueueTimeMakePlane()
	{
		return PlaneQueueArg(1);
	}

	/// <summary>
	/// 指挥中心队列里正在升级(args[0]==3)的飞机id, 没有时为0
	/// </summary>
	public static int AirIdOfQueueTimeUpPlane()
	{
		return PlaneQueueArg(3);
	}

	/// <summary>
	/// 科研队列是否正在研究这个技能
	/// </summary>
	public static bool QueueTimeAcademyState(int skillId)
	{
		foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
		{
			// The first argument holds the skill id as text, and int.Parse throws on text that is
			// not a whole number.
			if (info.type == (int)QueueTimeType.RESEARCH_QUEUE && info.args != null && info.args.values.Count > 0 && int.Parse(info.args.values[0]) == skillId)
			{
				return true;
			}
		}
		return false;
	}

	private static int PlaneQueueArg(int opt)
	{
		foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
		{
			// Needs at least two arguments: the first is compared with opt and the second is the
			// value returned. With values "1" and "57", ChipIdOfQueueTimeMakePlane returns 57.
			if (info.type == (int)QueueTimeType.PLANE_REPAIR_QUEUE && info.args != null && info.args.values.Count > 1 && int.Parse(info.args.values[0]) == opt)
			{
				return int.Parse(info.args.values[1]);
			}
		}
		// Returns 0 when no PLANE_REPAIR_QUEUE entry carries that first argument.
		return 0;
	}
}
