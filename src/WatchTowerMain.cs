/*
 * Lists what the watch tower currently sees as pooled WatchTowerItem rows in a UITable grid:
 * pirate attacks from Game.PirateMgr first, then watch entries from Game.MyMarchListMgr. A second
 * tab shows the building's upgrade list. Init must run first: it stores the building info, creates
 * the title and sets isInit, and until then InitInifo does nothing. Each rebuild hides all grid
 * children, clears itemList and re-adds rows, reusing hidden rows through GetFreeItem. itemList
 * maps an id-and-type key to each shown row so update and removal events can find it. The list
 * events stay subscribed from Awake to OnDestroy, while city data updates are followed only while
 * the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
public class WatchTowerMain: ComponentBase
{
	/// <summary>
	/// Title kinds of the watch tower detail; order as WatchTowerDetail lists them.
	/// </summary>
	public enum TITLE_TYPE
	{
		ATK_TYPE,
		RES_TYPE,
		HELP_TYPE,
		PRO_TYPE,
		TRACK_TYPE
	}

	/// <summary>
	/// Watch entry types, as WatchInfoType: a patrolling march or a tracked point.
	/// </summary>
	public enum TYPE
	{
		MARCH = 1,
		TRACK
	}

	const int width1 = 100;
	const int width2 = 200;
	public UIRadioButton[] Buttons;
	public UIPanel layerIndex;
	public UIPanel layerUpdate;
	public GameObject Grid;
	public UILabel TrackBtnLabel;
	public UILabel EmptyLable;
	public GameObject[] RatarBT;
	
	public UILabel InedexLabel;
	public UILabel UpdateLabel;
	public UILabel Toggle_3Label;
	public GameObject UpdatePanel;
	
	public GameObject InfoParentPanel;
	public GameObject TextLabel;
	
	/// <summary>
	/// The shown tab's label is drawn in NoSelectColor and the hidden tab's label in SelectColor,
	/// as OnInedexShow and OnUpdateShow set them.
	/// </summary>
	private Color SelectColor = new Color(140f / 255f, 166f / 255f, 181f / 255f);
	private Color  NoSelectColor = new Color(1,1,1);
	private GameObject prefab;
	private bool isInit;
	
	private S2CBuildingInfo info;
	
	private BuildingUpItemList buildingUpdateMgr;
	private GameObject buildingUpdatePrefab;
	
	private GameObject InfoUIPrefab;
	private InformationUI main;
	
	/// <summary>
	/// Pool of every row ever created. Entries are never removed, and a row destroyed by
	/// RemoveWatchTowerItem compares equal to null under Unity's object equality, so GetFreeItem
	/// skips it.
	/// </summary>
	private List<WatchTowerItem> totalTower = new List<WatchTowerItem>();
	/// <summary>
	/// The key is the entry id plus its type; pirate rows use their position in the pirate attack
	/// list as id. Dictionary.Add throws on an existing key, so each rebuild clears the map before
	/// adding rows.
	/// </summary>
	private Dictionary<WatchTowerKey, WatchTowerItemAndObj> itemList = new Dictionary<WatchTowerKey, WatchTowerItemAndObj>();
	
	private GameObject titlePrefab;
	private CommonUITitle uiTitle;
	/// <summary>
	/// Running counters that give row objects distinct names per kind, each kind starting at its
	/// own base; see SetObjName.
	/// </summary>
	private int attack = 10000;
	private int sourt = 20000;
	private int help = 30000;
	private int transport = 40000;
	private int track = 50000;
	
	
	private void Awake()
	{
		buildingUpdatePrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
		// Subscribed here and removed in OnDestroy, so the list keeps reacting to watch entry
		// changes and removals while the panel is hidden.
		Game.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
		Game.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
	}
	
	private void OnEnable()
	{
		// The list tab is shown on enable, but its rows are rebuilt only once Init has set isInit.
		Game.Instance.MainCityDataEvt += BuildUpdate;
		OnInedexShow();
		
		Grid.GetComponent<UITable>().RepositionLate();
	}
	
	private void OnDisable()
	{
		Game.Instance.MainCityDataEvt -= BuildUpdate;
	}
	
	void Start()
	{
		
	}
	
	void OnDestroy()
	{
		Game.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
		Game.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
	}
	
	public void Init(S2CBuildingInfo info)
	{
		this.info = info;
		// The title prefab, title object and info prefab are created once and reused on later Init
		// calls.
		if (titlePrefab == null)
		{
			titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
		}
		if (uiTitle == null)
		{
			uiTitle = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitle>();
		}
		uiTitle.Init(info);
		uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("WatchtowerUI"));
		if (InfoUIPrefab == null)
		{
			InfoUIPrefab = GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI") as GameObject;
		}
		itemList.Clear();
		for (int i = 0; i < Grid.transform.childCount; i++)
		{
			Grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
	
		
		int num = 0;
		// num counts every entry in the pirate attack list, including entries not of PIRATETYPE
		// that get no row, and it is also the id given to each pirate row. For example, types
		// [PIRATE, other, PIRATE] give rows with ids 0 and 2, and num ends at 3.
		foreach (PirateAnimationData pirateData in Game.PirateMgr.GetPirateAttackList())
		{
			if (pirateData.GetType() == (int)WatchTowerType.PIRATETYPE)
			{
				InitPirateItem(pirateData, num);
			}
			num++;
		}
		
		foreach (S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			if (EmptyLable.gameObject.activeSelf)
			{
				EmptyLable.gameObject.SetActive(false);
			}
			InitItem(watch);
		}
		// The empty label is shown only when the pirate attack list is empty and there are no
		// watch entries.
		if (num == 0 && Game.MyMarchListMgr.WatchTowerInfoList.Count <= 0)
		{
			if (EmptyLable.gameObject.activeSelf == false)
			{
				EmptyLable.text = ExlDataMgr.GetText((int)ExlField_MsgString.NotWatchTowerInfo);
				EmptyLable.gameObject.SetActive(true);
			}
		}
		else
		{
			if (EmptyLable.gameObject.activeSelf)
			{
				EmptyLable.gameObject.SetActive(false);
			}
		}
		
		isInit = true;
		if (UpdatePanel != null)
		{
			UpdatePanel.SetActive(false);
		}
	}
	
	public void OnInedexShow()
	{
		Buttons[0].Set(true);
		Buttons[1].Set(false);
		// The shown tab's panel gets depth 135 and the hidden one 120 so that it draws on top;
		// OnUpdateShow swaps them.
		layerIndex.depth = 135;
		layerUpdate.depth = 120;
		InedexLabel.color = NoSelectColor;
		UpdateLabel.color = SelectColor;
		UpdatePanel.SetActive(false);
		layerIndex.gameObject.SetActive(true);
		TextLabel.SetActive(true);
		if (EmptyLable.gameObject.activeSelf)
		{
			EmptyLable.gameObject.SetActive(true);
		}
		// While isInit is false this rebuild returns at once, so the tab can be shown before Init
		// without touching the grid.
		InitInifo();
	}
	
	public void OnUpdateShow()
	{
		Buttons[0].Set(false);
		Buttons[1].Set(true);
		// InitUpdatePanel passes the stored building info, so this needs Init to have run. The
		// upgrade list object is created once and re-initialised on each switch.
		InitUpdatePanel();
		layerIndex.depth = 120;
		layerUpdate.depth = 135;
		UpdatePanel.SetActive(true);
		InedexLabel.color = SelectColor;
		UpdateLabel.color = NoSelectColor;
		if (EmptyLable.gameObject.activeSelf)
		{
			EmptyLable.gameObject.SetActive(false);
		}
		layerIndex.gameObject.SetActive(false);
		TextLabel.SetActive(false);
		
		WorldUIMain.Instance.HideWeakGuide();
		WorldUIMain.Instance.OpenSecondWeakGuide();
	}
	
	private void InitInifo()
	{
		if (!isInit)
		{
			return;
		}
		itemList.Clear();
		for (int i = 0; i < Grid.transform.childCount; i++)
		{
			Grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		int num = 0;
		foreach (PirateAnimationData pirateData in Game.PirateMgr.GetPirateAttackList())
		{
			if (pirateData.GetType() == (int)WatchTowerType.PIRATETYPE)
			{
				InitPirateItem(pirateData, num);
			}
			num++;
		}
		
		foreach (S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			InitItem(watch);
		}
		// The empty text is set only while the list tab is visible and the label is not already
		// showing.
		if (num == 0 && Game.MyMarchListMgr.WatchTowerInfoList.Count == 0 && layerIndex.gameObject.activeSelf && !EmptyLable.gameObject.activeSelf)
		{
			EmptyLable.gameObject.SetActive(true);
			EmptyLable.text = ExlDataMgr.GetText((int)ExlField_MsgString.NotWatchTowerInfo);
		}
		Grid.GetComponent<UITable>().RepositionLate();
	}
	
	private void BuildUpdate()
	{
		// An empty building slot closes all UI panels, and the list is still rebuilt afterwards.
		if (info != null && info.is_empty)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		InitInifo();
	}
	
	//监视塔内容显示
	private void InitItem(S2CWatchInfo watch)
	{
		if (EmptyLable.gameObject.activeSelf)
		{
			EmptyLable.gameObject.SetActive(false);
		}
		WatchTowerItem item = GetFreeItem();
		
		WatchTowerKey watchKey;
		// Enemy entries are named by the intent of their target hint, so an intent matching a kind
		// in SetObjName takes that kind's counter. Every other entry type is named as a track row.
		switch (watch.type)
		{
			case (int)WatchTowerType.ENEMYTYPE:
				SetObjName(item.gameObject, watch.hint.target.intent);
				break;
			default:
				SetObjName(item.gameObject, (int)WatchTowerType.TRACKTYPE);
				break;
		}
		item.Init(this, watch);
		watchKey = new WatchTowerKey();
		watchKey.id = watch.id;
		watchKey.type = watch.type;
		itemList.Add(watchKey, new WatchTowerItemAndObj()
		{
			WatchTowerItem = item,
			Obj = item.gameObject
		});
	}
	
	private void InitPirateItem(PirateAnimationData watch, int id)
	{
		if (EmptyLable.gameObject.activeSelf)
		{
			EmptyLable.gameObject.SetActive(false);
		}
		WatchTowerItem item = GetFreeItem();
		SetObjName(item.gameObject, (int)WatchTowerType.PIRATETYPE);
		item.Init(this, watch);
		
		WatchTowerKey watchKey = new WatchTowerKey();
		watchKey.id = id;
		watchKey.type = (int)WatchTowerType.PIRATETYPE;
		itemList.Add(watchKey,  new WatchTowerItemAndObj()
		{
			WatchTowerItem = item,
			Obj = item.gameObject
		});
	}
	
	/// <summary>
	/// Reuses the first pooled row that is inactive and not destroyed, activating it before
	/// returning. Only when none is free is a new row instantiated under Grid and added to the
	/// pool.
	/// </summary>
	private WatchTowerItem GetFreeItem()
	{
		if (prefab == null)
		{
			prefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerItem") as GameObject;
		}
		for (int i=0; i<totalTower.Count; i++)
		{
			if (totalTower[i] != null && totalTower[i].gameObject.activeSelf == false)
			{
				totalTower[i].gameObject.SetActive(true);
				return totalTower[i];
			}
		}
		GameObject obj = NGUITools.AddChild(Grid, prefab);
		WatchTowerItem objComponent = obj.GetComponent<WatchTowerItem>();	
		totalTower.Add(objComponent);
		return objComponent;
	}
	
	private void InitUpdatePanel()
	{
		if (buildingUpdateMgr == null)
		{
			buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, buildingUpdatePrefab).GetComponent<BuildingUpItemList>();
		}
		buildingUpdateMgr.Init(info,BuildingCreateOrUpgradeState.EUpgrade);
	}
	
	
	/// <summary>
	/// Lists as level ranges the watch tower upgrade rows whose Extra text is neither empty nor
	/// "0", and marks the range that holds the building's level.
	/// </summary>
	private void InitInformation()
	{
		main = NGUITools.AddChild(InfoParentPanel, InfoUIPrefab).GetComponent<InformationUI>();
		
		main.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(
			(int)ExlField_MsgString.WatchTowerInfo1));
		
		main.SetInfoValueLableTwoLevelAndDesResizeHeight(
			ExlDataMgr.GetText((int)ExlField_MsgString.WatchTowerInfo2),
			ExlDataMgr.GetText((int)ExlField_MsgString.WatchTowerInfo3),
			false,
			true);
		
		List<ExlRow> rows = new List<ExlRow>();
		
		for (int i = 0; i < ExlDataMgr.WatchTowerUP.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WatchTowerUP.GetRowByIndex(i);
			string info = row.GetRowField(ExlField_WatchTower.Extra).ToString();
			if ((info == "0") || (string.IsNullOrEmpty(info)))
			{
				continue;
			}
			else
			{
				rows.Add(row);
			}
		}
		
		// Each kept row covers levels from its ID up to one below the next kept row's ID; the last
		// row covers only its own ID. For example, kept IDs 1, 5 and 10 give "1~4", "5~9" and
		// "10". At level 7 only "5~9" is marked, and at level 12 none is, since the last range
		// matches its ID exactly.
		for (int i = 1; i <= rows.Count; i++)
		{
			if (i < rows.Count)
			{
				// Here info is the building info field again; the string local of the same name
				// exists only inside the first loop body.
				bool isShow = info.level >= int.Parse(rows[i - 1].GetRowField(ExlField_WatchTower.ID).ToString())
					&& info.level < int.Parse(rows[i].GetRowField(ExlField_WatchTower.ID).ToString());
				main.SetInfoValueLableTwoLevelAndDesResizeHeight(
					rows[i-1].GetRowField(ExlField_WatchTower.ID).ToString() + '~' + 
					(int.Parse(rows[i].GetRowField(ExlField_WatchTower.ID).ToString()) - 1).ToString(),
					rows[i - 1].GetRowField(ExlField_WatchTower.Extra).ToString(),
					isShow,
					false);
			}
			else
			{
				bool isShow = info.level == int.Parse(rows[i - 1].GetRowField(ExlField_WatchTower.ID).ToString());
				main.SetInfoValueLableTwoLevelAndDesResizeHeight(
					rows[i - 1].GetRowField(ExlField_WatchTower.ID).ToString(),
					rows[i - 1].GetRowField(ExlField_WatchTower.Extra).ToString(),
					isShow,
					false);
			}
		}
		main.Repositionlater();
	}
	
	
	
	/// <summary>
	/// Returns an empty string for types other than the four listed, such as pirate and track
	/// entries.
	/// </summary>
	public static string GetTitleText(int type)
	{
		string result = string.Empty;
		if (type == (int)WatchTowerType.ENEMYTYPE)
		{
			result = ExlDataMgr.GetText((int)ExlField_MsgString.WatchTowerMonsterName);
		}
		else if (type == (int)WatchTowerType.TRANSPORTTYPE)
		{
			result = ExlDataMgr.GetText((int)ExlField_MsgString.WatchTowerGatherName);
		}
		else if (type == (int)WatchTowerType.SORTTYPE)
		{
			result = ExlDataMgr.GetText((int)ExlField_MsgString.WatchTowerCollingName);
		}
		else if (type == (int)WatchTowerType.HELPTYPE)
		{
			result = ExlDataMgr.GetText((int)ExlField_MsgString.WatchTowerAidName);
		}
		return result;
	}
	
	public void RemoveWatchTowerItem(S2CWatchInfo watch)
	{
		// Rebuilds the list from scratch. It hides all rows, shows the empty label and adds pirate
		// rows, then removes the row matching the removed entry and adds rows for the current
		// watch entries. The InitItem calls for those entries hide the empty label again.
		itemList.Clear();
		for (int i = 0; i < Grid.transform.childCount; i++)
		{
			Grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		EmptyLable.gameObject.SetActive(true);
		EmptyLable.text = ExlDataMgr.GetText((int)ExlField_MsgString.NotWatchTowerInfo);
		int num = 0;
		foreach (PirateAnimationData pirateData in Game.PirateMgr.GetPirateAttackList())
		{
			if (pirateData.GetType() == (int)WatchTowerType.PIRATETYPE)
			{
				InitPirateItem(pirateData, num);
			}
			num++;
		}
		
		if (watch != null)
		{
			// The search runs over the rows added so far in this rebuild. The loop stops right
			// after Remove, because changing a Dictionary invalidates its enumeration.
			foreach (KeyValuePair<WatchTowerKey, WatchTowerItemAndObj> obj in itemList)
			{
				if (obj.Key.id == watch.id && obj.Key.type == watch.type)
				{
					GameObject.DestroyImmediate(obj.Value.Obj);
					itemList.Remove(obj.Key);
					break;
				}
			}
		}
		
		foreach (S2CWatchInfo watchInfo in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			InitItem(watchInfo);
		}
		Grid.GetComponent<UITable>().Reposition();
		Grid.GetComponent<UITable>().RepositionLate();
	}
	
	/// <summary>
	/// Hides every grid child, then re-shows only the rows recorded in itemList, so free pool rows
	/// stay hidden. An entry whose id and type already have a row is re-initialised in place, and
	/// any other entry gets a new row.
	/// </summary>
	private void OnWatchTowerUpdate(S2CWatchInfo watch)
	{
		for (int i = 0; i < Grid.transform.childCount; i++)
		{
			Grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		EmptyLable.gameObject.SetActive(true);
		EmptyLable.text = ExlDataMgr.GetText((int)ExlField_MsgString.NotWatchTowerInfo);
		foreach (WatchTowerItemAndObj row in itemList.Values)
		{
			row.Obj.SetActive(true);
		}
		foreach (KeyValuePair<WatchTowerKey, WatchTowerItemAndObj> obj in itemList)
		{
			// The empty label shown above is hidden as soon as itemList holds at least one entry.
			if (EmptyLable.gameObject.activeSelf)
			{
				EmptyLable.gameObject.SetActive(false);
			}
			if (obj.Key.id == watch.id && obj.Key.type == watch.type)
			{
				if (!obj.Value.WatchTowerItem.gameObject.activeSelf)
				{
					obj.Value.WatchTowerItem.gameObject.SetActive(true);
				}
				obj.Value.WatchTowerItem.Init(this, watch);
				Grid.GetComponent<UITable>().RepositionLate();
				return;
			}
		}
		InitItem(watch);
		Grid.GetComponent<UITable>().Reposition();

		
	}
	
	private void OnTracking()
	{
		ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldSearchUI");
		WorldSearchUI worldSearch = (WorldSearchUI)component;
		worldSearch.Init(AddTrackingPositon, ExlDataMgr.GetText((int)ExlField_MsgString.AddWatchTowerTrackInfo));
	}
	
	private void AddTrackingPositon(int x, int y)
	{
		// The picked view coordinates are converted to world units and then to land coordinates
		// before the tracking request is sent.
		WorldUnit viewUnit = World.TransformViewUnitToUnit(x, y);
		WorldUnit landPos = World.TransformUnitToLand(viewUnit.x, viewUnit.y);
		GameSendMsg.C2SAddTrackingPosRoleId((int)ProtoType.ToPosInfo, landPos.x, landPos.y, 0);
	}
	
	/// <summary>
	/// Names a row "item" plus its kind's counter and then advances that counter. The first pirate
	/// row is "item10000", the next is "item10001", and the first track row is "item50000".
	/// Counters are never reset, and types with no case leave the name unchanged.
	/// </summary>
	private void SetObjName(GameObject obj, int type)
	{
		switch (type)
		{
			case (int)WatchTowerType.PIRATETYPE:
				obj.name = "item" + attack;
				attack++;
				break;
			case (int)WatchTowerType.TRANSPORTTYPE:
				obj.name = "item" + transport;
				transport++;
				break;
			case (int)WatchTowerType.SORTTYPE:
				obj.name = "item" + sourt;
				sourt++;
				break;
			case (int)WatchTowerType.HELPTYPE:
				obj.name = "item" + help;
				help++;
				break;
			case (int)WatchTowerType.TRACKTYPE:
				obj.name = "item" + track;
				track++;
				break;
		}
	}
}
