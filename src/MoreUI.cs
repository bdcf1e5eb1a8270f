/*
 * Builds the grid of function buttons on the More screen from the More table. Awake sets the title
 * and fills a static map from building type to prefab name. Start calls InitItem, which filters
 * rows by ShowType, orders them by Sort and lays them out RowLength per row line inside the table.
 * RefreshTable then repositions the table and scroll view 0.2 s later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoreUI : ComponentBase
{
	public UITable table;
	public UIScrollView PanelScrollView;
	public int RowLength = 4;
	private int x = -234;
	private int y = 20;
	private int index = 10;
	/// <summary>
	/// Rebuilt on each Awake; only buildings with a non-empty Prefabs field are entered, and a
	/// repeated BuildingID would make Add throw.
	/// </summary>
	public static Dictionary<BuildingType, string> cityBuildingDict;
	private void Awake()
	{
		base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3300), 0, false);
		MoreUI.cityBuildingDict = new Dictionary<BuildingType, string>();
		for (int i = 0; i < ExlDataMgr.Building.GetRowCount(); i++)
		{
			ExlRow rowByIndex = ExlDataMgr.Building.GetRowByIndex(i);
			int value = int.Parse(rowByIndex.GetRowField(ExlField_Building.BuildingID).ToString());
			string text = (string)rowByIndex.GetRowField(ExlField_Building.Prefabs);
			if (!string.IsNullOrEmpty(text))
			{
				MoreUI.cityBuildingDict.Add((BuildingType)value, text);
			}
		}
	}
	private void Start()
	{
		this.InitItem();
	}
	private void OnEnable()
	{
		base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3300), 0, false);
	}
	private void InitItem()
	{
		GameObject gameObject = GameAssetCache.LoadPrefab("Prefabs/More/MoreRowLine", false, true, true) as GameObject;
		GameObject gameObject2 = GameAssetCache.LoadPrefab("Prefabs/More/FunctionItem", false, true, true) as GameObject;
		List<ExlRow> rows = new List<ExlRow>();
		int num = 1;
		num = 2;
		GameDebug.Log("============== MoreUI  ShowType===========" + num, "MyDebug=");
		for (int i = 0; i < ExlDataMgr.More.GetRowCount(); i++)
		{
			ExlRow rowByIndex = ExlDataMgr.More.GetRowByIndex(i);
			if (rowByIndex != null)
			{
				// Accepts ShowType 1 and num, which is 2 at this point.
				if ((int)rowByIndex.GetRowField(ExlField_More.ShowType) == 1 || (int)rowByIndex.GetRowField(ExlField_More.ShowType) == num)
				{
					rows.Add(ExlDataMgr.More.GetRowByIndex(i));
				}
			}
		}
		List<ExlRow> list = new List<ExlRow>();
		list = this.SortBySortID(rows);
		// Ceiling division: 10 rows with RowLength 4 give 10 / 4 + 1 = 3 row lines, the last
		// holding 2 items.
		int num2 = (list.Count % this.RowLength != 0) ? (list.Count / this.RowLength + 1) : (list.Count / this.RowLength);
		for (int j = 0; j < num2; j++)
		{
			GameObject gameObject3 = NGUITools.AddChild(this.table.gameObject, gameObject);
			this.SetRowName(gameObject3);
			// Each row line restarts at x = -234; SetPostion adds 156 per item, giving -234, -78,
			// 78 and 234 for four items.
			this.x = -234;
			this.y = 20;
			for (int k = 0; k < this.RowLength; k++)
			{
				// Items are taken from the front of the sorted list, so once it is empty the last
				// row's remaining slots stay blank.
				if (list.Count != 0 && list[0] != null)
				{
					this.SetPostion(NGUITools.AddChild(gameObject3, gameObject2)).GetComponent<SetItemValue>().Init(list[0]);
					list.RemoveAt(0);
				}
			}
		}
		// Invoked by name, so the string must match the RefreshTable method.
		base.Invoke("RefreshTable", 0.2f);
	}
	private void RefreshTable()
	{
		this.table.Reposition();
		this.PanelScrollView.RestrictWithinBounds(true);
		this.PanelScrollView.ResetClipping();
	}
	private List<ExlRow> SortBySortID(List<ExlRow> rows)
	{
		List<ExlRow> list = new List<ExlRow>();
		// Sort is parsed as an integer through ToString; a non-numeric value throws, and rows with
		// equal Sort keep their filtered order because OrderBy is stable.
		IEnumerable<ExlRow> enumerable = from item in rows
		orderby int.Parse(item.GetRowField(ExlField_More.Sort).ToString())
		select item;
		foreach (ExlRow current in enumerable)
		{
			list.Add(current);
		}
		return list;
	}
	private GameObject SetPostion(GameObject obj)
	{
		obj.transform.localPosition = new Vector3((float)this.x, (float)this.y);
		this.x += 156;
		return obj;
	}
	private void SetRowName(GameObject obj)
	{
		// The counter starts at 10 and is never reset, so names run row10, row11 and onward.
		obj.name = "row" + this.index;
		this.index++;
	}
}
