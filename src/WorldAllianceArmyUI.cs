/*
 * Shows the forces defending a point and lets the player send reinforcements.
 * InitWorldAllianceArmy stores the target's ids, computes the ship capacity and fills in the
 * location. The list rows are built only when Game raises EmbassyReinforcesSuccess while the panel
 * is enabled, which calls PlayerReinforcesSuccess. Every row is a clone of one prefab: a fixed
 * defender row, a fixed prepare row, and a pool in rallylist that is hidden and reused on each
 * rebuild. The reinforce button starts disabled and is enabled by AddDefenceForces; ClickReinForce
 * passes the stored Defencer, MarchInfo and ids to WorldSupportArmyUI.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldAllianceArmyUI : ComponentBase
{
	public UILabel Name;
	public UILabel Location;
	public GameObject AllianceWarListParent;
	public UIScrollView SV;
	public UILabel RallyCountLab;
	public UIButton ReinForceBtn;
	public UILabel ReinForceBtnLabel;
	/// <summary>
	/// Row template loaded once in Awake and cloned with NGUITools.AddChild for every row.
	/// </summary>
	GameObject EmbassyListPerfab;
	private long RoleId;
	private long UserID;
	PBPoint Point = new PBPoint();
	S2CDefendWarshipFormation Defencer;
    GameObject DefenderObj;
    GameObject DefenderPrePareObj;
    /// <summary>
    /// Last march list received; ClickReinForce forwards it to WorldSupportArmyUI.
    /// </summary>
    List<PBMarchInfo> MarchInfo = new List<PBMarchInfo>();

	/// <summary>
	/// Pool of support-march rows; an inactive entry is free for GetFreeList to reuse.
	/// </summary>
	List<HallRallyItemList> rallylist = new List<HallRallyItemList>();

	int JoinRallyCount = 0;
	int AllArmy = 0;
	/// <summary>
	/// NGUI colour tags opened in the count label and closed again by "[-]".
	/// </summary>
	string Blue = "[0F87DA]";
	string Green = "[45F72E]";

	S2CDefendWarshipFormation currDefencer;

	void Awake()
	{
		// The button stays disabled until AddDefenceForces enables it, so it cannot be pressed
		// before a defender is known.
		SetBtnFalse();
		EmbassyListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/HallRallyItemList", false, true, true);
	}

	public void InitWorldAllianceArmy(long roleid, long userid, string name, S2CDefendWarshipFormation defencer)
	{
		RoleId = roleid;
		UserID = userid;
		Name.text = name;
		currDefencer = defencer;
		AddDefenceForces(currDefencer);
	}

	void Start()
	{
	}

	void OnEnable()
	{
		// Subscribed only while enabled; OnDisable removes the same handler so the Game singleton
		// stops calling a hidden panel.
		Singleton<Game>.Instance.EmbassyReinforcesSuccess += PlayerReinforcesSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.EmbassyReinforcesSuccess -= PlayerReinforcesSuccess;
	}

	void ClearTransform()
    {
        // Rows are hidden rather than destroyed, so the next rebuild can reactivate the same
        // objects.
        if (DefenderObj != null)
        {
            DefenderObj.SetActive(false);
        }

        if (DefenderPrePareObj != null)
        {
            DefenderPrePareObj.SetActive(false);
        }

        foreach (var info in rallylist)
        {
            info.gameObject.SetActive(false);
        }
	}

	void AddDefenceForces(S2CDefendWarshipFormation Defencer)
	{
		ReinForceBtn.isEnabled = true;
		ReinForceBtnLabel.color = Color.white;

		this.Defencer = Defencer;
		// Capacity is the command value plus buffer 119, scaled by buffer 54 in ten-thousandths,
		// then multiplied by 6, all in integer math. For example, 100 + 20 = 120; with buffer 54 =
		// 500 this gives 120 * 10500 / 10000 = 126, and 126 * 6 = 756.
		AllArmy = (ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 119)) * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 54)) / 10000 * 6;
		Point = Defencer.defendPoint;
		WorldUnit unit = World.TransformLandToViewUnit(Point.x, Point.y);
    	// NGUI underline markup around view-unit coordinates converted from the land point.
    	string location = "[u]X:" + unit.x + " Y:" + unit.y + "[/u]";
		Location.text = location;
		// With no reinforce capacity left, the button is disabled again and message -120034 is
		// pushed.
		if (Defencer.reinforceCapacity == 0)
		{
			SetBtnFalse();
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120034, false);
		}
	}
    
	void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
	{
		this.MarchInfo = MarchInfo;
		int index = 0;
		// Every row is hidden first, even when Defencer is null, so stale rows never survive a
		// rebuild; the rows needed below are reactivated.
		ClearTransform();
		if (Defencer == null) return;
        if (DefenderObj == null)
        {
            DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
        }
        else
        {
            DefenderObj.SetActive(true);
        }

		// Rows are named by position: defender 0, prepare 1, and marches from 2 upward.
		ResetItemName(DefenderObj, index);
		index++;
        HallRallyItemList DeList = DefenderObj.GetComponent<HallRallyItemList>();
        DeList.InitDefender(Defencer);

		if (DefenderPrePareObj == null)
		{
			DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
		}
		else
		{
			DefenderPrePareObj.SetActive(true);
		}
		ResetItemName(DefenderPrePareObj, index);
		index++;
		HallRallyItemList PreList = DefenderPrePareObj.GetComponent<HallRallyItemList>();
		PreList.InitPrepare(Defencer);

		foreach (var item in MarchInfo)
		{
			// An inactive pooled row is reused; only when none is free is a new one created and
			// added to the pool.
			HallRallyItemList ReList = GetFreeList();
			if (ReList == null)
            {
                GameObject add = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
				ResetItemName(add, index);
				index++;
                ReList = add.GetComponent<HallRallyItemList>();
                rallylist.Add(ReList);
            }
            else
            {
                ResetItemName(ReList.gameObject, index);
				index++;
            }
			ReList.InitSupportedMarch(item);
			// A march owned by the client's own role disables the reinforce button.
			if (item.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				SetBtnFalse();
			}
        }

		SetAllNumLabel();

		// Both the table and the scroll view are repositioned after the set of rows changes.
		AllianceWarListParent.GetComponent<UITable>().RepositionLate();
		SV.RepositionLate();
	}
    
    void SetBtnFalse()
    {
        ReinForceBtn.isEnabled = false;
		ReinForceBtnLabel.color = Color.gray;
    }

    HallRallyItemList GetFreeList()
    {
        // Returns the first inactive pooled row, already reactivated, or null when every pooled
        // row is in use.
        foreach (var item in rallylist)
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        return null;
    }

	void SetAllNumLabel()
	{
		// num1 counts the defender row plus active rows with ContainAC; every other active row
		// adds to JoinRallyCount.
		int num1 = 0;
		JoinRallyCount = 0;
        if (DefenderObj != null && DefenderObj.activeSelf)
        {
            num1 = DefenderObj.GetComponent<HallRallyItemList>().AllShipsNum;
        }

		foreach (var item in rallylist)
		{
			if (!item.gameObject.activeSelf)
			{
				continue;
			}
			if (item.ContainAC)
            {
                num1 += item.AllShipsNum;
            }
            else
            {
                JoinRallyCount += item.AllShipsNum;
            }
        }

		// Example: num1 300, AllArmy 756 and no joined ships give "300[-]/756"; with 50 joined and
		// reinforceCapacity 20 the text is "300[0F87DA]+50[-]/756[0F87DA]+120".
		if (JoinRallyCount == 0)
	    {
	        RallyCountLab.text = num1.ToString() + "[-]/" + AllArmy.ToString();
        }
	    else
	    {
	        RallyCountLab.text = num1.ToString() + Blue + "+" + JoinRallyCount.ToString() + "[-]/" + AllArmy.ToString() + Blue + "+" + Defencer.reinforceCapacity * 6;
	    }

        // When the prepare row is active, this overwrites the text set above and adds the green
        // PrepareNum against prepareCapacity * 6.
        if (DefenderPrePareObj != null && DefenderPrePareObj.activeSelf)
        {
            if (JoinRallyCount == 0)
            {
                RallyCountLab.text = num1.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-][-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + "[-]";
            }
            else
            {
                RallyCountLab.text = num1.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-]" + Blue + "+" + JoinRallyCount.ToString() + "[-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + "[-]" + Blue + "+" + Defencer.reinforceCapacity * 6;
            }
        }
	}

    private void ResetItemName(GameObject obj, int index)
    {
        // Single digits are zero-padded so names keep two digits: 3 gives HallRallyItemList03 and
        // 12 gives HallRallyItemList12, so name order matches index order below 100.
        if (index < 10)
        {
            obj.name = "HallRallyItemList0" + index;
        }
        else
        {
            obj.name = "HallRallyItemList" + index;
        }
    }

    public void ClickPosition()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        // Outside the world scene, the scene is switched first; then the view goes to the stored
        // land point.
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        World.Instance.GotoPositionByLand(Point.x, Point.y);
	}

	public void ClickReinForce()
	{
		// Without an unlocked ArtiDock, a one-button message with text 3937 and CenterCityUI is
		// shown instead of opening the support window.
		if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
		{
	        MessageCase mcase = new MessageCase();
			mcase.ShowSingleBtn(ExlDataMgr.GetText(3937), WorldUIMain.Instance.CenterCityUI);
			return;
		}
		var reinForce = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmyUI");
		if (null == reinForce)
			return;
		(reinForce as WorldSupportArmyUI).InitSupportArmyUI(Defencer, MarchInfo, Name.text, RoleId, UserID, Point);
	}

	public void CloseUIWindow()
	{
		// Resets the ship help flag before closing.
		Singleton<Game>.Instance.IsClickShipHelpBtn = false;
		WorldUIMain.Instance.CloseUIWindow();
	}
}
