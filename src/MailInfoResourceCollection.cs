/*
 * Shows a resource-gathering report mail. Init stores the id, group and arg, writes two time
 * labels, and then runs InitMailInfo and MailRewardList in that order. InitMailInfo fills the
 * labels from mail table row 5, using the mail title string and the accessory gather data, and
 * keeps the gather point. MailRewardList walks the gather rewards: type 7 adds an item row under
 * GetItemParent, and other types set the single resource icon and amount. OnClickPoint moves the
 * world view to the stored point. Deletion confirms, tells the group list, sends the request, and
 * closes the panel when the MailDeleteOnce reply arrives while enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MailInfoResourceCollection : ComponentBase 
{
	public long MailId;

	public UITexture MailTypeTextureBg;
	
	public UILabel MailTypeLabel;

	public UILabel MailTitleLab;

	public UILabel MailSubTitle;

	public UILabel MailTimeLab;

	public UILabel MailTimeLab2;

	public UILabel MailDescLab;

	public UISprite ResSpr;

	public UILabel ResNum;

	public UIScrollView _UIScrollView;

	public UITable GetItemParent;

	public GameObject HaveItemNoDis;

	private GameObject rewardItemPrefab;

	private S2CMaillInfo MailInfo = new S2CMaillInfo();

	private int curGroupId = 0;

	private long curArgId = 0;
	
	private int MailMark;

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

	public void Init(S2CMaillInfo info)
	{
		LittleLoading.Close();

		MailInfo = info;
		MailId = MailInfo.id;
		curGroupId = info.group;
		curArgId = info.arg;

		// Format codes 2 and 1 give the two labels different renderings of the same time.
		MailTimeLab.text = info.time.ToTimeFormatString(2);
		MailTimeLab2.text = info.time.ToTimeFormatString(1);
		
		MailMark = MailInfo.mark;
		InitMailInfo();
		MailRewardList();
	}

	private void InitMailInfo()
	{
	
		// If row 5 is missing, every label and the background keep their prefab values, and the
		// gather point stays 0, 0.
		ExlRow mailRow = ExlDataMgr.Mail.GetRowById(5);
		if (mailRow != null)
		{
			MailTypeLabel.text = ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.MailTypeName).ToString());

			// The title must be "text;buildingType". For example, "Alpha;3" gives the arguments
			// "Alpha" and the building name for type 3. Any other number of parts, such as
			// "a;b;c", leaves the title label unchanged.
			string[] titleArr = MailInfo.title.Split(';');
			if(titleArr.Length == 2)
			{
				MailTitleLab.text = string.Format(ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.Heading).ToString()),titleArr[0], ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(titleArr[1])));
			}
               
			// rssType arrives as a string and goes through int.Parse. A non-numeric value throws
			// FormatException and stops the rest of the fill.
			MailSubTitle.text = string.Format(ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.Subheading).ToString()),
			                                  MailInfo.accessory.gath.level,ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(MailInfo.accessory.gath.rssType)));
			                              
			WorldUnitX = MailInfo.accessory.gath.point.x;
			WorldUnitY = MailInfo.accessory.gath.point.y;


			// The format arguments are, in order: level, resource building name, x and y.
			MailDescLab.text = string.Format(ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.Text).ToString()),
            new object[]{MailInfo.accessory.gath.level,ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(MailInfo.accessory.gath.rssType)),WorldUnitX,WorldUnitY});
		
		  string mailTypeTexture = "Textures/MailInfoImage/"+ mailRow.GetRowField(ExlField_Mail.Picture).ToString();
		  MailTypeTextureBg.mainTexture = Resources.Load(mailTypeTexture) as Texture ;
		}
	}

	private void MailRewardList()
	{
		// Reset first, so a mail with no resource reward shows 0.
		ResNum.text = "0";

		// Rewards are handled in order, and each non-item reward overwrites the icon and amount.
		// With a gold reward of 100 followed by an oil reward of 50, only oil and +50 remain.
		foreach(PBReward reward in MailInfo.accessory.gath.rewards.reward)
		{
			MailResourcesCount(reward);
		}

		// Repositioned once, after all rows exist, so every item row is laid out together.
		if (GetItemParent != null)
		{
			GetItemParent.RepositionLate();
		}
		if (_UIScrollView != null)
		{
			_UIScrollView.RepositionLate();
		}
	}

	private void MailResourcesCount(PBReward reward)
	{
		// For type 7, arg1 is the item id (cast to int) and arg2 is the count. The early return
		// keeps ResSpr and ResNum untouched.
		if (reward.type == 7)
		{
            //道具奖励类型 道具ID 道具数量
			CreateRewardItem((int)reward.arg1,reward.arg2);

			if (HaveItemNoDis != null)
			{
				// The placeholder is hidden for any type 7 reward, even one that CreateRewardItem
				// skips.
				if (HaveItemNoDis.activeSelf)
				{
					HaveItemNoDis.SetActive(false);
				}
			}

			return;
		}
		else if (reward.type == 1)
		{
			ResSpr.spriteName = "TY-goldsmall";
		}
		else if (reward.type == 4)
		{
			ResSpr.spriteName = "ZY-oil";
		}
		else if (reward.type == 3)
		{
			ResSpr.spriteName = "ZY-electric";
		}
		else if (reward.type == 2)
		{
			ResSpr.spriteName = "ZY-uranium";
		}
		
		// Types other than 1 to 4 keep the previous sprite but still set the amount. The amount is
		// formatted by ToQianFenHaoString and prefixed with "+".
		ResNum.text = "+" + reward.arg1.ToQianFenHaoString();
	}

	private void CreateRewardItem(int itemId, int count)
	{
		// An id or count of zero or less adds no row.
		if (itemId <= 0 || count <= 0)
		{
			return;
		}

		// The prefab is loaded on first use and cached for later rewards of the same mail.
		if (rewardItemPrefab == null)
		{
			rewardItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailRewardItemInfo",false,true,true) as GameObject;
		}
		
		GameObject itemObj = NGUITools.AddChild(GetItemParent.gameObject, rewardItemPrefab);
		if (itemObj == null)
		{
			return;
		}
		
		MailRewardItem rewardItem = itemObj.GetComponent<MailRewardItem>();
		if (rewardItem == null)
		{
			return;
		}

		rewardItem.SetData(itemId, count);
	}

	public void OnClickDeleteMailBtn()
	{
		MessageCase mc = new MessageCase();
		mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
	}
	
	private void ClickDelete2(object obj)
	{
		if (MailGroupUI.Instance != null)
		{
			MailGroupUI.Instance.DeleteClickAfter(curGroupId,curArgId);
		}
		
		// Unlike the other delete paths, no loading indicator is opened here. The reply handler
		// still calls Close.
		Game.MailMgr.MailOnceDelete(MailId);
	}
	
	private void S2CMailDeleteOnceSuccess(PBLongs ays)
	{
		LittleLoading.Close();
		
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}
	
	public void OnClickPoint()
	{
		// Uses the stored gather point whatever the mail contained, so it goes to 0, 0 when row 5
		// was missing.
		WorldUIMain.Instance.CloseAllUIPanel();
		List<int> sceneLevelList = new List<int>();
		sceneLevelList.Add(1);
		sceneLevelList.Add(0);
		WorldUIMain.Instance.OnSceneChange(sceneLevelList,true);
		
		WorldUnit tmpUnit = World.TransformViewUnitToUnit(WorldUnitX,WorldUnitY);
		WorldUIMain.Instance.GotoPositionByUnit(tmpUnit.x, tmpUnit.y);
	}

}
