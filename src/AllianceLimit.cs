/*
 * Builds the alliance management grid from the AllianceLimit table. A table row is shown when its
 * show_2 is 1 and the value for the player's rank is positive. Cells are laid out in rows of
 * MaxLineCount. Each cell's button calls one of this object's Click methods by name. While
 * enabled, the panel listens for disband, leave and rank-change events. It rebuilds the grid when
 * the player's own rank changes and closes panels when the alliance is left or disbanded.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceLimit : ComponentBase
{
	public GameObject ALimitParents;
	private GameObject AllianceLimitPrefab;
	private GameObject AllianceRowPrefab;
	public int MaxLineCount = 4;
	
	/// <summary>
	/// x and y are reset at the start of each grid row. index names rows starting at "row10" and is
	/// never reset, so names keep increasing across rebuilds.
	/// </summary>
	private int x = -220;
	private int y = 27;
	private int index = 10;
	private AllianceManageMember manageMember;
	private AllianceLeaveOrDismissB dismiss;
	
	void Awake()
	{
		gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000119));
		AllianceLimitPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceLimitList") as GameObject;
		AllianceRowPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageRowLine") as GameObject;
	}
	
	void OnEnable()
	{
		Game.Instance.AllianceDisMiss += AllianceDisMiss;
		Game.Instance.AllianceLeave += AllianceLeaver;
		Game.Instance.AllianceChangeRank += ReFreshList;
		InitAllianceLimit();
	}
	
	void OnDisable()
	{
		Game.Instance.AllianceChangeRank -= ReFreshList;
		Game.Instance.AllianceDisMiss -= AllianceDisMiss;
		Game.Instance.AllianceLeave -= AllianceLeaver;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Leaving closes both windows and UI panels. Disbanding closes only UI panels.
	/// </summary>
	void AllianceLeaver()
	{
		WorldUIMain.Instance.CloseAllWindows();
		WorldUIMain.Instance.CloseAllUIPanel();
	}
	
	void AllianceDisMiss()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
	}
	
	/// <summary>
	/// Finds the player's own member entry and returns the table value for that 1-based row index
	/// and the member's rank. Returns -1 if the player is not in the member list.
	/// </summary>
	private int AllianceRankLevel(int index)
	{
		foreach(PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
		{
			if (member.role_id == Game.Instance.ClientRoleInfo.role_id)
			{
				int rank = member.rank;
				int require = ExlField_AllianceLimit.GetAllianceLimitRank(index, rank);
				return require;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Rebuilds only when one of the changes is for the local role, and stops at the first match.
	/// </summary>
	void ReFreshList(List<net_pb.S2CAllianceRankChange> changeRank)
	{
		foreach(net_pb.S2CAllianceRankChange character in changeRank)
		{
			if (character.role_id.Equals(Game.Instance.ClientRoleInfo.role_id))
			{
				if (ALimitParents != null)
				{
					InitAllianceLimit();
				}
				break;
			}
		}
	}

	void InitAllianceLimit()
	{
		// Old rows are removed before the grid is rebuilt.
		NGUITools.ClearChildren(ALimitParents.transform);
		GameObject row;
		List<ExlRow> rows = new List<ExlRow>();
		for (int i = 0; i < ExlDataMgr.AllianceLimit.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.AllianceLimit.GetRowByIndex(i);
			if (line != null && (int)line.GetRowField(ExlField_AllianceLimit.show_2) == 1 && AllianceRankLevel(i + 1) > 0)
			{
				rows.Add(ExlDataMgr.AllianceLimit.GetRowByIndex(i));
			}
		}
		
		// Ceiling division. With 10 entries and 4 per row, 10 % 4 = 2, so 10/4 + 1 = 3 rows
		// holding 4, 4 and 2 cells.
		int hang = rows.Count % MaxLineCount != 0 ? rows.Count / MaxLineCount + 1 : rows.Count / MaxLineCount;
		for (int j = 0; j < hang; j++)
		{
			row = NGUITools.AddChild(ALimitParents, AllianceRowPrefab);
			SetRowName(row);
			x = -220;
			y = 27;
			for (int i = 0; i < MaxLineCount; i++)
			{
				// Entries are taken from the front of the list. Once it is empty, the remaining
				// slots of the last row stay blank.
				if (rows.Count != 0 && rows[0] != null)
				{
					SetPostion(NGUITools.AddChild(row, AllianceLimitPrefab)).GetComponent<AllianceLimitList>().InitAllianceLimitList(rows[0], gameObject);
					rows.RemoveAt(0);
				}
			}
		}
		
		// RefreshTable repositions the table 0.1 seconds later instead of immediately.
		Invoke("RefreshTable", 0.1f);
	}
	
	void RefreshTable()
	{
		ALimitParents.GetComponent<UITable>().Reposition();
	}
	
	/// <summary>
	/// Cells step 144 to the right from -220 at a fixed y of 27. Four cells sit at -220, -76, 68
	/// and 212.
	/// </summary>
	GameObject SetPostion(GameObject obj)
	{
		obj.transform.localPosition = new Vector3(x, y);
		x += 144;
		return obj;
	}
	
	void SetRowName(GameObject obj)
	{
		obj.name = "row" + index; 
		index++;
	}
	
	void ClickViewPerTotal()
	{
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceViewPerTotal");
		AllianceViewPerTotal vpt = (AllianceViewPerTotal)cb;
		vpt.InitViewPer();
	}
	
	void ClickAllianceGiftBtn()
	{
		WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceGifts", (int)ClosePanelEnum.HideBottomPanel);
	}
	
	void ClickChangeColor()
	{
		WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceChangeColor", (int)ClosePanelEnum.HideBottomPanel);
	}
	
	void ClickDescriptionBtn()
	{
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceDescription");
	}
	
	void ClickManageApplicants()
	{
		WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageApplicants", (int)ClosePanelEnum.HideBottomPanel);
	}
	
	void ClickManageInvite()
	{
		WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageInvite", (int)ClosePanelEnum.HideBottomPanel);
	}
	
	
	void ClickBlackManage()
	{
		WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceBlackManage", (int)ClosePanelEnum.HideBottomPanel);
	}
	
	/// <summary>
	/// Keeps the opened member panel in manageMember. The callers pass 2 (transfer), 1 (up), 0
	/// (down) and -1 (delete).
	/// </summary>
	void CreatManageMemberObj()
	{
        ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageMember", (int)ClosePanelEnum.HideBottomPanel);
        if (cb == null)
        {
            return;
        }
        manageMember = (AllianceManageMember)cb;
	}
	
	void ClickTransterLeader()
	{
		CreatManageMemberObj();
		manageMember.InitAllianceManageMember(2);
	}
	
	void ClickUpRoleRank()
	{
		CreatManageMemberObj();
		manageMember.InitAllianceManageMember(1);
	}
	
	void ClickDownRoleRank()
	{
		CreatManageMemberObj();
		manageMember.InitAllianceManageMember(0);
	}
	
	void ClickDeleteRole()
	{
		CreatManageMemberObj();
		manageMember.InitAllianceManageMember(-1);
	}
	
	void ClickChangeNameBtn()
	{
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceChangeName");
	}
	
	void ClickChangeRecruitBtn()
	{
		WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceOpenRecruitment", (int)ClosePanelEnum.HideBottomPanel);
	}
	
	/// <summary>
	/// UIButtonMessage passes the clicked cell as go.
	/// </summary>
	void ClickChangeSignBtn(GameObject go)
	{
		int curLimitId = 0;
		if(go != null)
		{
			curLimitId = go.GetComponent<AllianceLimitList>().LimitId;
		}

		ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSelectIcon");
        AllianceSelectIcon obj = (AllianceSelectIcon)cb;
		// Opens the icon selector with this object and 1.
		obj.InitAIcon(gameObject, 1);
	}
	
	
	void CreatLeaveOrDismissObj()
	{
		WorldUIMain.Instance.CloseWindowsBase();
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceLeaveOrDismissB");
        dismiss = (AllianceLeaveOrDismissB)cb;
	}
	
	bool CheckPlayerOutAlliance()
	{
		return false;
	}
	
	/// <summary>
	/// Returns false only when the sole member is the player. Example: one member who is the player
	/// gives false, so disbanding may go ahead. Three members, or an empty list, gives true.
	/// </summary>
	bool CheckAllanceInOther()
	{
		if (Game.AlliancesMgr.AllianceInfo.members.Count == 1)
		{
			if (Game.AlliancesMgr.AllianceInfo.members[0].role_id == Game.Instance.ClientRoleInfo.role_id)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// If other members remain, message -11125 is shown instead of the disband dialog.
	/// </summary>
	void ClickDismissBtn()
	{
		if(CheckAllanceInOther())
		{
			MessageTotalMgr.Instance.PushMessage(-11125);
		}
		else
		{
			CreatLeaveOrDismissObj();
			dismiss.Type = 1;
			dismiss.CreateDisbandAlliance();
		}
	}
	
	/// <summary>
	/// Leaving is offered without a membership check and uses Type 0.
	/// </summary>
	void ClickLeaveBtn()
	{
		CreatLeaveOrDismissObj();
		dismiss.Type = 0;
		dismiss.CreateLeaveAlliance();
	}
}
