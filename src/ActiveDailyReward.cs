/*
 * Popup that lists the rewards of one score box and lets the player claim it.
 * InitActiveDailyReward pairs item ids with counts from the row, reuses hidden item widgets before
 * instantiating new ones under the table, and sets the claim button and title from CanGet.
 * GetReward then sends the stored box id and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiveDailyReward : ComponentBase
{
	public UILabel Title;
	public UIScrollView SV;
	public UITable table;
	public UIButton GetBtn;
	public GameObject RedLight;

	private void Awake()
	{
		this.ActiveDailyRewardItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ActiveDaily/ActiveDailyRewardItem", false, true, true);
	}

	public void InitActiveDailyReward(bool CanGet, ExlRow line)
	{
		bool flag = line == null;
		if (!flag)
		{
			string text = line.GetRowField(ExlField_PointsCorrespondingReward.Arg1_1).ToString();
			string text2 = line.GetRowField(ExlField_PointsCorrespondingReward.Arg1_2).ToString();
			// Arg1_1 holds item ids and Arg1_2 holds counts, matched by index. "101|102" with
			// "5|-1" shows only item 101 x5, because a -1 on either side skips the pair and ids
			// past the end of the counts are ignored. Non-numeric parts make int.Parse throw.
			string[] array = text.Split(new char[]
			{
				'|'
			});
			string[] array2 = text2.Split(new char[]
			{
				'|'
			});
			// Every pooled widget is hidden first, so only this row's rewards remain visible.
			for (int i = 0; i < this.ItemList.Count; i++)
			{
				this.ItemList[i].gameObject.SetActive(false);
			}
			for (int j = 0; j < array.Length; j++)
			{
				bool flag2 = j >= array2.Length;
				if (!flag2)
				{
					int num = int.Parse(array[j]);
					int num2 = int.Parse(array2[j]);
					bool flag3 = num != -1 && num2 != -1;
					if (flag3)
					{
						bool flag4 = false;
						for (int k = 0; k < this.ItemList.Count; k++)
						{
							bool flag5 = !this.ItemList[k].gameObject.activeSelf;
							if (flag5)
							{
								flag4 = true;
								this.ItemList[k].gameObject.SetActive(true);
								this.ItemList[k].InitActiveDailyRewardItem(num, num2);
								break;
							}
						}
						bool flag6 = !flag4;
						if (flag6)
						{
							GameObject gameObject = NGUITools.AddChild(this.table.gameObject, this.ActiveDailyRewardItemPrefab);
							ActiveDailyRewardItem component = gameObject.GetComponent<ActiveDailyRewardItem>();
							this.ItemList.Add(component);
							bool flag7 = component != null;
							if (flag7)
							{
								component.InitActiveDailyRewardItem(num, num2);
							}
						}
					}
				}
			}
			// The button and its highlight are enabled only when the box can be claimed.
			this.GetBtn.isEnabled = CanGet;
			this.RedLight.SetActive(CanGet);
			this.ScoreBoxID = (int)line.GetRowField(ExlField_PointsCorrespondingReward.ID);
			bool canGet = CanGet;
			if (canGet)
			{
				this.Title.text = ExlDataMgr.GetText(2000238);
			}
			else
			{
				this.Title.text = ExlDataMgr.GetText(2000240);
			}
			this.table.RepositionLate();
			this.SV.RepositionLate();
		}
	}

	public void Close()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	public void GetReward()
	{
		GameSendMsg.C2SActiveDailyBox(this.ScoreBoxID);
		this.Close();
	}

	private GameObject ActiveDailyRewardItemPrefab;
	private List<ActiveDailyRewardItem> ItemList = new List<ActiveDailyRewardItem>();
	private int ScoreBoxID;
}
