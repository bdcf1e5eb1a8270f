/*
 * First step of leaving or disbanding an alliance. One of three setup methods chooses which button
 * shows and the text. The two non-leader setups also rewrite the shared button's target function.
 * Both click handlers close this window, open AllianceLeaveOrDismissS and pass Type along, so Type
 * must be set before the click.
 */
using System;
using net_pb;
using UnityEngine;

public class AllianceLeaveOrDismissB : ComponentBase
{
	public UIButton LeaderLeaveBtn;
	public UIButton LeaveBtn;
	public UILabel Title;
	public UILabel Dec;
	public UILabel BtnLab;
	public UIButtonMessage BtnMess;
	private AllianceLeaveOrDismissS optAlliance;
	/// <summary>
	/// The caller sets this: 0 for leave, 1 for disband. The second step handles only those two
	/// values.
	/// </summary>
	public int Type = -1;

	// Use this for initialization
	void Start ()
	{
		Title.text = ExlDataMgr.GetText(60);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void CreateLeaveAlliance()
	{
		LeaderLeaveBtn.gameObject.SetActive(false);
		LeaveBtn.gameObject.SetActive(true);
		Dec.text = ExlDataMgr.GetText(61);
		BtnLab.text = ExlDataMgr.GetText(62);
		BtnMess.functionName = "ClickLeaveAllianceBtn";
	}
	
	public void CreateDisbandAlliance()
	{
		LeaderLeaveBtn.gameObject.SetActive(false);
		LeaveBtn.gameObject.SetActive(true);
		Dec.text = ExlDataMgr.GetText(65);
		BtnLab.text = ExlDataMgr.GetText(66);
		BtnMess.functionName = "ClickDisbandAllianceBtn";
	}
	
	/// <summary>
	/// The leader variant changes neither BtnMess nor BtnLab. Its button only closes the window.
	/// </summary>
	public void CreateLeaderLeave()
	{
		LeaderLeaveBtn.gameObject.SetActive(true);
		LeaveBtn.gameObject.SetActive(false);
		Dec.text = ExlDataMgr.GetText(4832);
	}
	
	/// <summary>
	/// The current window is closed before the second step opens, and optAlliance keeps the new
	/// window.
	/// </summary>
	void CreateAllianceTiShiPrefab()
	{
		WorldUIMain.Instance.CloseWindowsBase();
		ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceLeaveOrDismissS");
        optAlliance = (AllianceLeaveOrDismissS)cb;
	}
	
	void ClickLeaveAllianceBtn()
	{
		CreateAllianceTiShiPrefab();
		optAlliance.CreateAllianceLeaveOrDismissS(this.Type);
	}
	
	void ClickDisbandAllianceBtn()
	{
		CreateAllianceTiShiPrefab();
		optAlliance.CreateAllianceLeaveOrDismissS(this.Type);
	}
	
	void OnClickLeaderLeaveBtn()
	{		
		WorldUIMain.Instance.CloseWindowsBase();
	}
}
