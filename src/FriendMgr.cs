/*
 * Keeps the client's friend state in step with server messages: the friend list, which also holds
 * one entry for the local player, the _YaoqingList and _BeiyaoqingList request lists, the block
 * list and per-friend chat histories. FriendInit rebuilds all of it from one snapshot, and most
 * other handlers apply one change and then call the matching Game notification. Unread counts live
 * in Game.ChatMgr.Count, with their total in ContactChatCount, and the delete, block and chat
 * handlers keep the two in step. The friend list is re-sorted with ScoutByPower whenever friends
 * are added or powers change.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;


public class FriendMgr
{
	private List<S2CFriendInfo> _FriendList = new List<S2CFriendInfo>();

	private List<S2CFriendApply> _YaoqingList = new List<S2CFriendApply>();

	private List<S2CFriendApply> _BeiyaoqingList = new List<S2CFriendApply>();

	private List<S2CFriendBlock> _BlockList = new List<S2CFriendBlock>();
	
	/// <summary>
	/// History per friend role id. FriendInit gives each friend except the local player an empty
	/// list, and ChatUpdate appends to it.
	/// </summary>
	public Dictionary<long, List<PBChatMessage>> FriendChatList = new Dictionary<long, List<PBChatMessage>>();

	private List<S2CFriendChat> friendchat = new List<S2CFriendChat>();

	public List<S2CFriendInfo> FriendList
	{
		get
		{
			return _FriendList;
		}
		set
		{
			_FriendList = value;
		}
	}

	public List<S2CFriendApply> YaoqingList
	{
		get
		{
			return _YaoqingList;
		}
		set
		{
			_YaoqingList = value;
		}
	}

	public List<S2CFriendApply> BeiyaoqingList
	{
		get
		{
			return _BeiyaoqingList;
		}
		set
		{
			_BeiyaoqingList = value;
		}
	}

	public List<S2CFriendBlock> BlockList
	{
		get
		{
			return _BlockList;
		}
		set
		{
			_BlockList = value;
		}
	}

	/// <summary>
	/// Builds an entry for the local player from ClientRoleInfo, the alliance tag and
	/// GetTotalPower, puts it into the cleared list with the server's friends and sorts the list.
	/// The request, block and chat lists are replaced by the snapshot's own list objects.
	/// </summary>
	public void FriendInit(S2CFriend info)
	{
		S2CFriendInfo temp = new S2CFriendInfo();
		temp.role_id = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		temp.name = Singleton<Game>.Instance.ClientRoleInfo.city_name;
		temp.alliance_Tag = Game.AlliancesMgr.AllianceInfo.tag;
		temp.vip_level = 0;
		temp.power = (int)Singleton<Game>.Instance.GetTotalPower();
		temp.avatar = Singleton<Game>.Instance.ClientRoleInfo.avatar;
		temp.online = true;
		this._FriendList.Clear();
		this._FriendList.Add(temp);
		this._FriendList.AddRange(info.friendInfo);
	    _FriendList.Sort(ScoutByPower);
		Game.C2CChangeOnlineNum();
		this._BeiyaoqingList = info.receive;
		this._YaoqingList = info.send;
		this._BlockList = info.block;
		this.friendchat = info.chat;
		// Each friend gets a fresh empty history that replaces any earlier one. Keys of roles
		// missing from the new list stay in the dictionary.
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				List<PBChatMessage> temp2 = new List<PBChatMessage>();
				if (FriendChatList.ContainsKey(item.role_id))
				{
					FriendChatList[item.role_id] = temp2;
				}
				else
				{
					FriendChatList.Add(item.role_id, temp2);
				}
			}
		}
		// Records are applied only for roles keyed above, so a record for a non-friend is dropped
		// here. FriendMessage instead adds any missing keys.
		foreach (S2CFriendChat item2 in friendchat)
		{
			if (FriendChatList.ContainsKey(item2.friend_id))
			{
				FriendChatList[item2.friend_id] = item2.record.message;
			}
		}
	}

	public void changAnllianceName()
	{
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				item.alliance_Tag = Game.AlliancesMgr.AllianceInfo.tag;
				break;
			}
		}
	}

	public void FriendMessage(S2CFriendChatLogin info)
	{
		foreach (S2CFriendChat item in info.record)
		{
			if (FriendChatList.ContainsKey(item.friend_id))
			{
				FriendChatList[item.friend_id] = item.record.message;
			}
			else
			{
				FriendChatList.Add(item.friend_id, item.record.message);
			}
		}
	}

	/// <summary>
	/// All entries with this id are marked, and Game is notified even when none match.
	/// FriendOffLine does the same with online set to false.
	/// </summary>
	public void FriendOnLine(PBLong info)
	{
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == info.value)
			{
				item.online = true;
			}
		}
		Game.S2COnlineUpdate(info.value);
	}

	public void FriendOffLine(PBLong info)
	{
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == info.value)
			{
				item.online = false;
			}
		}
		Game.S2COnlineUpdate(info.value);
	}

	public void FriendInviteResp(S2CFriendApply info)
	{
		this._YaoqingList.Add(info);
		Game.S2CFriendYaoqingUpdate();
	}

	public void S2CFriendInviteNotice(S2CFriendApply info)
	{
		this._BeiyaoqingList.Add(info);
		Game.S2CFriendBeiyaoaoqingUpdate();
	}

	/// <summary>
	/// Adds the friend and gives it a zero unread count and an empty history, then drops its
	/// request from _BeiyaoqingList. FriendAcceptNotice does the same but clears the entry from
	/// _YaoqingList.
	/// </summary>
	public void FriendAcceptResp(S2CFriendInfo info)
	{
		this._FriendList.Add(info);
	    _FriendList.Sort(ScoutByPower);
		// An entry already present for this role id is kept as it is, both here and in
		// FriendChatList below.
		if (!Game.ChatMgr.Count.ContainsKey(info.role_id))
			Game.ChatMgr.Count.Add(info.role_id, 0);
		List<PBChatMessage> temp = new List<PBChatMessage>();
		if (!FriendChatList.ContainsKey(info.role_id))
			FriendChatList.Add(info.role_id, temp);
		Game.S2CFriendUpdate(info);
		// The break right after Remove matters, because changing a List during foreach makes the
		// next iteration throw. Only the first matching request is removed.
		foreach (S2CFriendApply item in this._BeiyaoqingList)
		{
			if (item.invite_id == info.role_id)
			{
				this._BeiyaoqingList.Remove(item);
				Game.S2CFriendBeiyaoaoqingUpdate();
				break;
			}
		}
	}

	public void FriendAcceptNotice(S2CFriendInfo info)
	{
		this._FriendList.Add(info);
	    _FriendList.Sort(ScoutByPower);
		if (!Game.ChatMgr.Count.ContainsKey(info.role_id))
			Game.ChatMgr.Count.Add(info.role_id, 0);
		List<PBChatMessage> temp = new List<PBChatMessage>();
		if (!FriendChatList.ContainsKey(info.role_id))
			FriendChatList.Add(info.role_id, temp);
		Game.S2CFriendUpdate(info);
		foreach (S2CFriendApply item in this._YaoqingList)
		{
			if (item.invite_id == info.role_id)
			{
				this._YaoqingList.Remove(item);
				Game.S2CFriendYaoqingUpdate();
				break;
			}
		}
	}

	/// <summary>
	/// Removes the first request from this role in _BeiyaoqingList. FriendRejectNotice does the
	/// same on _YaoqingList.
	/// </summary>
	public void FriendRejectResp(PBLong info)
	{
		foreach (S2CFriendApply item in this._BeiyaoqingList)
		{
			if (item.invite_id == info.value)
			{
				this._BeiyaoqingList.Remove(item);
				Game.S2CFriendBeiyaoaoqingUpdate();
				break;
			}
		}
	}

	public void FriendRejectNotice(PBLong info)
	{
		foreach (S2CFriendApply item in this._YaoqingList)
		{
			if (item.invite_id == info.value)
			{
				this._YaoqingList.Remove(item);
				Game.S2CFriendYaoqingUpdate();
				break;
			}
		}
	}

	/// <summary>
	/// Subtracts the friend's unread count from the total and pushes the new total, then removes
	/// the friend and its history. For example, a total of 7 with Count[id] = 3 leaves 4.
	/// </summary>
	public void FriendDeleteResp(PBLong info)
	{
		if (Game.ChatMgr.Count.ContainsKey(info.value))
		{
			Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[info.value];
			Game.ChatMgr.Count.Remove(info.value);
			Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
		}
		foreach (S2CFriendInfo item in this._FriendList)
		{
			// An entry is removed only if FriendChatList also has its id. FriendInit gives the
			// local player no key, so the player's own entry is kept.
			if (item.role_id == info.value && FriendChatList.ContainsKey(info.value))
			{
				FriendChatList.Remove(info.value);
				this._FriendList.Remove(item);
				if (Game.ChatMgr.Count.ContainsKey(info.value))
				{
					Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[info.value];
					Game.ChatMgr.Count.Remove(info.value);
				}
				Game.S2CFriendDelete(info.value);
				break;
			}
		}
	}

	/// <summary>
	/// Same steps as FriendDeleteResp.
	/// </summary>
	public void FriendDeleteNotice(PBLong info)
	{
		if (Game.ChatMgr.Count.ContainsKey(info.value))
		{
			Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[info.value];
			Game.ChatMgr.Count.Remove(info.value);
			Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
		}
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == info.value && FriendChatList.ContainsKey(info.value))
			{
				FriendChatList.Remove(info.value);
				this._FriendList.Remove(item);
				if (Game.ChatMgr.Count.ContainsKey(info.value))
				{
					Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[info.value];
					Game.ChatMgr.Count.Remove(info.value);
				}
				Game.S2CFriendDelete(info.value);
				break;
			}
		}
	}

	public void SearchFriend(S2CPlayerInfoList info)
	{
		Game.S2CSearchFriend(info);
	}

	/// <summary>
	/// Records the block, then reuses the delete and reject handlers with the role id so the role
	/// leaves the friend list, its history and both request lists.
	/// </summary>
	public void FriendBlockResp(S2CFriendBlock info)
	{
		if (Game.ChatMgr.Count.ContainsKey(info.roleId))
		{
			Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[info.roleId];
			Game.ChatMgr.Count.Remove(info.roleId);
			Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
		}
		this._BlockList.Add(info);
		Game.S2CFriendBlockAdd(info);
		PBLong temp = new PBLong();
		temp.value = info.roleId;
		FriendDeleteResp(temp);
		FriendRejectResp(temp);
		FriendRejectNotice(temp);
		string m_name = string.Empty;
		if (info.allianceTag != string.Empty)
		{
			m_name = "(" + info.allianceTag + ")" + info.name;
		}
		else
		{
			m_name = info.name;
		}
	}

	public void FriendBlockNotice(PBLong info)
	{
		if (Game.ChatMgr.Count.ContainsKey(info.value))
		{
			Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[info.value];
			Game.ChatMgr.Count.Remove(info.value);
			Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
		}
		FriendDeleteResp(info);
		FriendRejectResp(info);
		FriendRejectNotice(info);
	}

	public void FriendUnBlockResp(PBLong info)
	{
		foreach (S2CFriendBlock item in this._BlockList)
		{
			if (item.roleId == info.value)
			{
				this._BlockList.Remove(item);
				Game.S2CFriendBlockDelete(info.value);
				break;
			}
		}
	}

	public void ChangeNameResp(string name)
	{
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				item.name = name;
				break;
			}
		}
	}

	public void FriendChangeNameNotice(PBLongStringKeyValue info)
	{
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == info.key)
			{
				item.name = info.value;
			}
		}
		Game.S2CFriendChangeNameNotice(info);
	}

	public void FriendChangePowerNotice(PBLongIntKeyValue info)
	{
		foreach (S2CFriendInfo item in this._FriendList)
		{
			if (item.role_id == info.key)
			{
				item.power = info.value;
			}
			// The local player's power is refreshed from GetTotalPower on every notice, whichever
			// role the notice names, before the re-sort.
			if (item.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				item.power = (int)Singleton<Game>.Instance.GetTotalPower();
			}
		}
        _FriendList.Sort(ScoutByPower);
		Game.S2CFriendChangePowerNotice(info);
	}

    /// <summary>
    /// Comparison for List.Sort that orders by power, highest first. For example, a = 500 and b =
    /// 800 returns 1, which puts a after b. On equal power it returns 1 when b is the local player,
    /// else 0.
    /// </summary>
    public static int ScoutByPower(S2CFriendInfo a, S2CFriendInfo b)
    {
        if (a.power < b.power)
        {
            return 1;
        }
        else if (a.power == b.power)
        {
            if (b.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                return 1;
            else
                return 0;
        }
        else
        {
            return -1;
        }
    }

	/// <summary>
	/// A key of 1 selects _BeiyaoqingList and any other key selects _YaoqingList. The value is the
	/// invite_id whose first match is removed.
	/// </summary>
	public void FriendApplyDeleteResp(PBLongKeyValue info)
	{
		if (info.key == 1)
		{
			foreach (S2CFriendApply item in this._BeiyaoqingList)
			{
				if (item.invite_id == info.value)
				{
					this._BeiyaoqingList.Remove(item);
					Game.S2CFriendBeiyaoaoqingUpdate();
					break;
				}
			}
		}
		else
		{
			foreach (S2CFriendApply item2 in this._YaoqingList)
			{
				if (item2.invite_id == info.value)
				{
					this._YaoqingList.Remove(item2);
					Game.S2CFriendYaoqingUpdate();
					break;
				}
			}
		}
	}


	/// <summary>
	/// Only type 4 messages are handled. A message is filed under role_id if that history exists,
	/// else under chatToRole, so it reaches the conversation whichever side the friend is on.
	/// </summary>
	public void ChatUpdate(PBChatMessage chatmessage)
	{
		if (chatmessage.type == 4)
		{
			if (FriendChatList.ContainsKey(chatmessage.role_id))
			{
				// A history holding more than 50 messages drops its oldest before adding, so one
				// that reaches 51 stays at 51: it goes 51, then 50, then 51.
				if (FriendChatList[chatmessage.role_id].Count > 50)
				{
					FriendChatList[chatmessage.role_id].RemoveAt(0);
				}
				FriendChatList[chatmessage.role_id].Add(chatmessage);
			}
			else if (FriendChatList.ContainsKey(chatmessage.chatToRole))
			{
				if (FriendChatList[chatmessage.chatToRole].Count > 50)
				{
					FriendChatList[chatmessage.chatToRole].RemoveAt(0);
				}
				FriendChatList[chatmessage.chatToRole].Add(chatmessage);
			}
			// The unread count rises only when ChatMgr's open chat is not a type 4 chat with this
			// sender or recipient, and only for a sender already in Count.
			if (Game.ChatMgr.type != 4 || (Game.ChatMgr.ID != chatmessage.role_id && Game.ChatMgr.ID != chatmessage.chatToRole))
			{
				if (Game.ChatMgr.Count.ContainsKey(chatmessage.role_id))
				{
					Game.ChatMgr.Count[chatmessage.role_id]++;
					Game.ChatMgr.ContactChatCount = 0;
					// The total is rebuilt as a sum over current friends. For example, Count A = 2
					// and B = 1 plus a new message from A gives A = 3 and a total of 4.
					foreach (S2CFriendInfo item in this._FriendList)
					{
						if (Game.ChatMgr.Count.ContainsKey(item.role_id))
						{
							Game.ChatMgr.ContactChatCount += Game.ChatMgr.Count[item.role_id];
						}
					}
					Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
				}
			}
			Game.S2CChatUpdate(chatmessage);
		}
	}
}
