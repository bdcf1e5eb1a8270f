/*
 * Lays out reward cells for a quest in rows of three, reusing cells kept in itemList by position.
 * Init resets the position counter and layout values, then fills one cell per shown reward through
 * GetGameObj. It destroys cells beyond the last index via ClearUnuseItem and can stretch a
 * background sprite's bottom anchor under the last cell. The whole object is left inactive when
 * Init returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestReward : MonoBehaviour 
{
	GameObject prefab;

	// 当前项
	int index;
	// 物品列表记录引用
	Dictionary<int, GameObject> itemList = new Dictionary<int, GameObject>(); 
	
	/// <summary>
	/// Layout origin: the first row sits at y -80 with columns at x -150, 40 and 230; Init restores
	/// these before every layout.
	/// </summary>
	int height = -80;
	int width1 = -150;
	int width2 = 40;
	int width3 = 230;
	
	// 取项
	GameObject GetGameObj(GameObject prefab)
	{
		// Cells are keyed by order, so the nth reward reuses the nth cell from an earlier call,
		// and index advances either way.
		if(itemList.ContainsKey(index))
		{
			GameObject item = itemList[index];
			index++;
			return item;
		}
		else
		{
			GameObject child = NGUITools.AddChild(gameObject, prefab);
			itemList.Add(index, child);
			index++;
			return child;
		}
	}
	
	// 隐藏多余项
	void ClearUnuseItem()
	{
		// Keys are gathered first because removing from a Dictionary while enumerating it throws.
		List<int> keys = new List<int>();

		foreach(KeyValuePair<int, GameObject> de in itemList)
		{
			int key = de.Key;
			if(key >= index)
				keys.Add(key);
		}

		foreach(int key in keys)
		{
			GameObject go = itemList[key];
			Destroy(go);

			itemList.Remove(key);
		}
	}
	
	// 初始化
	public void Init(List<net_pb.PBReward> list, UISprite bg = null)
	{
		if(prefab == null)
		{
			prefab = GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItem",false, true, true) as GameObject;
		}
		
		index = 0;
		height = -80;
		width1 = -150;
		width2 = 40;
		width3 = 230;
		gameObject.SetActive(true);
		
		// 添加items
		int temp = 1;

		foreach (net_pb.PBReward reward in list)
		{
			// Type 2 rewards are skipped when arg2 is not 1 and arg1 is 0; a skipped reward takes
			// no cell and no slot.
			if(reward.type == 2)
			{
				if(reward.arg2 != 1 && reward.arg1 == 0)
					continue;
			}
			
			GameObject tempObj = GetGameObj(prefab);
			
			UILabel num = tempObj.GetComponentInChildren<UILabel>();
			
			string str = GameCoinUtil.ToQianFenHaoString(reward.arg1);
			
			num.text = str;
			
			string iconPath = string.Empty;
			string itemName;
			int itemType = 0;
			
			// When arg2 is 1, arg1 is used as an Item table id, and the label shows the item name
			// instead of the amount.
			if(reward.arg2 == 1)		// 静态物品
			{
				iconPath = RewardTools.GetRewardIconPathByArgs(reward, out itemName);
				
				itemType = (int)ExlDataMgr.Item.GetRowById((int)reward.arg1).GetRowField(ExlField_Item.ItemType);
				
				num.text = itemName;
				
				
			}
			else
			{
				iconPath = RewardTools.GetRewardIconPath(reward);
			}
			
			QuestRewardItem comp = tempObj.GetComponent<QuestRewardItem>();
			
			// Types 1 to 4 with arg2 other than 1 show an atlas sprite; all others show a loaded
			// texture, framed unless the type is 9.
			if(reward.arg2 != 1 && (reward.type == 3 || reward.type == 4 || reward.type == 2 || reward.type == 1))
			{
				string spriteName = string.Empty;
				switch(reward.type)
				{
					case 1:			// 军饷
						spriteName = "TY-goldsmall";
						break;
		
					case 4:			// 石油
						spriteName = "ZY-oil";
						break;
				
					case 2:			// 矿石
						spriteName = "ZY-uranium";
						break;
			
					case 3:			// 白银
						spriteName = "ZY-electric";
						break;
				}
				
				comp.ResSprite.gameObject.SetActive(true);
				comp.TextureObj.gameObject.SetActive(false);
				comp.Kuang.SetActive(false);				

				comp.ResSprite.spriteName = spriteName;
				comp.ResSprite.MakePixelPerfect();
			}
			else
			{
				comp.ResSprite.gameObject.SetActive(false);
				comp.TextureObj.gameObject.SetActive(true);

				if(reward.type != 9)
					comp.Kuang.SetActive(true);
				else
					comp.Kuang.SetActive(false);
				
				comp.TextureObj.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
			}
			
			if(itemType == 39)
			{
				comp.TextureObj.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
			
			Vector3 itemPos = Vector3.zero;
			
			// temp counts placed cells from 1: cells 1, 2 and 3 fill the row's three columns, and
			// the third lowers height by 30, so cell 4 lands at (-150, -110).
			if(temp % 3 == 1)
			{
				itemPos = new Vector3(width1, height, 0);
			}
			else if(temp % 3 == 2)
			{
				itemPos = new Vector3(width2, height, 0);
			}
			else if(temp % 3 == 0)
			{
				itemPos = new Vector3(width3, height, 0);
				height -= 30;
			}
			
			temp++;
			
			tempObj.transform.localPosition = itemPos;
			
			if(bg != null)
			{
				// The bottom anchor is retargeted on every cell, so it ends 20 units below the
				// last one.
				bg.bottomAnchor.target = tempObj.transform;
				bg.bottomAnchor.relative = 0;
				bg.bottomAnchor.absolute = -20;
				
				bg.ResetAnchors();
				bg.UpdateAnchors();
			}
		}
		
		ClearUnuseItem();

		gameObject.SetActive(false);
	}

}
