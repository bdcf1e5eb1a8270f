/*
 * Builds the event history list from an S2CEventRecords reply, using a pool of ActivityHistroyItem
 * rows under RanktableOb. InitHistroyDetail hides every child to free the pool. For each record it
 * then adds one title row and, through ShowHistroy, one row per ranker. GetFreeList reuses hidden
 * rows before creating new ones from the prefab loaded in Awake, and a running index names each
 * row in the order it was added. The table and the scroll view are reset once all rows are placed.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

//活动历史纪录
public class ActivityHistroyDetai : ComponentBase
{
	public UILabel title;
	public GameObject RanktableOb;
	private GameObject histroyItem;
	private int curEventObjType;
	private int index = 0;
	private List<ActivityHistroyItem> totalList = new List<ActivityHistroyItem>();
	void Awake()
	{
		histroyItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyItem");
	}
	// Use this for initialization
	void Start()
	{
		
	}
	
	public void InitHistroyDetail(int eventType, S2CEventRecords info)
	{
		curEventObjType = eventType;
		// index runs across all records, titles and rankers alike, so names are unique within one
		// call; for example, "histroy0" is the first title and "histroy1" to "histroy3" are its
		// three rankers.
		index = 0;
		
		for (int i = 0; i < RanktableOb.transform.childCount; i++)
		{
			RanktableOb.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		for (int i = 0; i < info.record.Count; i++)
		{
			ActivityHistroyItem histroyTitle = GetFreeList();
			histroyTitle.gameObject.name = "histroy" + index;
			
			ExlRow eventinfoLine = ExlField_EventInfo.GetEventInfoLine(info.record[i].activity_type, info.record[i].event_type);
			GameDebug.Log("info.record[i].activity_type,"+info.record[i].activity_type +",  info.record[i].event_type"+info.record[i].event_type,"MyDebug=");
			string name = string.Empty;
			
			// With no matching EventInfo row, the title shows an empty name.
			if(eventinfoLine != null)
			{
				name = ExlDataMgr.GetTranslation(eventinfoLine.GetRowField(ExlField_EventInfo.Name).ToString());
			}
			
			histroyTitle.InitHistroyTitle(name , info.record[i].event_time);
			index++;
			ShowHistroy(info.record[i]);
		}
		
		RanktableOb.GetComponent<UITable>().RepositionLate();
		RanktableOb.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	//初始化历史排行
	private void ShowHistroy(S2CEventRecord record)
	{
		// rank restarts at 1 for each record and follows the order of record.ranking.
		int rank = 1;
		
		switch(curEventObjType)
		{
		case (int)objType.player:
		{
			foreach (PBRanker item in record.ranking)
			{
				ActivityHistroyItem histroyItem = GetFreeList();
				histroyItem.gameObject.name = "histroy" + index; 
				histroyItem.InitHistroyItem(rank, item, curEventObjType);
				index++;
				rank++;
			}
			break;
		}
		case (int)objType.city:
		{
			foreach (PBRanker item in record.ranking)
			{
				ActivityHistroyItem histroyItem = GetFreeList();
				histroyItem.gameObject.name = "histroy" + index; 
				histroyItem.InitHistroyItem(rank, item, curEventObjType);
				index++;
				rank++;
			}
			break;
		}
		case (int)objType.union:
		{
			foreach (PBRanker item in record.ranking)
			{
				ActivityHistroyItem histroyItem = GetFreeList();
				histroyItem.gameObject.name = "histroy" + index; 
				histroyItem.InitHistroyItem(rank, item, curEventObjType);
				index++;
				rank++;
			}
			break;
		}
		// Store records and any unlisted object type add no ranking rows, leaving only their
		// title.
		case (int)objType.store:
			break;
		}
	}
	
	/// <summary>
	/// 获取一个空闲的Item
	/// </summary>
	/// <returns></returns>
	private ActivityHistroyItem GetFreeList()
	{
		for ( int i = 0; i < totalList.Count; i++ )
		{
			// An item counts as free when its object is inactive, which InitHistroyDetail ensures
			// for all children before refilling.
			if ( totalList[i] != null && totalList[i].gameObject.activeSelf == false )
			{
				totalList[i].gameObject.SetActive(true); 
				return totalList[i];
			}
		}
		
		GameObject itemObject = NGUITools.AddChild(RanktableOb, histroyItem);
		ActivityHistroyItem ActivityHistroyItem = itemObject.GetComponent<ActivityHistroyItem>();
		totalList.Add(ActivityHistroyItem);
		
		return ActivityHistroyItem;
	}
	
}
