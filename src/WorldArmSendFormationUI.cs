/*
 * Lets the player pick one of the saved warship formations and send it on a march to a map target.
 * Init for direct marches, or InitRally for rallies, records the target coordinates, march type,
 * owner ids and pirate id. AddFormation then builds or refreshes one DockFormationlist row per
 * formation and hands each row this panel. FormationID starts at 1 and changes through
 * SetFormationID; OnMarchGo sends C2SMarch with it and closes the windows. Awake and the
 * IsFristPeaceTime event keep DockUI.IsFristPeaceTime set.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldArmSendFormationUI : ComponentBase
{
	public GameObject Parent;
	public UIScrollView FormationPanel;
	public UILabel AdditionCommond;
	public UILabel AddRallyCommond;
	public UISprite Bg;

	PBRss myRss;

	/// <summary>
	/// Stays AttackLand when Init meets an rss.type it does not map.
	/// </summary>
	[HideInInspector]
	public WorldMarchEnum type = WorldMarchEnum.AttackLand;
	long roleId;
	long userId;
	[HideInInspector]
	public int xIndex = -1;
	[HideInInspector]
	public int yIndex = -1;
	/// <summary>
	/// Chosen formation; it is 1 until SetFormationID is called.
	/// </summary>
	int FormationID;
	[HideInInspector]
	public int pirateID;
	GameObject FormationList;
	int RallyTime;
	/// <summary>
	/// Rows indexed like Game.DockMgr.WarShipFormation and reused on later AddFormation calls.
	/// </summary>
	List<DockFormationlist> FormationItemList = new List<DockFormationlist>();

	void Awake()
	{
		FormationID = 1;
		FormationList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockFormationlist", false, true, true);
		// When RoleData[114] is 1, the flag is set true at once and the server is asked;
		// FristPeaceTime may clear it later.
		if (Singleton<Game>.Instance.RoleData[114] == 1)
		{
			GameSendMsg.C2SIsFristPeaceTime();
			DockUI.IsFristPeaceTime = true;
		}
		else
		{
			DockUI.IsFristPeaceTime = false;
		}
	}

	bool IsCityInProtect()
	{
		// Returns true only while a buff with id 58 has an end_time later than the server time
		// divided by TimeUtils.MSEC_PER_SEC.
		foreach (var buffer in Game.BufferMgr.BuffList)
		{
			if (58 == buffer.id)
			{
				var time = Game.GetServerTimeSeconds() / TimeUtils.MSEC_PER_SEC;
				if (time < buffer.end_time)
				{
					return true;
				}
			}
		}

		return false;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnEnable()
	{
		Singleton<Game>.Instance.MoveInWorld += FinishShow;
		Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.MoveInWorld -= FinishShow;
		Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;
	}

	void FristPeaceTime(int index)
	{
		// True only for a positive index and a Dock level below arg2 of GameConfig 79; for
		// example, arg2 10 with Dock level 6 gives true.
		if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
		{
			DockUI.IsFristPeaceTime = true;
		}
		else
		{
			DockUI.IsFristPeaceTime = false;
		}
	}

	void FinishShow()
	{
		WorldUIMain.Instance.CloseWindowsBase();
	}

	public void Init(PBRss rss, int x, int y, int pirateid = 0, bool attack = false)
	{
		myRss = rss;
		xIndex = x;
		yIndex = y;
		pirateID = pirateid;
		// Without an rss the march occupies empty land, and roleId and userId keep their earlier
		// values.
		if (rss == null)
		{
			type = WorldMarchEnum.OccupyLand;
		}
		else if (rss.type == 5)
		{
			type = WorldMarchEnum.AttackCity;
		}
		else if (rss.type == 4)
		{
			type = WorldMarchEnum.QijiRally;
		}
		else if (rss.type == 6)
		{
			type = WorldMarchEnum.AttackLand;
		}
		else if (rss.type == 101)
		{
			type = WorldMarchEnum.LittleWonder;
        }
		else if (rss.type == 11)
		{
			// The lookup key joins the unit coordinates, so 12 and 3 give "Pirate123". With no
			// entry, Init returns before AddFormation and no rows are built.
			var unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
            var pdata = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y);
            if (pdata == null) return;
            // Example: Level 3 and num 2 give pirateID 3 + 2 * 21 = 45.
            pirateID = pdata.Level + pdata.num * 21;
            type = WorldMarchEnum.PVEAttack;
        }
		else if (rss.type >= 7 && rss.type <= 10)
		{
			if (attack)
			{
				type = WorldMarchEnum.AttackRes;
			}
			else
			{
				type = WorldMarchEnum.OccupyRes;
			}
		}

		if (rss != null)
		{
			roleId = rss.roleId;
			userId = rss.userId;
		}
		
		AddFormation();
	}

	public void InitRally(PBRss rss, int time, WorldMarchEnum type , int pirateid = 0)
	{
		// Unlike Init, the coordinates come from rss.point converted to units, so rss must not be
		// null here.
		var unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
		xIndex = unit.x;
		yIndex = unit.y;
		pirateID = pirateid;
		this.type = type;
		RallyTime = time;
		roleId = rss.roleId;
		userId = rss.userId;
		if (type == WorldMarchEnum.PVERally)
		{
			var pdata = Game.PirateMgr.GetADictionary("Pirate" + xIndex + yIndex);
            if (pdata != null) pirateID = pdata.Level + pdata.num * 21;
        }
		
		AddFormation();
	}

	void AddFormation()
	{
		// count ends equal to the number of formations and drives both row placement and
		// background height.
		int count = 0;
		for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
		{
			count++;
			// Existing rows are refreshed in place; only missing rows are created.
			if (FormationItemList.Count > i)
			{
				FormationItemList[i].InitFormationList(Game.DockMgr.WarShipFormation[i], true, true, i);
				FormationItemList[i].InitSentFormation(this);
			}
			else
			{
				GameObject add = NGUITools.AddChild(Parent, FormationList);
				// Rows step 162 units down per index, so the first new row sits at -162 and the
				// third at -486.
				add.transform.localPosition = new Vector3(0, (-80 - 82) * count, 0);
				add.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				add.name = "formation" + Game.DockMgr.WarShipFormation[i].formationId;
				UIDragScrollView UIDScrol = add.GetComponent<UIDragScrollView>();
				UIDScrol.scrollView = FormationPanel;
				DockFormationlist DF = add.GetComponent<DockFormationlist>();
				DF.InitFormationList(Game.DockMgr.WarShipFormation[i], true, true, i);
				DF.InitSentFormation(this);
				FormationItemList.Add(DF);
			}
		}
		FormationPanel.RepositionLate();
		AdditionCommond.text = ExlDataMgr.GetText(3939);
		AddRallyCommond.text = ExlDataMgr.GetText(3940) + Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_RALLY_CAPACITY);
		SetHeight(count);
	}

	void SetHeight(int index)
	{
		// Background height is 280 for 0 or 1 formations, 440 for 2, 600 for 3, and 680 for 4 or
		// more.
		if(index == 1 || index == 0)
		{
			Bg.height = 280;
		}
		else if(index == 2)
		{
			Bg.height = 440;
		}
		else if(index == 3)
		{
			Bg.height = 600;
		}
		else
		{
			Bg.height = 680;
		}
		}

	public void SetFormationID(int id)
	{
		FormationID = id;
	}

	public void OnMarchGo()
	{
		// Occupy, LittleWonder and PVE marches send -1 for both owner ids.
		if (type == WorldMarchEnum.OccupyLand)
		{
			GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
		}
		else if (type == WorldMarchEnum.LittleWonder)
		{
			GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
		}
        else if (type == WorldMarchEnum.PVEAttack)
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
		else if (type == WorldMarchEnum.QijiRally || 
						type == WorldMarchEnum.PVERally ||
						type == WorldMarchEnum.CityRally)
		{
			// Rallies other than QijiRally need alliance membership; without it, error 204 is
			// shown and nothing is sent, although the windows still close below. Rallies also pass
			// RallyTime.
			if (!Game.AlliancesMgr.AllianceState && (type != WorldMarchEnum.QijiRally))
			{
				ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false);
			}
			else
			{
				GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime);
			}
		}
		else
		{
			GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID);
		}

		WorldUIMain.Instance.CloseAllWindows();
		// Guide step 28 advances after the send.
		if (null != UIGuideMgr.Instance && 28 == UIGuideMgr.Instance.GuideId)
			Game.C2CGuide();
	}
}
