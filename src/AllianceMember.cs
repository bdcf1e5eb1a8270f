/*
 * Shows an alliance's members in five rank sections and keeps that view current as the alliance
 * changes. InitMemberList sorts the members passed in into five lists by rank, hides every row
 * under the rank 4 to rank 1 parent tables, and then InitAllianceMember fills the rows again. Rank
 * 5 goes into the single MemberLeader row. Ranks 4 to 1 take rows from per-rank pools, which reuse
 * inactive rows or make new ones from MemberListPrefab. While enabled, the game's member, rank and
 * leader events rebuild the view from the manager's current member list, reusing the last
 * isMyAlliance flag. Each section also has its own open flag, arrow rotation and UIPlayTween.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceMember : ComponentBase
{
	/// <summary>
	/// Single row for rank 5, filled once per rank 5 member, so when several exist the last one in
	/// the list is the one shown.
	/// </summary>
	public AllianceMemberList MemberLeader;

	public GameObject Grid;

	/// <summary>
	/// Table parents for the rank 4 to rank 1 rows; CleanMemberInfo deactivates their children and
	/// the GetFreeTwoList methods add new children here.
	/// </summary>
	public GameObject MemberList4Parents;

	public GameObject MemberList3Parents;

	public GameObject MemberList2Parents;

	public GameObject MemberList1Parents;

	/// <summary>
	/// Show each rank's member count, set on every rebuild even when the count is zero.
	/// </summary>
	public UILabel Rank5NumLabel;

	public UILabel Rank4NumLabel;

	public UILabel Rank3NumLabel;

	public UILabel Rank2NumLabel;

	public UILabel Rank1NumLabel;

	/// <summary>
	/// Each holds the UIPlayTween that Awake caches, so every one of these objects needs that
	/// component.
	/// </summary>
	public GameObject Rank5MoreMember;

	public GameObject Rank4MoreMember;

	public GameObject Rank3MoreMember;

	public GameObject Rank2MoreMember;

	public GameObject Rank1MoreMember;

	/// <summary>
	/// Rotated on z between 0 and -90 degrees over 0.2 seconds as its section toggles.
	/// </summary>
	public UISprite Rank5Arrow;

	public UISprite Rank4Arrow;

	public UISprite Rank3Arrow;

	public UISprite Rank2Arrow;

	public UISprite Rank1Arrow;

	private UIPlayTween uiPlayTween5;

	private UIPlayTween uiPlayTween4;

	private UIPlayTween uiPlayTween3;

	private UIPlayTween uiPlayTween2;

	private UIPlayTween uiPlayTween1;

	/// <summary>
	/// Loaded only while null, so the prefab picked on the first InitMemberList call stays for
	/// later calls, whichever alliance flag they pass.
	/// </summary>
	private GameObject MemberListPrefab;

	/// <summary>
	/// Kept so that event-driven rebuilds and the row setup use the same own-alliance mode as the
	/// last explicit call.
	/// </summary>
	private bool _isMyAlliance;

	/// <summary>
	/// Cleared and refilled on every InitMemberList; ranks outside 1 to 5 end up in none of these
	/// lists.
	/// </summary>
	private List<PBAllianceMember> Rank1 = new List<PBAllianceMember>();

	private List<PBAllianceMember> Rank2 = new List<PBAllianceMember>();

	private List<PBAllianceMember> Rank3 = new List<PBAllianceMember>();

	private List<PBAllianceMember> Rank4 = new List<PBAllianceMember>();

	private List<PBAllianceMember> Rank5 = new List<PBAllianceMember>();

	private GameObject _infomationObj;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	private static AllianceMember _instance;

	private AllianceViewPerTotal ViewPer;

	/// <summary>
	/// True while the matching section is toggled open, with its arrow at -90 degrees; each
	/// OnClickPlayTween method flips it.
	/// </summary>
	private bool isOnClick1;

	private bool isOnClick2;

	private bool isOnClick3;

	private bool isOnClick4;

	private bool isOnClick5;

	/// <summary>
	/// Lets only the first build schedule the automatic opening of the rank 5 section.
	/// </summary>
	private bool isFirst = true;

	/// <summary>
	/// Returns the live list rather than a copy, so callers see it cleared and refilled on each
	/// rebuild.
	/// </summary>
	public List<PBAllianceMember> Rank1List
	{
		get
		{
			return this.Rank1;
		}
	}

	public List<PBAllianceMember> Rank2List
	{
		get
		{
			return this.Rank2;
		}
	}

	public List<PBAllianceMember> Rank3List
	{
		get
		{
			return this.Rank3;
		}
	}

	public List<PBAllianceMember> Rank4List
	{
		get
		{
			return this.Rank4;
		}
	}

	public List<PBAllianceMember> Rank5List
	{
		get
		{
			return this.Rank5;
		}
	}

	public static AllianceMember Instance
	{
		get
		{
			return AllianceMember._instance;
		}
	}

	/// <summary>
	/// Subscribes only while enabled, so the view stops rebuilding while hidden; OnDisable removes
	/// the same handlers.
	/// </summary>
	private void OnEnable()
	{
		Singleton<Game>.Instance.AllianceChangeMember += new Game.OnAllianceChangeMember(this.ChangeMemberNumSuccess);
		Singleton<Game>.Instance.AllianceChangeRank += new Game.OnAllianceChangeRank(this.AllianceChangeRankSuccess);
		Singleton<Game>.Instance.AllianceChangeLeaderSuccess += new Game.OnAllianceChangeLeaderSuccess(this.ChangeLeaderSuccess);
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.AllianceChangeMember -= new Game.OnAllianceChangeMember(this.ChangeMemberNumSuccess);
		Singleton<Game>.Instance.AllianceChangeRank -= new Game.OnAllianceChangeRank(this.AllianceChangeRankSuccess);
		Singleton<Game>.Instance.AllianceChangeLeaderSuccess -= new Game.OnAllianceChangeLeaderSuccess(this.ChangeLeaderSuccess);
	}

	private void Awake()
	{
		AllianceMember._instance = this;
		this.uiPlayTween5 = this.Rank5MoreMember.GetComponent<UIPlayTween>();
		this.uiPlayTween4 = this.Rank4MoreMember.GetComponent<UIPlayTween>();
		this.uiPlayTween3 = this.Rank3MoreMember.GetComponent<UIPlayTween>();
		this.uiPlayTween2 = this.Rank2MoreMember.GetComponent<UIPlayTween>();
		this.uiPlayTween1 = this.Rank1MoreMember.GetComponent<UIPlayTween>();
	}

	/// <summary>
	/// Closes the loading indicator, then rebuilds everything; the id and name arguments are not
	/// read by InitMemberList.
	/// </summary>
	private void ChangeMemberNumSuccess()
	{
		LittleLoading.Close();
		this.InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0L, string.Empty, this._isMyAlliance);
	}

	private void ChangeLeaderSuccess()
	{
		this.InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0L, string.Empty, this._isMyAlliance);
	}

	/// <summary>
	/// Each entry triggers a full rebuild, so a batch of n changes rebuilds n times; the scroll
	/// reset needs a UIScrollView on Grid's parent.
	/// </summary>
	private void AllianceChangeRankSuccess(List<S2CAllianceRankChange> changeRank)
	{
		LittleLoading.Close();
		foreach (S2CAllianceRankChange current in changeRank)
		{
			this.AllianceInfoMemberUpdate(current.role_id);
		}
		this.Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// roleId is not used; the whole list is rebuilt from the manager's members.
	/// </summary>
	private void AllianceInfoMemberUpdate(long roleId)
	{
		this.InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0L, string.Empty, this._isMyAlliance);
	}

	/// <summary>
	/// Both branches sort members by rank the same way. Another alliance's view uses its own row
	/// prefab and hides the leader row when nobody has rank 5. The own-alliance view sets the small
	/// title text first. The id and name parameters are not read.
	/// </summary>
	public void InitMemberList(List<PBAllianceMember> AllianceMemberList, long id = 0L, string name = "", bool isMyAlliance = true)
	{
		this.Rank5.Clear();
		this.Rank4.Clear();
		this.Rank3.Clear();
		this.Rank2.Clear();
		this.Rank1.Clear();
		this._isMyAlliance = isMyAlliance;
		if (!isMyAlliance)
		{
			if (this.MemberListPrefab == null)
			{
				this.MemberListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceMemberListOther", false, true, true) as GameObject;
			}
			foreach (PBAllianceMember current in AllianceMemberList)
			{
				switch (current.rank)
				{
				case 1:
					this.Rank1.Add(current);
					break;
				case 2:
					this.Rank2.Add(current);
					break;
				case 3:
					this.Rank3.Add(current);
					break;
				case 4:
					this.Rank4.Add(current);
					break;
				case 5:
					this.Rank5.Add(current);
					break;
				}
			}
			// Only this branch hides the leader row; InitAllianceMember turns it back on when a
			// rank 5 member exists.
			if (this.Rank5.Count.Equals(0))
			{
				this.MemberLeader.gameObject.SetActive(false);
			}
		}
		else
		{
			base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000130), 0, false);
			if (this.MemberListPrefab == null)
			{
				this.MemberListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceMemberList", false, true, true) as GameObject;
			}
			foreach (PBAllianceMember current2 in AllianceMemberList)
			{
				if (current2.rank == 1)
				{
					this.Rank1.Add(current2);
				}
				else if (current2.rank == 2)
				{
					this.Rank2.Add(current2);
				}
				else if (current2.rank == 3)
				{
					this.Rank3.Add(current2);
				}
				else if (current2.rank == 4)
				{
					this.Rank4.Add(current2);
				}
				else if (current2.rank == 5)
				{
					this.Rank5.Add(current2);
				}
			}
		}
		// Rows must be hidden before filling, because the pools hand out only inactive rows for
		// reuse.
		this.CleanMemberInfo();
		this.InitAllianceMember();
	}

	/// <summary>
	/// Names each row with a letter, the rank and a two-digit index. For example, the third rank 3
	/// member becomes "cRank302" and the first rank 1 member becomes "eRank100".
	/// </summary>
	private void InitAllianceMember()
	{
		this.Rank5NumLabel.text = this.Rank5.Count.ToString();
		foreach (PBAllianceMember current in this.Rank5)
		{
			this.MemberLeader.gameObject.SetActive(true);
			this.MemberLeader.InitMemberList(current, this._isMyAlliance);
		}
		int num = 0;
		this.Rank4NumLabel.text = this.Rank4.Count.ToString();
		foreach (PBAllianceMember current2 in this.Rank4)
		{
			// "{0:d2}" pads the index to at least two digits: 0 gives "00", 12 gives "12", 100
			// gives "100".
			string str = "bRank4" + string.Format("{0:d2}", num);
			this.MemberObjPlace(str, current2, 4);
			num++;
		}
		int num2 = 0;
		this.Rank3NumLabel.text = this.Rank3.Count.ToString();
		foreach (PBAllianceMember current3 in this.Rank3)
		{
			string str2 = "cRank3" + string.Format("{0:d2}", num2);
			this.MemberObjPlace(str2, current3, 3);
			num2++;
		}
		int num3 = 0;
		this.Rank2NumLabel.text = this.Rank2.Count.ToString();
		foreach (PBAllianceMember current4 in this.Rank2)
		{
			string str3 = "dRank2" + string.Format("{0:d2}", num3);
			this.MemberObjPlace(str3, current4, 2);
			num3++;
		}
		int num4 = 0;
		this.Rank1NumLabel.text = this.Rank1.Count.ToString();
		foreach (PBAllianceMember current5 in this.Rank1)
		{
			string str4 = "eRank1" + string.Format("{0:d2}", num4);
			this.MemberObjPlace(str4, current5, 1);
			num4++;
		}
		// Re-lays out the inner tables after their rows are switched on, before the outer Grid is
		// laid out at the end.
		this.MemberList2Parents.GetComponent<UITable>().Reposition();
		this.MemberList3Parents.GetComponent<UITable>().Reposition();
		this.MemberList4Parents.GetComponent<UITable>().Reposition();
		this.MemberList1Parents.GetComponent<UITable>().Reposition();
		// The first build opens the rank 5 section after a 0.08 second delay through Invoke, not
		// right away.
		if (this.isFirst)
		{
			base.Invoke("OnClickPlayTween5", 0.08f);
			this.isFirst = false;
		}
		// A section left open whose rank is now empty is toggled closed, which also turns its
		// arrow back.
		if (this.isOnClick5 && this.Rank5.Count == 0)
		{
			this.OnClickPlayTween5();
		}
		if (this.isOnClick4 && this.Rank4.Count == 0)
		{
			this.OnClickPlayTween4();
		}
		if (this.isOnClick3 && this.Rank3.Count == 0)
		{
			this.OnClickPlayTween3();
		}
		if (this.isOnClick2 && this.Rank2.Count == 0)
		{
			this.OnClickPlayTween2();
		}
		if (this.isOnClick1 && this.Rank1.Count == 0)
		{
			this.OnClickPlayTween1();
		}
		this.Grid.GetComponent<UITable>().Reposition();
	}

	/// <summary>
	/// Sends the member to the pool for its rank; an lv other than 1 to 4 does nothing.
	/// </summary>
	private void MemberObjPlace(string str, PBAllianceMember member, int lv)
	{
		if (lv == 4)
		{
			AllianceMemberList freeTwoList = this.GetFreeTwoList4();
			freeTwoList.gameObject.name = str;
			freeTwoList.InitMemberList(member, this._isMyAlliance);
		}
		else if (lv == 3)
		{
			AllianceMemberList freeTwoList2 = this.GetFreeTwoList3();
			freeTwoList2.gameObject.name = str;
			freeTwoList2.InitMemberList(member, this._isMyAlliance);
		}
		else if (lv == 2)
		{
			AllianceMemberList freeTwoList3 = this.GetFreeTwoList2();
			freeTwoList3.gameObject.name = str;
			freeTwoList3.InitMemberList(member, this._isMyAlliance);
		}
		else if (lv == 1)
		{
			AllianceMemberList freeTwoList4 = this.GetFreeTwoList1();
			freeTwoList4.gameObject.name = str;
			freeTwoList4.InitMemberList(member, this._isMyAlliance);
		}
	}

	/// <summary>
	/// Every row ever created for each rank; entries are null-checked because a pooled object may
	/// have been destroyed.
	/// </summary>
	private List<AllianceMemberList> totalList4 = new List<AllianceMemberList>();

	private List<AllianceMemberList> totalList3 = new List<AllianceMemberList>();

	private List<AllianceMemberList> totalList2 = new List<AllianceMemberList>();

	private List<AllianceMemberList> totalList1 = new List<AllianceMemberList>();

	/// <summary>
	/// Returns the first non-null inactive pooled row after activating it; otherwise adds a new
	/// child of the rank 4 parent and pools it. The pool therefore grows to the largest count ever
	/// shown, and the other three GetFreeTwoList methods work the same way for their ranks.
	/// </summary>
	private AllianceMemberList GetFreeTwoList4()
	{
		foreach (AllianceMemberList current in this.totalList4)
		{
			if (current != null && !current.gameObject.activeSelf)
			{
				current.gameObject.SetActive(true);
				return current;
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.MemberList4Parents, this.MemberListPrefab);
		AllianceMemberList component = gameObject.GetComponent<AllianceMemberList>();
		this.totalList4.Add(component);
		return component;
	}

	private AllianceMemberList GetFreeTwoList3()
	{
		foreach (AllianceMemberList current in this.totalList3)
		{
			if (current != null && !current.gameObject.activeSelf)
			{
				current.gameObject.SetActive(true);
				return current;
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.MemberList3Parents, this.MemberListPrefab);
		AllianceMemberList component = gameObject.GetComponent<AllianceMemberList>();
		this.totalList3.Add(component);
		return component;
	}

	private AllianceMemberList GetFreeTwoList2()
	{
		foreach (AllianceMemberList current in this.totalList2)
		{
			if (current != null && !current.gameObject.activeSelf)
			{
				current.gameObject.SetActive(true);
				return current;
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.MemberList2Parents, this.MemberListPrefab);
		AllianceMemberList component = gameObject.GetComponent<AllianceMemberList>();
		this.totalList2.Add(component);
		return component;
	}

	private AllianceMemberList GetFreeTwoList1()
	{
		foreach (AllianceMemberList current in this.totalList1)
		{
			if (current != null && !current.gameObject.activeSelf)
			{
				current.gameObject.SetActive(true);
				return current;
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.MemberList1Parents, this.MemberListPrefab);
		AllianceMemberList component = gameObject.GetComponent<AllianceMemberList>();
		this.totalList1.Add(component);
		return component;
	}

	/// <summary>
	/// Deactivates every child of the four parents, pooled or not, which makes all pooled rows free
	/// for the next fill.
	/// </summary>
	private void CleanMemberInfo()
	{
		for (int i = 0; i < this.MemberList4Parents.transform.childCount; i++)
		{
			this.MemberList4Parents.transform.GetChild(i).gameObject.SetActive(false);
		}
		for (int j = 0; j < this.MemberList3Parents.transform.childCount; j++)
		{
			this.MemberList3Parents.transform.GetChild(j).gameObject.SetActive(false);
		}
		for (int k = 0; k < this.MemberList2Parents.transform.childCount; k++)
		{
			this.MemberList2Parents.transform.GetChild(k).gameObject.SetActive(false);
		}
		for (int l = 0; l < this.MemberList1Parents.transform.childCount; l++)
		{
			this.MemberList1Parents.transform.GetChild(l).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// All five ClickRank methods do the same thing: open the permissions window and initialise it.
	/// </summary>
	private void ClickRank1()
	{
		this.CreateAViewPermissions();
		this.ViewPer.InitViewPer();
	}

	private void ClickRank2()
	{
		this.CreateAViewPermissions();
		this.ViewPer.InitViewPer();
	}

	private void ClickRank3()
	{
		this.CreateAViewPermissions();
		this.ViewPer.InitViewPer();
	}

	private void ClickRank4()
	{
		this.CreateAViewPermissions();
		this.ViewPer.InitViewPer();
	}

	private void ClickRank5()
	{
		this.CreateAViewPermissions();
		this.ViewPer.InitViewPer();
	}

	/// <summary>
	/// The cast throws InvalidCastException if the opened window's component is not an
	/// AllianceViewPerTotal.
	/// </summary>
	private void CreateAViewPermissions()
	{
		ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceViewPerTotal", false);
		this.ViewPer = (AllianceViewPerTotal)((object)window);
	}

	/// <summary>
	/// Toggles the rank 5 section: opening turns the arrow from 0 to -90 degrees, closing turns it
	/// back, and both play the section's tween.
	/// </summary>
	private void OnClickPlayTween5()
	{
		if (!this.isOnClick5)
		{
			this.isOnClick5 = true;
			TweenRotation openTween = TweenRotation.Begin(this.Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
			openTween.from = new Vector3(0f, 0f, 0f);
			openTween.to = new Vector3(0f, 0f, -90f);
			this.uiPlayTween5.Play(true);
		}
		else
		{
			this.isOnClick5 = false;
			TweenRotation closeTween = TweenRotation.Begin(this.Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
			closeTween.from = new Vector3(0f, 0f, -90f);
			closeTween.to = new Vector3(0f, 0f, 0f);
			this.uiPlayTween5.Play(true);
		}
	}

	private void OnClickPlayTween4()
	{
		if (!this.isOnClick4)
		{
			this.isOnClick4 = true;
			TweenRotation openTween = TweenRotation.Begin(this.Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
			openTween.from = new Vector3(0f, 0f, 0f);
			openTween.to = new Vector3(0f, 0f, -90f);
			this.uiPlayTween4.Play(true);
		}
		else
		{
			this.isOnClick4 = false;
			TweenRotation closeTween = TweenRotation.Begin(this.Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
			closeTween.from = new Vector3(0f, 0f, -90f);
			closeTween.to = new Vector3(0f, 0f, 0f);
			this.uiPlayTween4.Play(true);
		}
	}

	private void OnClickPlayTween3()
	{
		if (!this.isOnClick3)
		{
			this.isOnClick3 = true;
			TweenRotation openTween = TweenRotation.Begin(this.Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
			openTween.from = new Vector3(0f, 0f, 0f);
			openTween.to = new Vector3(0f, 0f, -90f);
			this.uiPlayTween3.Play(true);
		}
		else
		{
			this.isOnClick3 = false;
			TweenRotation closeTween = TweenRotation.Begin(this.Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
			closeTween.from = new Vector3(0f, 0f, -90f);
			closeTween.to = new Vector3(0f, 0f, 0f);
			this.uiPlayTween3.Play(true);
		}
	}

	private void OnClickPlayTween2()
	{
		if (!this.isOnClick2)
		{
			this.isOnClick2 = true;
			TweenRotation openTween = TweenRotation.Begin(this.Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
			openTween.from = new Vector3(0f, 0f, 0f);
			openTween.to = new Vector3(0f, 0f, -90f);
			this.uiPlayTween2.Play(true);
		}
		else
		{
			this.isOnClick2 = false;
			TweenRotation closeTween = TweenRotation.Begin(this.Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
			closeTween.from = new Vector3(0f, 0f, -90f);
			closeTween.to = new Vector3(0f, 0f, 0f);
			this.uiPlayTween2.Play(true);
		}
	}

	private void OnClickPlayTween1()
	{
		if (!this.isOnClick1)
		{
			this.isOnClick1 = true;
			TweenRotation openTween = TweenRotation.Begin(this.Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
			openTween.from = new Vector3(0f, 0f, 0f);
			openTween.to = new Vector3(0f, 0f, -90f);
			this.uiPlayTween1.Play(true);
		}
		else
		{
			this.isOnClick1 = false;
			TweenRotation closeTween = TweenRotation.Begin(this.Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
			closeTween.from = new Vector3(0f, 0f, -90f);
			closeTween.to = new Vector3(0f, 0f, 0f);
			this.uiPlayTween1.Play(false);
		}
	}

	/// <summary>
	/// Re-lays out the outer Grid, just as InitAllianceMember does at the end of every rebuild.
	/// </summary>
	public void PlayTweenFinish()
	{
		this.Grid.GetComponent<UITable>().Reposition();
	}
}
