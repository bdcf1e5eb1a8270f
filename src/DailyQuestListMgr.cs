/*
 * Shows one of three mission lists from Game.QuestMgr as a scrollable table of quest items, with a
 * countdown to the next list refresh. InitByType picks the list by type code (2, 3 or 4), and
 * InitWithType rebuilds the grid by grouping items by state. While the panel is enabled, four Game
 * events each rebuild the current type. Re-enabling the panel also rebuilds it once the first
 * InitByType has run. The refresh button and the info button branch on the same type code.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class DailyQuestListMgr : MonoBehaviour
{
	public GameObject grid;

	public UILabel timeLabel1;

	public UILabel timeLabel2;

	public GameObject TopObj;

	public GameObject centerObj;

	private List<S2CDailyMissionInfo> mList;

	private int mType;

	private bool hasInit;

	private Dictionary<int, QuestItemMgr> itemList = new Dictionary<int, QuestItemMgr>();

	private int index = 100;

	/// <summary>
	/// SetItem appends every item it creates, and nothing here removes them. After a rebuild the
	/// list still holds the destroyed items, which CheckQueueTimer skips through their null
	/// comparison.
	/// </summary>
	private List<GameObject> DailyQuestList = new List<GameObject>();

	private void Awake()
	{
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
		CommonUITitleSmall component = NGUITools.AddChild(base.gameObject, original).GetComponent<CommonUITitleSmall>();
		component.Init(ExlDataMgr.GetText(2300), 0, false);
	}

	private void Start()
	{
	}

	/// <summary>
	/// First-time setup builds the list and forces an immediate table layout plus a late scroll
	/// view reposition. It then marks the view as initialised, so later rebuilds lay themselves
	/// out.
	/// </summary>
	public void InitByType(int type)
	{
		this.mType = type;
		this.InitWithType(this.mType);
		this.grid.GetComponent<UITable>().Reposition();
		this.grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
		this.hasInit = true;
	}

	public void InitWithType(int type)
	{
		this.mType = type;
		// Types 2, 4 and 3 pick the daily, alliance and VIP lists. Any other value keeps whatever
		// list was selected before.
		if (type == 2)
		{
			this.mList = Game.QuestMgr.dailyMissionList;
		}
		if (type == 4)
		{
			this.mList = Game.QuestMgr.AllianceMissionList;
		}
		if (type == 3)
		{
			this.mList = Game.QuestMgr.VIPMissionList;
		}
		this.Init(this.mList);
	}

	private void Init(S2CDailyMission mission)
	{
		this.Init(mission.info);
	}

	private void SetItemName(GameObject go)
	{
		go.name = "Item" + this.index;
		this.index++;
	}

	private void SetItem(GameObject prefab, S2CDailyMissionInfo info)
	{
		QuestItemMgr component = NGUITools.AddChild(this.grid, prefab).GetComponent<QuestItemMgr>();
		component.Init(info);
		this.DailyQuestList.Add(component.gameObject);
		this.SetItemName(component.gameObject);
	}

	private void SetItemByType(DailyQuestState type, GameObject prefab, List<S2CDailyMissionInfo> list)
	{
		foreach (S2CDailyMissionInfo current in list)
		{
			// The state is compared as an int with the enum value, so a mission whose state is
			// none of Finished, Doing or Common gets no item.
			if (current.state == (int)type)
			{
				this.SetItem(prefab, current);
			}
		}
		this.grid.GetComponent<UITable>().RepositionLate();
	}

	private QuestItemMgr GetQuestItemMgr(GameObject prefab)
	{
		if (this.itemList.ContainsKey(this.index))
		{
			return this.itemList[this.index];
		}
		QuestItemMgr component = NGUITools.AddChild(this.grid, prefab).GetComponent<QuestItemMgr>();
		this.itemList.Add(this.index, component);
		return component;
	}

	private void Init(List<S2CDailyMissionInfo> list)
	{
		GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/DailyQuestItem", false, true, true);
		NGUITools.ClearChildren(this.grid.transform, true);
		this.index = 100;
		// Three passes over the same list put finished missions first, then missions in progress,
		// then the rest. For example, states [Common, Finished, Doing] yield items in the order
		// Finished, Doing, Common.
		this.SetItemByType(DailyQuestState.Finished, prefab, list);
		this.SetItemByType(DailyQuestState.Doing, prefab, list);
		this.SetItemByType(DailyQuestState.Common, prefab, list);
		// The count includes missions that got no item, so a list holding only such missions still
		// hides the empty-state object.
		if (list.Count > 0)
		{
			this.centerObj.SetActive(false);
			this.TopObj.SetActive(true);
		}
		else
		{
			this.centerObj.SetActive(true);
			this.TopObj.SetActive(false);
		}
		// Before the first InitByType, layout is left to InitByType itself. After it, each rebuild
		// lays out the table at once and resets the scroll view position.
		if (this.hasInit)
		{
			this.grid.GetComponent<UITable>().Reposition();
			this.grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
	}

	private void CheckQueueTimer(S2CDailyMissionInfo info)
	{
		foreach (GameObject current in this.DailyQuestList)
		{
			if (current != null)
			{
				if (current.GetComponent<QuestItemMgr>().QuestId == info.id)
				{
					current.GetComponent<QuestItemMgr>().QueueTimeState(info);
				}
			}
		}
		this.grid.GetComponent<UITable>().Reposition();
		this.grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	private void OnEnable()
	{
		Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate(this.HandleQueueTimeUpdate);
		Singleton<Game>.Instance.DailyMissionEvt += new Game.OnS2CDailyMission(this.Inited);
		Singleton<Game>.Instance.RefreshMissionEvt += new Game.OnS2CRefreshMission(this.HandleRefreshMissionEvt);
		Singleton<Game>.Instance.DailyMissionRespEvt += new Game.OnS2CDailyMissionResp(this.HandleDailyMissionRespEvt);
		// Events raised while the panel was disabled were not received, so the list is rebuilt on
		// return.
		if (this.hasInit)
		{
			this.InitWithType(this.mType);
		}
	}

	private void HandleDailyMissionRespEvt(S2CDailyMissionInfo info)
	{
		this.InitWithType(this.mType);
	}

	private void HandleRefreshMissionEvt(S2CRefreshMission info)
	{
		this.InitWithType(this.mType);
	}

	private void Inited(S2CDailyMission mission)
	{
		this.InitWithType(this.mType);
	}

	private void HandleQueueTimeUpdate(PBQueueTimeInfo qInfo)
	{
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(this.HandleQueueTimeUpdate);
		Singleton<Game>.Instance.DailyMissionEvt -= new Game.OnS2CDailyMission(this.Inited);
		Singleton<Game>.Instance.RefreshMissionEvt -= new Game.OnS2CRefreshMission(this.HandleRefreshMissionEvt);
		Singleton<Game>.Instance.DailyMissionRespEvt -= new Game.OnS2CDailyMissionResp(this.HandleDailyMissionRespEvt);
	}

	private void Update()
	{
		// Server time is in milliseconds, so dividing by 1000 gives seconds to subtract from
		// RefreshTime. For example, RefreshTime 1000500 at server time 1000000000 ms leaves 500
		// seconds. The value is recomputed every frame but written only to active labels.
		int remainingSeconds = Game.QuestMgr.RefreshTime - (int)(Game.GetServerTimeSeconds() / 1000L);
		if (this.timeLabel1.gameObject.activeSelf)
		{
			this.timeLabel1.text = DateTimeExtend.ToHourMinuteSecondString(remainingSeconds);
		}
		if (this.timeLabel2.gameObject.activeSelf)
		{
			this.timeLabel2.text = DateTimeExtend.ToHourMinuteSecondString(remainingSeconds);
		}
	}

	public void OnChangeBtnClick()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
		if (componentBase == null)
		{
			return;
		}
		ItemSingle itemSingle = (ItemSingle)componentBase;
		int itemModelId = 0;
		// Type 2 uses item model 15 and type 4 uses 16. Type 3, or any other type, falls through
		// to 17.
		if (this.mType == 2)
		{
			itemModelId = 15;
		}
		else if (this.mType == 4)
		{
			itemModelId = 16;
		}
		else
		{
			itemModelId = 17;
		}
		itemSingle.InitItemSingle(itemModelId, new ItemSingle.ItemUseFunction(this.UserItem), null, "Use Item", 0, "Target");
	}

	private void UserItem(object msg)
	{
		GameSendMsg.C2SDailyMissionRefresh(1, this.mType);
	}

	private void OnMoreInfo()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Quest/QuestInformation", 0);
		if (componentBase == null)
		{
			return;
		}
		QuestInformation questInformation = (QuestInformation)componentBase;
		// Each type shows its own three text entries. A type other than 2, 3 or 4 opens the window
		// without initialising it.
		if (this.mType == 2)
		{
			questInformation.Init(ExlDataMgr.GetText(2323), ExlDataMgr.GetText(2326), ExlDataMgr.GetText(2329));
		}
		if (this.mType == 4)
		{
			questInformation.Init(ExlDataMgr.GetText(2324), ExlDataMgr.GetText(2327), ExlDataMgr.GetText(2330));
		}
		if (this.mType == 3)
		{
			questInformation.Init(ExlDataMgr.GetText(2325), ExlDataMgr.GetText(2328), ExlDataMgr.GetText(2331));
		}
	}
}
