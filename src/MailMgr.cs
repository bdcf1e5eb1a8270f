/*
 * Caches mail for each group key, which is a group id plus an argument id. It holds the fetched
 * mail lists, the server's total and unread count for each group, and the draft and contacts used
 * when writing mail. Server replies come in through SetGroupCount, SetGroupMail, AddGroupMail,
 * AddNewMail and DeleteMail, while UI code reads the counts and opens mail views. A group's total
 * comes from the server figure when there is one and otherwise from the length of the cached list.
 * Unread counts are clamped at zero, and a group counts as inbox or report by its group id alone.
 */
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 邮件管理: 按组(组id, 参数id)保存服务器发来的邮件, 每组的邮件数和未读数, 写邮件时的草稿和联系人.
/// 玩家组(PLAYER_GROUP, PLAYER_ALLIANCE_GROUP)是收件箱, 其余的组是报告
/// </summary>
public class MailMgr
{
	//组, 这组已经取到的邮件
	public Dictionary<MailGroupKey, MailGroupInfo> MailGroupList = new Dictionary<MailGroupKey, MailGroupInfo>();

	//组, 服务器上这组的邮件数
	private Dictionary<MailGroupKey, int> mGroupCount = new Dictionary<MailGroupKey, int>();
	//组, 这组的未读数
	private Dictionary<MailGroupKey, int> mGroupNotCount = new Dictionary<MailGroupKey, int>();

	//写邮件的收件人, 标题, 内容
	public string MailSendName = string.Empty;
	public string MailSendSub = string.Empty;
	public string MailSendDesc = string.Empty;
	//发过邮件的联系人
	public List<string> MailLinkMan = new List<string>();

	//打开的是玩家邮件 / 联盟邮件
	public bool IsOpenPlayerMail;
	public bool IsOpenAllianceMail;
	//是否从组列表打开的邮件
	public bool IsOpenByGroupList;
	//打开的邮件在列表里的位置
	public int MailIndex;

	/// <summary>
	/// 收件箱的未读数
	/// </summary>
	public int InboxCount
	{
		// Sums the unread counts of PLAYER_GROUP and PLAYER_ALLIANCE_GROUP groups only; see
		// GetNotCount.
		get { return GetNotCount(true); }
	}

	/// <summary>
	/// 报告的未读数
	/// </summary>
	public int ReportsCount
	{
		// Every other group id counts here, so InboxCount plus ReportsCount covers all recorded
		// unread counts.
		get { return GetNotCount(false); }
	}

	public bool CheckGroupListContainKey(int groupId, long argId)
	{
		// The lookup uses a freshly built key, so it matches through MailGroupKey's own equality
		// and hash.
		return MailGroupList.ContainsKey(new MailGroupKey(groupId, argId));
	}

	public MailGroupKey GetGroupKey(int groupId, long argId)
	{
		MailGroupKey key = new MailGroupKey(groupId, argId);
		// A linear scan that returns the stored key instance equal to the new one; when nothing is
		// cached, the new key itself comes back.
		foreach (MailGroupKey groupKey in MailGroupList.Keys)
		{
			if (groupKey.Equals(key))
			{
				return groupKey;
			}
		}
		return key;
	}

	/// <summary>
	/// 这组的邮件数: 服务器给的数, 没有时是已经取到的数
	/// </summary>
	public int GetGroupCountByType(int groupId, long argId)
	{
		MailGroupKey key = new MailGroupKey(groupId, argId);
		int count;
		// The server total is used even when the cached mail differs: with a total of 5 and 3
		// cached mails, this returns 5.
		if (mGroupCount.TryGetValue(key, out count))
		{
			return count;
		}
		MailGroupInfo info;
		if (MailGroupList.TryGetValue(key, out info))
		{
			return info.GroupMail.mails.Count;
		}
		// Returns 0 for a group that was neither counted by the server nor fetched.
		return 0;
	}

	/// <summary>
	/// 服务器给过邮件数的组
	/// </summary>
	public List<MailGroupKey> GetGroupCountKeys()
	{
		// Returns a copy, so mGroupCount can change while a caller is looping over the result.
		return new List<MailGroupKey>(mGroupCount.Keys);
	}

	/// <summary>
	/// 这组的未读数
	/// </summary>
	public int GetGroupNotCountByType(int groupId, long argId)
	{
		int count;
		// TryGetValue leaves count at 0 when the group has no entry.
		mGroupNotCount.TryGetValue(new MailGroupKey(groupId, argId), out count);
		return count;
	}

	/// <summary>
	/// 这组的邮件是否已经从服务器取过 0:没有 1:取过
	/// </summary>
	public int GetGroupIsOpenedByType(int groupId, long argId)
	{
		// Returns 1 when MailGroupList holds the key and 0 otherwise; the number of cached mails
		// plays no part.
		return CheckGroupListContainKey(groupId, argId) ? 1 : 0;
	}

	/// <summary>
	/// 服务器给的一组的邮件数和未读数 (S2C_MAIL_INIT, S2C_MAIL_GROUP, S2C_MAIL_GROUP_NUM)
	/// </summary>
	public void SetGroupCount(int groupId, long argId, int count, int notCount)
	{
		MailGroupKey key = new MailGroupKey(groupId, argId);
		// Both values are overwritten, not added to, so a repeated reply for the same group leaves
		// the latest figures.
		mGroupCount[key] = count;
		mGroupNotCount[key] = notCount;
	}

	/// <summary>
	/// 打开一组时服务器发来的邮件 (S2C_MAIL), 组是邮件上的组id和参数id
	/// </summary>
	public void SetGroupMail(S2CGroupMail groupMail)
	{
		// An empty reply is ignored, because the group key is read from the first mail and there
		// is none.
		if (groupMail.mails.Count == 0)
		{
			return;
		}
		// The whole entry is replaced, so mail cached earlier for this group, including mail put
		// in by AddNewMail, gives way to this reply.
		MailGroupInfo info = new MailGroupInfo();
		info.GroupMail = groupMail;
		// Every mail in the reply is filed under the first mail's group and arg.
		MailGroupList[GetGroupKey(groupMail.mails[0].group, groupMail.mails[0].arg)] = info;
	}

	/// <summary>
	/// 加载更多的邮件 (S2C_MAIL_LOAD_MORE_RESP), 接在这组后面
	/// </summary>
	public void AddGroupMail(S2CGroupMail groupMail)
	{
		foreach (S2CMaillInfo mail in groupMail.mails)
		{
			// Each mail finds or creates its own group, so one reply can touch several groups.
			MailGroupInfo info = GetGroupInfo(mail.group, mail.arg, true);
			// Mail already cached under the same id is skipped, so a repeated load-more reply adds
			// nothing twice.
			if (FindMail(info, mail.id) == null)
			{
				info.GroupMail.mails.Add(mail);
			}
		}
	}

	/// <summary>
	/// 新邮件 (S2C_MAIL_NEW_INFO): 放在这组最前面, 邮件数和未读数加一
	/// </summary>
	public void AddNewMail(S2CMaillInfo mail)
	{
		MailGroupKey key = GetGroupKey(mail.group, mail.arg);
		MailGroupInfo info;
		// If this group's mail was never fetched, the mail itself is not cached and only the
		// counts change.
		if (MailGroupList.TryGetValue(key, out info))
		{
			info.GroupMail.mails.Insert(0, mail);
		}
		// Raises the current total by one: a server total of 4 becomes 5, and a group with no
		// count and no cache becomes 1.
		mGroupCount[key] = GetGroupCountByType(mail.group, mail.arg) + 1;
		// State 0 means unread throughout this class, so only such mail raises the unread count.
		if (mail.state == 0)
		{
			mGroupNotCount[key] = GetGroupNotCountByType(mail.group, mail.arg) + 1;
		}
	}

	/// <summary>
	/// 打开邮件: 打开它的界面, 保存打开的信息, 未读变成已读时未读数减一
	/// </summary>
	public void ClickOpenMail(S2CMaillInfo mail)
	{
		// The view opens first; the cache is updated only when the mail is found in its cached
		// group.
		OpenMail(mail, false);
		MailGroupInfo info = GetGroupInfo(mail.group, mail.arg, false);
		if (info == null)
		{
			return;
		}
		for (int i = 0; i < info.GroupMail.mails.Count; i++)
		{
			if (info.GroupMail.mails[i].id == mail.id)
			{
				// The unread count drops only when the cached state goes from 0 to something else,
				// so reopening a mail already read changes nothing.
				if (info.GroupMail.mails[i].state == 0 && mail.state != 0)
				{
					ReduceNotCount(mail.group, mail.arg);
				}
				// The incoming object replaces the cached one, so later lookups see its state.
				info.GroupMail.mails[i] = mail;
				return;
			}
		}
	}

	/// <summary>
	/// 邮件的界面: 它带的战报, 侦查, 被侦查, 采集, 运输, 小奇迹的界面, 或它的类型(branch_type)的界面, 其余是信;
	/// 分享的邮件(isShare)打开时没有删除, 分享按钮
	/// </summary>
	public void OpenMail(S2CMaillInfo mail, bool isShare)
	{
		// A missing attachment is swapped for an empty one, so the null checks below fall through
		// and the view is chosen by branch_type alone.
		S2CAccessory has = mail.accessory ?? new S2CAccessory();
		int type = mail.branch_type;
		// Attachment parts are checked in this order, and the first one present wins: a mail with
		// both fightMail and watchMail opens MailInfoWar. A mail with no parts and branch_type 23
		// falls in the 22 to 25 range and opens MailInfoResource.
		string view = has.fightMail != null ? "MailInfoWar" : has.watchMail != null ? "MailInfoSpyOnSuccess"
			: has.beWatch != null ? "MailInfoSpyOnFailure" : has.gath != null ? "MailInfoResourceCollection"
			: has.transport != null ? "MailInfoTransport" : has.miniWonder != null ? "MailPlayerInboxMinMiracle"
			: type == 13 || type == 14 || (type >= 22 && type <= 25) || type == 60 ? "MailInfoResource"
			: type == 6 ? "MailInfoOccupySuccess" : "MailPlayerInbox";
		// The view name is appended to the folder path, so each name must match a prefab in
		// Prefabs/Mail.
		ComponentBase ui = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/" + view, 0);
		// Only the war and spy-success views receive isShare; the other views get the mail alone.
		if (ui is MailInfoWar)
		{
			((MailInfoWar)ui).InitMailInfoWar(mail, isShare);
		}
		else if (ui is MailInfoSpyOnSuccess)
		{
			((MailInfoSpyOnSuccess)ui).Init(mail, isShare);
		}
		else if (ui is MailInfoSpyOnFailure)
		{
			((MailInfoSpyOnFailure)ui).Init(mail);
		}
		else if (ui is MailInfoResourceCollection)
		{
			((MailInfoResourceCollection)ui).Init(mail);
		}
		else if (ui is MailInfoTransport)
		{
			((MailInfoTransport)ui).InitMailInfoResource(mail);
		}
		else if (ui is MailPlayerInboxMinMiracle)
		{
			((MailPlayerInboxMinMiracle)ui).InitMailPlayerInbox(mail);
		}
		else if (ui is MailInfoResource)
		{
			((MailInfoResource)ui).InitMailInfoResource(mail);
		}
		else if (ui is MailInfoOccupySuccess)
		{
			((MailInfoOccupySuccess)ui).InitS2CMailInfoResourceCollection(mail);
		}
		else if (ui is MailPlayerInbox)
		{
			((MailPlayerInbox)ui).InitMailPlayerInbox(mail);
		}
	}

	/// <summary>
	/// 领取了邮件的奖励: 邮件变成已读, 没有奖励
	/// </summary>
	public void GetRewardUpdateState(int groupId, long argId, long mailId)
	{
		// FindMail returns null for a missing group, so an unknown group or mail ends the call
		// with no change.
		S2CMaillInfo mail = FindMail(GetGroupInfo(groupId, argId, false), mailId);
		if (mail == null)
		{
			return;
		}
		// Checked before the state is set to 1, so claiming the same reward twice lowers the
		// unread count only once.
		if (mail.state == 0)
		{
			ReduceNotCount(groupId, argId);
		}
		mail.state = 1;
		mail.have_reward = false;
	}

	/// <summary>
	/// 删除一封邮件(发给服务器)
	/// </summary>
	public void MailOnceDelete(long mailId)
	{
		// Starts as a report delete and becomes an inbox delete only when the mail is found in a
		// cached inbox group; a mail that is not cached is sent as a report delete.
		int mailType = (int)MailEnum.ReportsMail;
		foreach (KeyValuePair<MailGroupKey, MailGroupInfo> group in MailGroupList)
		{
			if (FindMail(group.Value, mailId) != null && IsInbox(group.Key.GroupId))
			{
				mailType = (int)MailEnum.InboxMail;
			}
		}
		List<long> mailIds = new List<long>();
		mailIds.Add(mailId);
		GameSendMsg.MailDeleteOnce(mailType, mailIds);
	}

	/// <summary>
	/// 服务器删除了邮件 (S2C_MAIL_DELETE_RESP): 从组里去掉, 邮件数减一, 未读的未读数减一
	/// </summary>
	public void DeleteMail(PBLongs ids)
	{
		// Each id is searched for across all groups, and ids found in no group are skipped.
		foreach (long id in ids.ids)
		{
			foreach (KeyValuePair<MailGroupKey, MailGroupInfo> group in MailGroupList)
			{
				S2CMaillInfo mail = FindMail(group.Value, id);
				if (mail == null)
				{
					continue;
				}
				group.Value.GroupMail.mails.Remove(mail);
				int count = GetGroupCountByType(group.Key.GroupId, group.Key.ArgId);
				// The total is clamped at zero: a total of 3 becomes 2, and a total of 0 stays 0.
				mGroupCount[group.Key] = count > 0 ? count - 1 : 0;
				if (mail.state == 0)
				{
					ReduceNotCount(group.Key.GroupId, group.Key.ArgId);
				}
				// Stops at the first group that holds the id, so a mail is removed from one group
				// only.
				break;
			}
		}
	}

	private MailGroupInfo GetGroupInfo(int groupId, long argId, bool create)
	{
		// Uses GetGroupKey, so a new entry is stored under the freshly built key when no stored
		// key matches.
		MailGroupKey key = GetGroupKey(groupId, argId);
		MailGroupInfo info;
		// With create false, a missing group returns null, which FindMail and ClickOpenMail both
		// check for.
		if (!MailGroupList.TryGetValue(key, out info) && create)
		{
			info = new MailGroupInfo();
			MailGroupList.Add(key, info);
		}
		return info;
	}

	private S2CMaillInfo FindMail(MailGroupInfo info, long mailId)
	{
		if (info == null)
		{
			return null;
		}
		// A linear search by id in list order; the first match wins.
		foreach (S2CMaillInfo mail in info.GroupMail.mails)
		{
			if (mail.id == mailId)
			{
				return mail;
			}
		}
		return null;
	}

	private void ReduceNotCount(int groupId, long argId)
	{
		int notCount = GetGroupNotCountByType(groupId, argId);
		// Clamped at zero, so an extra decrease never gives a negative unread count; for an
		// unknown group it stores an entry of 0.
		mGroupNotCount[new MailGroupKey(groupId, argId)] = notCount > 0 ? notCount - 1 : 0;
	}

	private bool IsInbox(int groupId)
	{
		// Only these two group ids count as inbox; every other id counts as a report.
		return groupId == (int)MailGroupType.PLAYER_GROUP || groupId == (int)MailGroupType.PLAYER_ALLIANCE_GROUP;
	}

	private int GetNotCount(bool inbox)
	{
		int count = 0;
		// Only groups with an unread entry are summed; a group that was never counted adds
		// nothing.
		foreach (KeyValuePair<MailGroupKey, int> group in mGroupNotCount)
		{
			if (IsInbox(group.Key.GroupId) == inbox)
			{
				count += group.Value;
			}
		}
		return count;
	}
}
