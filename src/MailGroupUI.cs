/*
 * Keeps one row for each mail group that the mail manager has cached and that still counts mail,
 * and rebuilds the rows whenever a mail event fires. Enabling the panel subscribes it to the
 * game's mail events and rebuilds the list at once; disabling it unsubscribes. When group counts
 * arrive, groups that have mail but are not cached yet are requested from the server.
 * GroupItemList maps each group key to its row object, and deleting a group removes both the row
 * and the cached mail.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 邮件分组界面: 每个邮件组(组id, 参数id)一条, 组里没有邮件时去掉这一条
/// </summary>
public class MailGroupUI : ComponentBase
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no panel exists.
	/// </summary>
	public static MailGroupUI Instance;

	public UITable GroupListParents;

	//组, 界面上这组的条目
	public Dictionary<MailGroupKey, GameObject> GroupItemList = new Dictionary<MailGroupKey, GameObject>();

	private GameObject groupItemPrefab;

	void Awake()
	{
		Instance = this;
		// Loaded once here and reused for every row that InitGroupUI adds.
		groupItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailGroupItem");
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void OnEnable()
	{
		Singleton<Game>.Instance.MailGroupInitCount += GroupCountUpdate;
		Singleton<Game>.Instance.MailGroupList += GroupCountUpdate;
		Singleton<Game>.Instance.MailInGroupCountEvent += InitGroupUI;
		Singleton<Game>.Instance.MailList += InitGroupUI;
		Singleton<Game>.Instance.MailNewEvent += MailNewInfo;
		Singleton<Game>.Instance.MailDeleteOnce += MailDeleteOnce;

		// Rebuilds straight away so the rows match data cached while the panel was disabled.
		InitGroupUI();
	}

	void OnDisable()
	{
		// Removes exactly the handlers added in OnEnable, so events stop calling into this panel
		// while it is disabled.
		Singleton<Game>.Instance.MailGroupInitCount -= GroupCountUpdate;
		Singleton<Game>.Instance.MailGroupList -= GroupCountUpdate;
		Singleton<Game>.Instance.MailInGroupCountEvent -= InitGroupUI;
		Singleton<Game>.Instance.MailList -= InitGroupUI;
		Singleton<Game>.Instance.MailNewEvent -= MailNewInfo;
		Singleton<Game>.Instance.MailDeleteOnce -= MailDeleteOnce;
	}

	/// <summary>
	/// 邮件页签打开时: 向服务器要收件箱和报告的各组邮件数
	/// </summary>
	public override void InitUI(params object[] paramsList)
	{
		// Only sends the two requests; the rows change later, when the count events call back into
		// this panel.
		GameSendMsg.MailInit((int)MailEnum.InboxMail);
		GameSendMsg.MailInit((int)MailEnum.ReportsMail);
	}

	/// <summary>
	/// 服务器给了各组的邮件数 (S2C_MAIL_INIT, S2C_MAIL_GROUP): 有邮件而还没取过的组去取它的邮件
	/// </summary>
	void GroupCountUpdate()
	{
		foreach (MailGroupKey key in Game.MailMgr.GetGroupCountKeys())
		{
			// Groups already in MailGroupList are skipped, so each count update asks only for
			// groups that have mail which is not cached yet.
			if (Game.MailMgr.GetGroupCountByType(key.GroupId, key.ArgId) > 0 && !Game.MailMgr.CheckGroupListContainKey(key.GroupId, key.ArgId))
			{
				GameSendMsg.MailGroupOpen(key.GroupId, key.ArgId);
			}
		}
		InitGroupUI();
	}

	/// <summary>
	/// 新邮件: 它的组还没取过时去取
	/// </summary>
	void MailNewInfo(S2CMaillInfo newInfo)
	{
		if (!Game.MailMgr.CheckGroupListContainKey(newInfo.group, newInfo.arg))
		{
			GameSendMsg.MailGroupOpen(newInfo.group, newInfo.arg);
		}
		InitGroupUI();
	}

	/// <summary>
	/// The deleted ids are not used; the whole list is rebuilt from the manager's state.
	/// </summary>
	void MailDeleteOnce(PBLongs ids)
	{
		InitGroupUI();
	}

	/// <summary>
	/// 每个取到的组一条: 组名, 邮件数, 未读数; 没有邮件的组去掉
	/// </summary>
	void InitGroupUI()
	{
		// Keys to drop are gathered first, because removing from GroupItemList while enumerating
		// its keys would throw.
		List<MailGroupKey> gone = new List<MailGroupKey>();
		foreach (MailGroupKey key in GroupItemList.Keys)
		{
			// A row goes when its group has left MailGroupList or its count has fallen to zero or
			// below.
			if (!Game.MailMgr.MailGroupList.ContainsKey(key) || Game.MailMgr.GetGroupCountByType(key.GroupId, key.ArgId) <= 0)
			{
				gone.Add(key);
			}
		}
		foreach (MailGroupKey key in gone)
		{
			Destroy(GroupItemList[key]);
			GroupItemList.Remove(key);
		}

		// Counts only the groups that are shown, so skipped empty groups leave no gaps: the third
		// shown group is named Group03.
		int i = 1;
		foreach (MailGroupKey key in Game.MailMgr.MailGroupList.Keys)
		{
			if (Game.MailMgr.GetGroupCountByType(key.GroupId, key.ArgId) <= 0)
			{
				continue;
			}
			GameObject item;
			if (!GroupItemList.TryGetValue(key, out item))
			{
				item = NGUITools.AddChild(GroupListParents.gameObject, groupItemPrefab);
				GroupItemList.Add(key, item);
			}
			// The table lays out its children by name, so the groups show in the order they are kept.
			item.name = "Group" + string.Format("{0:d2}", i);
			// Rows that already exist are refreshed as well, so changed totals and unread counts
			// show without recreating the row.
			item.GetComponent<MailGroupItem>().InitGroupItem(key.GroupId, key.ArgId);
			i++;
		}
		// Asks the table to lay out again after rows were added, removed or renamed.
		GroupListParents.repositionNow = true;
	}

	/// <summary>
	/// 删除一封邮件之前: 这是组里最后一封时, 组也去掉
	/// </summary>
	public void DeleteClickAfter(int groupId, long argId)
	{
		// Runs before the delete is applied, so a count of 1 means the mail being deleted is the
		// last one; a count of 0 also removes the group.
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
		// Both removals tolerate a missing key: TryGetValue skips the row, and Dictionary.Remove
		// simply returns false.
		MailGroupKey key = Game.MailMgr.GetGroupKey(groupId, argId);
		GameObject item;
		if (GroupItemList.TryGetValue(key, out item))
		{
			GroupItemList.Remove(key);
			// A row Unity has already destroyed compares equal to null, so Destroy is not called
			// on it again.
			if (item != null)
			{
				Destroy(item);
			}
		}
		// With the cached mail gone, a later count update that still shows mail in this group
		// requests that group again.
		Game.MailMgr.MailGroupList.Remove(key);
	}
}
