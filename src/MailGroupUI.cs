using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邮件分组界面: 每个邮件组(组id, 参数id)一条, 组里没有邮件时去掉这一条
/// </summary>
public class MailGroupUI : ComponentBase
{
	public static MailGroupUI Instance;

	//组, 界面上这组的条目
	public Dictionary<MailGroupKey, GameObject> GroupItemList = new Dictionary<MailGroupKey, GameObject>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// 删除一封邮件之前: 这是组里最后一封时, 组也去掉
	/// </summary>
	public void DeleteClickAfter(int groupId, long argId)
	{
		if (Game.MailMgr.GetGroupCountByType(groupId, argId) <= 1)
		{
			DeleteMailInfo(groupId, argId);
		}
	}

	/// <summary>
	/// 去掉一个组: 界面上的条目和缓存的邮件
	/// </summary>
	public void DeleteMailInfo(int groupId, long argId)
	{
		MailGroupKey key = Game.MailMgr.GetGroupKey(groupId, argId);
		GameObject item;
		if (GroupItemList.TryGetValue(key, out item))
		{
			GroupItemList.Remove(key);
			if (item != null)
			{
				Destroy(item);
			}
		}
		Game.MailMgr.MailGroupList.Remove(key);
	}
}
