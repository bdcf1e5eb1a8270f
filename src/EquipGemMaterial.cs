/*
 * Builds the gem and material inventory panels of a forge screen and switches between them. Awake
 * adds the shared title bar, loads the two cell prefabs and fills the gem grid at once, so the gem
 * panel shows first. The material grid is filled only on the first ClickMaterial; later clicks,
 * like ClickGem, just swap which panel is active. Each fill copies the current list from
 * Game.EquipmentMgr, sorts it, and lays out one cell per item on a four-column grid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class EquipGemMaterial : MonoBehaviour {

	public GameObject MaterialAllList;//宝石材料总列表
	public GameObject GemAllList;//宝石列表
	
	public GameObject grid;
	static readonly int Height = 150;
	static readonly int Width = 150;

	public GameObject MaterialGrid;

	/// <summary>
	/// Cell prefabs are loaded in Awake before Init runs, because Init and GetMaterialInfo
	/// instantiate every cell from them.
	/// </summary>
	private GameObject GeListStr;
	private GameObject MaterialListStr;
	List<PBItem> MaterialList = new List<PBItem>();
	List<PBItem> GemList = new List<PBItem> ();

	/// <summary>
	/// The first ClickMaterial sets this, so the material grid is built once and only shown after
	/// that.
	/// </summary>
	private bool RecordState = false;
	
	void Awake () {
		GameObject commonCloseLable = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
		NGUITools.AddChild (gameObject, commonCloseLable).GetComponent<CommonUITitleSmall> ().Init (ExlDataMgr.GetText (3226), ExlField_StrategyId.GetUIToStrategyId ("ForgeUI"), true);

		GeListStr = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GemMaterial/GemList", false, true, true);

		MaterialListStr = (GameObject)GameAssetCache.LoadPrefab("Prefabs/GemMaterial/MaterialList", false, true, true);

		Init ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//初始化宝石列表
	void Init() 
	{
		int i = 0;
		MaterialAllList.SetActive(false);
		GemAllList.SetActive(true);
		// Old cells are cleared and the list is refilled, so a second call rebuilds the grid
		// instead of appending to it.
		NGUITools.ClearChildren(grid.transform, false);
		if(GemList.Count != 0)
		{
			GemList.Clear();
		}
		foreach(var MLoneJust in Game.EquipmentMgr.EquipmentGemList)
		{
			GemList.Add(MLoneJust);
		}
		GemList.Sort (GetGemRank);

		foreach(var MLone in GemList)
		{
			GameObject EquipmentGemList = NGUITools.AddChild(grid, GeListStr);
			// There are four columns 150 apart at x = col*150 - 225, giving -225, -75, 75 and 225.
			// Rows start at y 75 and step down 150, so item 5 sits at (-75, -75).
			EquipmentGemList.transform.localPosition = new Vector3(i%4 * Width - 2 * Width + 75, i/4 * -Height + Height/2 , 0);
			++i;
			GemList m_GemList = EquipmentGemList.GetComponent<GemList>();
			m_GemList.Init(MLone);
		}
	}

	#region 装备材料
	//获取装备材料列表信息
	void GetMaterialInfo()
	{
		int i = 0;
		GemAllList.SetActive(false);
		MaterialAllList.SetActive(true);
		NGUITools.ClearChildren(MaterialGrid.transform, false);
		if(MaterialList.Count != 0)
		{
			MaterialList.Clear();
		}
		foreach(var MLoneJust in Game.EquipmentMgr.EquipmentMakingList)
		{
			MaterialList.Add(MLoneJust);
		}
		MaterialList.Sort (GetSortRank);
		foreach(var MLone in MaterialList)
		{
			GameObject EquipmentMaingList = NGUITools.AddChild(MaterialGrid, MaterialListStr);
			EquipmentMaingList.transform.localPosition = new Vector3(i%4 * Width - 2 * Width + 75, i/4 * -Height + Height/2 , 0);
			++i;
			MaterialList m_MaterialList = EquipmentMaingList.GetComponent<MaterialList>();
			m_MaterialList.Init(MLone);
		}
	}
	//按宝石等级、宝石ID排序
	int GetGemRank(PBItem x, PBItem y)
	{
		ExlData equipGem = ExlDataMgr.Gem;
		
		ExlRow X = equipGem.GetRowById (x.item_id);
		ExlRow Y = equipGem.GetRowById (y.item_id);
		// Comparison for List.Sort: higher gem level comes first, then higher gem ID. For example,
		// level 3 ID 12 comes before level 3 ID 10, and both come before level 2. An item with no
		// Gem row compares equal to anything, so the sort decides its place.
		if (X == null || Y == null) {
			return 0;
		}
		int gemLvX = (int)X.GetRowField (ExlField_EquipGem.GemLv);
		int gemLvY = (int)Y.GetRowField (ExlField_EquipGem.GemLv);

		int gemIdX = (int)X.GetRowField (ExlField_EquipGem.GemID);
		int gemIdY = (int)Y.GetRowField (ExlField_EquipGem.GemID);
		if (gemLvX > gemLvY) {
			return -1;
		} else if (gemLvX < gemLvY) {
			return 1;
		} else if (gemLvX == gemLvY) {
			if (gemIdX > gemIdY) {
				return -1;
			} else if (gemIdX < gemIdY) {
				return 1;
			}
		}
		return 0;
	}

	//按Rank值排序
	int GetSortRank(PBItem x, PBItem y)
	{
		ExlData equipMaterial = ExlDataMgr.Item;
		
		ExlRow X = equipMaterial.GetRowById (x.item_id);
		ExlRow Y = equipMaterial.GetRowById (y.item_id);
		if (X == null || Y == null) {
			return 0;
		}
		// Materials are sorted by descending Rank only. Equal ranks, and items without an Item
		// row, compare as 0.
		int priorityX = (int)X.GetRowField (ExlField_Item.Rank);
		int priorityY = (int)Y.GetRowField (ExlField_Item.Rank);

		int typeX = (int)X.GetRowField (ExlField_Troop.TroopType);
		int typeY = (int)Y.GetRowField (ExlField_Troop.TroopType);

		if (priorityX > priorityY) {
			return -1;
		} else if (priorityX < priorityY) {
			return 1;
		}

		return 0;
	}
	#endregion

	public void ClickGem()
	{
		MaterialAllList.SetActive(false);
		GemAllList.SetActive(true);
	}
	
	public void ClickMaterial()
	{
		if(!RecordState)
		{
			RecordState = true;
			GetMaterialInfo ();
		}
		else
		{
			MaterialAllList.SetActive(true);
			GemAllList.SetActive(false);
		}
	}
}
