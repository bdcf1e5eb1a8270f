/*
 * Shows a detail panel for several mail branch types. InitMailInfoResource copies the id, branch
 * type, group and arg from the message and writes a clock label and a date label from its time.
 * MailResourceState then picks texts by branch type: 22, 24 and 23 insert the accessory name, 25
 * and 60 use plain table text, and 13 and 14 put the accessory point into the title. Types 23, 25
 * and 60 also load a background picture. OnClickPos moves the world view to the stored point.
 * Deletion goes through confirm, group notification, request and reply.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MailInfoResource : ComponentBase 
{
	public long MailId;

	public UILabel MailTypeLabel;

	public UILabel MailTitleLabel;

	public UILabel MailSubTitleLabel;

	public UILabel MailTimeLab;

	public UILabel MailTimeLab2;

	public UILabel MailDesLabel;

	public UITexture MailTypeTextureBg;

	private int MailMark;

	private int MailChildType;

	private int curGroupId = 0;

	private long curArgId = 0;

	private S2CMaillInfo MailInfo = new S2CMaillInfo();
	
	private int WorldUnitX = 0;
	
	private int WorldUnitY = 0;

	void OnEnable()
	{
		Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
	}

	void OnDisable()
	{
		Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
	}

	public void InitMailInfoResource(S2CMaillInfo info)
	{
		LittleLoading.Close ();

		MailInfo = info;
		MailId = MailInfo.id;
		MailChildType = MailInfo.branch_type;
		curGroupId = info.group;
		curArgId = info.arg;
		// Scaled by 1000 in long arithmetic before formatting, so a time of 90 is passed as 90000
		// to both formats.
		long temp = info.time * 1000L;
		MailTimeLab.text = Game.FormatTime(temp,"HH:mm:ss");
		MailTimeLab2.text = Game.FormatTime(temp,"yy/MM/dd");
		MailResourceState();
		
		MailMark = MailInfo.mark;
	}

	private void MailResourceState()
	{
		if(MailChildType == 22) //采集信息
		{
			MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
			MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
			// A key "K" and value "Base" give "(K)Base". A null or empty key gives just "Base".
			string gatherGrideName = !string.IsNullOrEmpty(MailInfo.accessory.name.key)? "("+MailInfo.accessory.name.key+")" + MailInfo.accessory.name.value : MailInfo.accessory.name.value;
			MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType),gatherGrideName);
		}
		else if(MailChildType == 24) //侦查信息
		{
			MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
			MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);

			string spyName = string.Empty;
			// Here only an exactly empty key counts as absent, so a null key takes the else
			// branch.
			if(MailInfo.accessory.name.key == string.Empty)
			{
				spyName = MailInfo.accessory.name.value;
			}
			else
			{
				spyName = "("+ MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
			}
			MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType),spyName);
		}
		else if(MailChildType == 23) //防御
		{
			MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
			MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);

			string defendName = string.Empty;
			if(MailInfo.accessory.name.key == string.Empty)
			{
				defendName = MailInfo.accessory.name.value;
			}
			else
			{
				defendName = "("+ MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
			}
			MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType),defendName);
			InitMailTexture(MailChildType);

		}
		else if(MailChildType == 25 || MailChildType == 60) //主题星球
		{
			MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
			MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
			MailDesLabel.text = ExlField_Mail.GetMailText(MailChildType);

			InitMailTexture(MailChildType);
		}
		else if(MailChildType == 13 || MailChildType == 14) //占领城市 第一次占领地块
		{
			MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
			// Kept in fields so OnClickPos can jump to the same point after the panel is built.
			WorldUnitX = MailInfo.accessory.point.x;
			WorldUnitY = MailInfo.accessory.point.y;
			 
			// The title format receives x first and y second.
			string titleStr = string.Format(ExlField_Mail.GetMailTitle(MailChildType),WorldUnitX,WorldUnitY);
			MailTitleLabel.text = titleStr;
			MailDesLabel.text = ExlField_Mail.GetMailText(MailChildType);
		}
	}

	
	private void InitMailTexture(int mailType)
	{
		string texturePath = "Textures/MailInfoImage/"+ ExlField_Mail.GetMailInfoImage(mailType);
		
		
		MailTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(texturePath, true, true, true);
	}


	public void OnClickDeleteMailBtn()
	{
		MessageCase mc = new MessageCase();
		mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
	}
	
	private void ClickDelete2(object obj)
	{
		// The group list is told about the deletion before the request is sent. The null check
		// covers the case where that list is not open.
		if (MailGroupUI.Instance != null)
		{
			MailGroupUI.Instance.DeleteClickAfter(curGroupId,curArgId);
		}
		
		// Opened with 10f. The reply handler closes it.
		LittleLoading.Open (10f);
		Game.MailMgr.MailOnceDelete(MailId);
	}

	private void S2CMailDeleteOnceSuccess(PBLongs ays)
	{
		LittleLoading.Close ();

		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}

	public void OnClickPos()
	{
		// Only types 13 and 14 set WorldUnitX and WorldUnitY, so for any other type the click does
		// nothing.
		if(MailChildType == 13 || MailChildType == 14)
		{
			// Panels are closed and the scene is changed before the move, so GotoPositionByUnit
			// runs after the switch.
			WorldUIMain.Instance.CloseAllUIPanel();
			List<int> sceneLevelList = new List<int>();
			sceneLevelList.Add(1);
			sceneLevelList.Add(0);
			WorldUIMain.Instance.OnSceneChange(sceneLevelList,true);
			
			// The point shown in the title is in view coordinates and is converted to unit
			// coordinates before moving.
			WorldUnit tmpUnit = World.TransformViewUnitToUnit(WorldUnitX,WorldUnitY);
			WorldUIMain.Instance.GotoPositionByUnit(tmpUnit.x, tmpUnit.y);
		}
	}
}
