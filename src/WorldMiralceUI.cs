/*
 * Drives the pop-up shown for the miracle tile on the world map. OnEnable reads the tile position,
 * subscribes to land and miracle-state events and plays a scale-in tween. The land event reaches
 * InitMiracle, which keeps only type 4 data, fills the owner labels through InitMiracleQiuInfo and
 * picks a 3, 4 or 5 button layout; SetBt and SetBtPos then place pooled MiracleBtInfo buttons into
 * that layout's slots. MiracleBt carries out a button's action and hides the pop-up, and
 * ChangeState hides it when the miracle's state moves on. OnColler plays a tween whose finish
 * calls OnColler2 to start a collect.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class WorldMiralceUI : MonoBehaviour
{
	/// <summary>
	/// The same value 10000 is passed as a literal to HideOrShowMgr.GetIfShowByID in InitMiracle.
	/// </summary>
	private const int UI_ID = 10000;
	public GameObject InfoTitle;
	public UILabel AllianceName;
	public UILabel PlayerName;
	public UILabel MiraclePos;
	/// <summary>
	/// Slot layouts indexed by ButtonCount - 3: index 0 for 3 buttons, 1 for 4, 2 for 5.
	/// </summary>
	public BtType[] AllBtContrl;
	public GameObject[] BtContrl;
	/// <summary>
	/// Pool of button instances; it only grows, and buttons not used by the current layout are kept
	/// inactive.
	/// </summary>
	private List<MiracleBtInfo> BtList;
	private PBRss _miracleInfo;
	private bool _IsMyAlline;
	private int BtLenth;
	/// <summary>
	/// Set in Start, so it points at the most recently started instance.
	/// </summary>
	public static WorldMiralceUI Single;
	public bool MiracleStrct;
	public GameObject _actionInfo;
	public GameObject _MiracleHistory;
	public GameObject _MiracleAction;
	public GameObject _MiracleName;
	public GameObject _stateInfo;
	public GameObject miracleBtInfo;
	private int miracleX;
	private int miracleY;
	private string OtherPath = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";
	private GameObject _otherObjet;
	/// <summary>
	/// State of the miracle last shown by InitMiracleQiuInfo; 0 after OnDisable.
	/// </summary>
	private int JustMiracleState;
	/// <summary>
	/// Static, so the last chosen layout size is shared by all instances and kept between openings;
	/// 0 means no layout has been chosen.
	/// </summary>
	private static int ButtonCount;
	private bool ifShow;
	public void miracleBt(MiracleBtnType mType)
	{
		this.MiracleBt(mType);
	}
	private void Start()
	{
		WorldMiralceUI.Single = this;
		this._otherObjet = GameObject.Find(this.OtherPath);
		this._MiracleHistory = (GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryUI", false, true, true) as GameObject);
		this._MiracleAction = (GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActioningUI", false, true, true) as GameObject);
	}
	public void MiracleBt(MiracleBtnType smType)
	{
		// With a minimum power of 1000000 and a total power of 900000, message -16028 shows the
		// formatted minimum and the method returns, leaving the pop-up open.
		if (smType == MiracleBtnType.Btn_Reward)
		{
			long minPower = ExlField_BermudaAward.GetMinPower();
			long totalPower = Singleton<Game>.Instance.GetTotalPower();
			if (totalPower < minPower)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16028, false, new object[]
				{
					GameCoinUtil.ToQianFenHaoString(minPower)
				});
				return;
			}
		}
		// Every path that does not return early ends at SetActive(false) below, which hides the
		// pop-up and runs OnDisable.
		if (smType == MiracleBtnType.Btn_Detail)
		{
			// MiracleStrct is true only after InitMiracle saw state 3; then the actioning panel
			// opens, otherwise the history window.
			if (this.MiracleStrct)
			{
				Component component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleActioningUI", 0);
				MiracleActioningUI miracleActioningUI = component as MiracleActioningUI;
				miracleActioningUI.InitMiracleRss(this._miracleInfo);
			}
			else
			{
				ComponentBase componentBase = null;
				componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Miracle/MiracleHistoryUI", 0);
				((MiracleHistoryUI)componentBase).InitVideoRss(this._miracleInfo);
			}
		}
		else if (smType == MiracleBtnType.Btn_Honhor)
		{
			Game.MiracleMgr.IsOtherInfo = 0;
			WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleDesNameUI", 0);
		}
		else if (smType == MiracleBtnType.Btn_Explanation)
		{
			string strDes = ExlDataMgr.GetText(7000);
			CommonMoreInfoUI.OpenCommonMoreInfoUI(strDes, ExlDataMgr.GetText(7000));
		}
		else if (smType == MiracleBtnType.Btn_Defense)
		{
			// The CV base level must exceed GameConfig row 53 Arg1: with Arg1 = 10, level 10 shows
			// -16024 and returns, level 11 passes. Without an alliance, -15024 is shown but the
			// pop-up still closes.
			if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlDataMgr.GameConfig.GetRowById(53).GetRowField(ExlField_GameConfig.Arg1).ToString()))
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16024, false, new object[0]);
				return;
			}
			if (Game.AlliancesMgr.AllianceState)
			{
				WorldUIMain.Instance.OnWorldAttack(this._miracleInfo, this.miracleX, this.miracleY);
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false, new object[0]);
			}
		}
		else if (smType == MiracleBtnType.Btn_Attack)
		{
			// Same checks and action as Btn_Defense.
			if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlDataMgr.GameConfig.GetRowById(53).GetRowField(ExlField_GameConfig.Arg1).ToString()))
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-16024, false, new object[0]);
				return;
			}
			if (Game.AlliancesMgr.AllianceState)
			{
				WorldUIMain.Instance.OnWorldAttack(this._miracleInfo, this.miracleX, this.miracleY);
			}
			else
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false, new object[0]);
			}
		}
		else if (smType == MiracleBtnType.Btn_Reward)
		{
			Component component2 = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleRewardUI", 0);
			MiracleReward miracleReward = component2 as MiracleReward;
			miracleReward.MiracleStrct = this.MiracleStrct;
			miracleReward.StartInit();
		}
		base.gameObject.SetActive(false);
	}
	private void OnEnable()
	{
		// Read each time the pop-up opens; with x 120 and y 45 the label shows (120,45).
		this.miracleX = World.QijiPositionUnit.x;
		this.miracleY = World.QijiPositionUnit.y;
		this.MiraclePos.text = string.Concat(new object[]
		{
			"(",
			this.miracleX,
			",",
			this.miracleY,
			")"
		});
		// Both handlers are removed in OnDisable, so a hidden pop-up does not react to these
		// events.
		Singleton<Game>.Instance.S2CLandResChangeEvt += new Game.OnS2CLandResChange(this.InitMiracle);
		Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt += new Game.OnS2CMiracleChangeState(this.ChangeState);
		// The button prefab is loaded once and kept for later openings.
		if (this.miracleBtInfo == null)
		{
			this.miracleBtInfo = (GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleBtInfo", false, true, true) as GameObject);
		}
		TweenScale tweenScale = UITweener.Begin<TweenScale>(base.gameObject);
		tweenScale.from = new Vector3(0f, 0f, 0f);
		tweenScale.to = new Vector3(1f, 1f, 1f);
		tweenScale.ResetToBeginning();
		tweenScale.Play();
	}
	private void OnDisable()
	{
		Singleton<Game>.Instance.S2CLandResChangeEvt -= new Game.OnS2CLandResChange(this.InitMiracle);
		Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt -= new Game.OnS2CMiracleChangeState(this.ChangeState);
		// Cleared so ChangeState compares against the state InitMiracleQiuInfo records at the next
		// opening.
		this.JustMiracleState = 0;
		TweenScale tweenScale = UITweener.Begin<TweenScale>(base.gameObject);
		// Cleared so this scale-out tween does not call OnColler2 when it finishes.
		tweenScale.callWhenFinished = string.Empty;
		tweenScale.from = new Vector3(1f, 1f, 1f);
		tweenScale.to = new Vector3(0f, 0f, 0f);
		tweenScale.ResetToBeginning();
		tweenScale.Play();
	}
	private void ChangeState(PBRss pb = null)
	{
		// A null message is ignored; otherwise the new data is stored and, if the state differs
		// from the one shown, the pop-up is hidden; if it is the same, only the owner labels are
		// refreshed and the buttons stay as they are.
		if (pb != null)
		{
			this._miracleInfo = pb;
			if (pb.state != this.JustMiracleState)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				this.InitMiracleQiuInfo();
			}
		}
	}
	private void SetBt()
	{
		// The pool size is the slot count of layout 2, the one used when ButtonCount is 5.
		this.BtLenth = this.AllBtContrl[2].btType.Length;
		if (this.miracleBtInfo != null)
		{
			if (this.BtList == null)
			{
				this.BtList = new List<MiracleBtInfo>();
				for (int i = 0; i < this.BtLenth; i++)
				{
					// New buttons are parented under the first slot of layout 0 and start
					// inactive; SetBtPos moves the used ones into their slots.
					MiracleBtInfo component = NGUITools.AddChild(this.AllBtContrl[0].btType[0], this.miracleBtInfo).GetComponent<MiracleBtInfo>();
					component.InitRss(this._miracleInfo);
					component.gameObject.SetActive(false);
					this.BtList.Add(component);
				}
			}
			else if (this.BtList.Count < this.BtLenth)
			{
				int num = this.BtLenth - this.BtList.Count;
				for (int j = 0; j < num; j++)
				{
					MiracleBtInfo component2 = NGUITools.AddChild(this.AllBtContrl[0].btType[0], this.miracleBtInfo).GetComponent<MiracleBtInfo>();
					component2.InitRss(this._miracleInfo);
					component2.gameObject.SetActive(false);
					this.BtList.Add(component2);
				}
			}
			// Every pooled button gets the current data and is marked unused; SetBtPos marks the
			// ones it places.
			for (int k = 0; k < this.BtList.Count; k++)
			{
				this.BtList[k].InitRss(this._miracleInfo);
				this.BtList[k].ifUse = false;
			}
			this.SetBtPos();
		}
	}
	public void InitMiracle(PBRss miracleInfo = null)
	{
		// Only type 4 data is handled; other land updates leave the pop-up unchanged.
		if (miracleInfo.type != 4)
		{
			return;
		}
		this._miracleInfo = miracleInfo;
		// Must run before SetBt: it sets _IsMyAlline, which SetBtPos copies to each button.
		this.InitMiracleQiuInfo();
		this.ifShow = Game.HideOrShowMgr.GetIfShowByID(10000);
		// State 3 shows BtContrl[2] with 5 buttons when ifShow is true, else BtContrl[1] with 4;
		// state 6 shows BtContrl[1] with 4 or BtContrl[0] with 3. Any other state keeps
		// MiracleStrct, the shown group and ButtonCount from the previous call.
		if (this._miracleInfo.state == 3)
		{
			this.MiracleStrct = true;
			if (this.ifShow)
			{
				this.BtContrl[2].gameObject.SetActive(true);
				this.BtContrl[0].gameObject.SetActive(false);
				this.BtContrl[1].gameObject.SetActive(false);
				WorldMiralceUI.ButtonCount = 5;
			}
			else
			{
				this.BtContrl[2].gameObject.SetActive(false);
				this.BtContrl[0].gameObject.SetActive(false);
				this.BtContrl[1].gameObject.SetActive(true);
				WorldMiralceUI.ButtonCount = 4;
			}
		}
		else if (this._miracleInfo.state == 6)
		{
			this.MiracleStrct = false;
			if (this.ifShow)
			{
				this.BtContrl[2].gameObject.SetActive(false);
				this.BtContrl[0].gameObject.SetActive(false);
				this.BtContrl[1].gameObject.SetActive(true);
				WorldMiralceUI.ButtonCount = 4;
			}
			else
			{
				this.BtContrl[2].gameObject.SetActive(false);
				this.BtContrl[0].gameObject.SetActive(true);
				this.BtContrl[1].gameObject.SetActive(false);
				WorldMiralceUI.ButtonCount = 3;
			}
		}
		this.SetBt();
	}
	private void InitMiracleQiuInfo()
	{
		if (this._miracleInfo == null)
		{
			return;
		}
		this.JustMiracleState = this._miracleInfo.state;
		// The title is hidden first and shown again only when an alliance owns the miracle.
		if (this.InfoTitle.activeSelf)
		{
			this.InfoTitle.SetActive(false);
		}
		if (this._miracleInfo.allianceId == 0L)
		{
			if (this.InfoTitle.activeSelf)
			{
				this.InfoTitle.SetActive(false);
			}
		}
		else
		{
			if (!this.InfoTitle.activeSelf)
			{
				this.InfoTitle.SetActive(true);
			}
			// White by default, blue when the own role's title is 1; if the owner is in the
			// player's alliance, blue for the player's own role and qingseColor for another
			// member, overriding the title rule.
			this.AllianceName.color = MiracleMgr.whiteColor;
			this.PlayerName.color = MiracleMgr.whiteColor;
			if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
			{
				this.AllianceName.color = MiracleMgr.blueColor;
				this.PlayerName.color = MiracleMgr.blueColor;
			}
			if (this._miracleInfo.allianceId == Game.AlliancesMgr.AllianceInfo.id)
			{
				if (this._miracleInfo.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
				{
					this.AllianceName.color = MiracleMgr.blueColor;
					this.PlayerName.color = MiracleMgr.blueColor;
				}
				else
				{
					this.AllianceName.color = MiracleMgr.qingseColor;
					this.PlayerName.color = MiracleMgr.qingseColor;
				}
			}
			// Tag "ABC" and name "Hold" give "(ABC)Hold"; a null tag shows the name alone.
			if (this._miracleInfo.allianceTag != null)
			{
				this.AllianceName.text = string.Concat(new string[]
				{
					"(",
					this._miracleInfo.allianceTag,
					")",
					this._miracleInfo.allianceName
				});
			}
			else
			{
				this.AllianceName.text = this._miracleInfo.allianceName;
			}
			this.PlayerName.text = this._miracleInfo.roleName;
		}
		// _IsMyAlline is true only when an alliance owns the miracle and its id equals the
		// player's alliance id.
		if (this._miracleInfo.allianceId == 0L)
		{
			this._IsMyAlline = false;
		}
		else if (Game.AlliancesMgr.AllianceInfo.id == this._miracleInfo.allianceId)
		{
			this._IsMyAlline = true;
		}
		else
		{
			this._IsMyAlline = false;
		}
	}
	public void SetBtPos()
	{
		// Nothing is placed while the pool is empty or before InitMiracle has chosen a layout.
		if (this.BtList.Count == 0 || WorldMiralceUI.ButtonCount == 0)
		{
			return;
		}
		// ButtonCount 3, 4 and 5 map to layouts 0, 1 and 2; the pool must hold at least as many
		// buttons as this layout has slots.
		GameObject[] btType = this.AllBtContrl[WorldMiralceUI.ButtonCount - 3].btType;
		for (int i = 0; i < btType.Length; i++)
		{
			this.BtList[i].ifShow = this.ifShow;
			this.BtList[i].gameObject.transform.parent = btType[i].transform;
			this.BtList[i].gameObject.transform.localPosition = Vector3.zero;
			this.BtList[i].gameObject.SetActive(true);
			this.BtList[i].MiraleType = this.MiracleStrct;
			this.BtList[i].IsMyAlline = this._IsMyAlline;
			this.BtList[i].SetBtnType(i);
			this.BtList[i].SetIcon();
			this.BtList[i].ifUse = true;
		}
		// Pool entries left unused by this layout are hidden, so a smaller layout after a larger
		// one shows no extras.
		for (int j = 0; j < this.BtList.Count; j++)
		{
			if (!this.BtList[j].ifUse)
			{
				this.BtList[j].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Maps a button type to its sprite name; any other value returns null.
	/// </summary>
	public static string GetBtSp(MiracleBtnType BtSp)
	{
		string result = null;
		if (BtSp == MiracleBtnType.Btn_Detail)
		{
			result = "SJ-buduixiangqing";
		}
		else if (BtSp == MiracleBtnType.Btn_Reward)
		{
			result = "SJ-baimuda";
		}
		else if (BtSp == MiracleBtnType.Btn_Defense)
		{
			result = "SJ-yuanjunzhiyuan";
		}
		else if (BtSp == MiracleBtnType.Btn_Attack)
		{
			result = "SJ-gongji";
		}
		else if (BtSp == MiracleBtnType.Btn_Explanation)
		{
			result = "SJ-shuoming";
		}
		else if (BtSp == MiracleBtnType.Btn_Honhor)
		{
			result = "SJ-chenghao";
		}
		return result;
	}
	/// <summary>
	/// Maps a button type to its label text from ExlDataMgr; any other value returns null.
	/// </summary>
	public static string GetBtName(MiracleBtnType BtName)
	{
		string result = null;
		if (BtName == MiracleBtnType.Btn_Detail)
		{
			result = ExlDataMgr.GetText(7001);
		}
		else if (BtName == MiracleBtnType.Btn_Reward)
		{
			result = ExlDataMgr.GetText(7002);
		}
		else if (BtName == MiracleBtnType.Btn_Defense)
		{
			result = ExlDataMgr.GetText(7003);
		}
		else if (BtName == MiracleBtnType.Btn_Attack)
		{
			result = ExlDataMgr.GetText(7004);
		}
		else if (BtName == MiracleBtnType.Btn_Explanation)
		{
			result = ExlDataMgr.GetText(7005);
		}
		else if (BtName == MiracleBtnType.Btn_Honhor)
		{
			result = ExlDataMgr.GetText(2000214);
		}
		return result;
	}
	/// <summary>
	/// Only starts the close tween; OnColler2 runs when it finishes.
	/// </summary>
	public void OnColler()
	{
		this.CloseWorldRes();
	}
	public void ShareLand()
	{
		// Shares the miracle's coordinates with text 2000163, then hides the pop-up.
		GameSendMsg.C2SShareLand(0, ExlDataMgr.GetText(2000163), 0, this.miracleX, this.miracleY);
		base.gameObject.SetActive(false);
	}
	public void OnColler2()
	{
		TweenScale tweenScale = base.GetComponent<TweenScale>();
		if (tweenScale != null)
		{
			tweenScale.callWhenFinished = string.Empty;
		}
		string res = string.Empty;
		if (this._miracleInfo != null)
		{
			res = this._miracleInfo.roleName;
			if (this._miracleInfo.allianceId != 0L)
			{
				res = "(" + this._miracleInfo.allianceTag + ")" + res;
			}
			if (res == string.Empty)
			{
				res = ExlField_WorldBuilding.GetBuildingNameByType(this._miracleInfo.type) + ExlDataMgr.GetText(2147) + this._miracleInfo.level;
			}
		}
		// Asks WorldUIMain to collect at the miracle's coordinates with text 2000163.
		WorldUIMain.Instance.OnCollect(this.miracleX, this.miracleY, ExlDataMgr.GetText(2000163));
	}
	private void CloseWorldRes()
	{
		TweenScale tweenScale = UITweener.Begin<TweenScale>(base.gameObject);
		// The finish callback must be set before PlayForward and is cleared in OnColler2 (or
		// when the pop-up closes), so that later tweens on this object do not call OnColler2 again.
		tweenScale.callWhenFinished = "OnColler2";
		tweenScale.eventReceiver = base.gameObject;
		tweenScale.PlayForward();
	}
}
