/*
 * Second confirmation for leaving or disbanding. Leaving sends AA_LEAVE on the first OK.
 * Disbanding takes two OK clicks: the first swaps the handler to ClickDismissAOkBtn and changes
 * the text, and the second sends AA_DISMISS.
 */
using System;
using UnityEngine;
using net_pb;

public class AllianceLeaveOrDismissS : ComponentBase
{
	public UILabel Title;
	public UILabel Dec;
	public UIButtonMessage OkBtn;
	
	
	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Type values other than 0 and 1 set only the title, so the button and description stay as the
	/// prefab had them.
	/// </summary>
	public void CreateAllianceLeaveOrDismissS(int Type)
	{
		Title.text = ExlDataMgr.GetText(63);
		if (Type == 1)
		{
			OkBtn.functionName = "ClickDismissAllianceOkBtn";
			Dec.text = ExlDataMgr.GetText(67);
		}
		else if (Type == 0)
		{
			OkBtn.functionName = "ClickLeaveAllianceOkBtn";
			Dec.text = ExlDataMgr.GetText(64);
		}
	}
	
	void ClickLeaveAllianceOkBtn()
	{
		GameSendMsg.C2SAllianceOperate ((int)S2CAllianceAction.AA_LEAVE, 0, string.Empty,
		                                string.Empty,null,string.Empty,null);
	}
	
	void ClickDismissAOkBtn()
	{
		GameSendMsg.C2SAllianceOperate ((int)S2CAllianceAction.AA_DISMISS, 0, string.Empty,
		                                string.Empty,null,string.Empty,null);
	}
	
	void ClickDismissAllianceOkBtn()
	{
		OkBtn.functionName = "ClickDismissAOkBtn";
		Dec.text = ExlDataMgr.GetText(68);
	}
}
