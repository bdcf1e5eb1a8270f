using System.Collections.Generic;
using net_pb;

/// <summary>
/// 聊天管理: 王国和联盟频道的聊天记录, 私聊和聊天室的未读数, 当前打开的聊天(类型和对象)
/// </summary>
public class ChatMgr
{
	//每个频道保留的最多条数
	private const int MAX_CHAT_COUNT = 50;

	//王国频道
	public List<PBChatMessage> KingdomChatList = new List<PBChatMessage>();
	//联盟频道
	public List<PBChatMessage> AllianceChatList = new List<PBChatMessage>();

	//当前打开的聊天类型 (EPBChatType, 4:私聊)
	public int type;
	//当前私聊对象的角色id
	public long ID;

	//角色id, 这个联系人的未读数
	public Dictionary<long, int> Count = new Dictionary<long, int>();
	//私聊未读总数
	public int ContactChatCount;
	//聊天室未读总数
	public int ChatRoomChatCount;
	//所在的聊天室, 按聊天室id
	public Dictionary<long, S2CChatRoomInfo> ChatRooms = new Dictionary<long, S2CChatRoomInfo>();

	public ChatMgr()
	{
	}

	public void Update()
	{
	}

	/// <summary>
	/// 私聊未读数变化通知界面
	/// </summary>
	public void ChangeMessageNum()
	{
		Game.C2CChangeMessageNum(ContactChatCount);
	}

	/// <summary>
	/// 聊天室未读数变化
	/// </summary>
	public void ChangeRoomMessageNum(int num)
	{
		ChatRoomChatCount = num;
		Game.C2CChangeRoomMessageNum(ChatRoomChatCount);
	}

	/// <summary>
	/// 创建, 加入, 改欢迎词, 升降职后的聊天室 (S2C_CHATROOM_*_RESP)
	/// </summary>
	public void UpdateChatRoom(S2CChatRoomInfo info)
	{
		ChatRooms[info.chatRoom_id] = info;
		Game.S2CChatRoomUpdate(info);
	}

	/// <summary>
	/// 退出或被踢出的聊天室
	/// </summary>
	public void RemoveChatRoom(PBLong info)
	{
		ChatRooms.Remove(info.value);
		Game.S2CChatRoomDeleteUpdate(info);
	}

	/// <summary>
	/// 离开联盟时清掉联盟频道
	/// </summary>
	public void ClearAllianceMessage()
	{
		AllianceChatList.Clear();
	}

	/// <summary>
	/// 收到一条王国或联盟频道的聊天 (S2C_CHAT_RESP)
	/// </summary>
	public void AddChatMessage(PBChatMessage info)
	{
		if (info.type == (int)EPBChatType.PBType_Kingdom)
		{
			AddToList(KingdomChatList, info);
		}
		else if (info.type == (int)EPBChatType.PBType_Alliance)
		{
			AddToList(AllianceChatList, info);
		}
		Game.S2CChatUpdate(info);
	}

	/// <summary>
	/// 联盟频道的聊天记录 (S2C_CHAT_ALLIANCE_RECORD_RESP)
	/// </summary>
	public void InitAllianceChat(PBChatRecord info)
	{
		AllianceChatList.Clear();
		foreach (PBChatMessage message in info.message)
		{
			AddToList(AllianceChatList, message);
		}
		Game.S2CAllianceChatUpdate(info);
	}

	/// <summary>
	/// 王国频道的聊天记录 (S2C_CHAT_WORLD_INIT_RESP)
	/// </summary>
	public void InitKingdomChat(PBChatRecord info)
	{
		KingdomChatList.Clear();
		foreach (PBChatMessage message in info.message)
		{
			AddToList(KingdomChatList, message);
		}
		Game.S2CKingdomChatUpdate(info);
	}

	private void AddToList(List<PBChatMessage> list, PBChatMessage info)
	{
		if (list.Count >= MAX_CHAT_COUNT)
		{
			list.RemoveAt(0);
		}
		list.Add(info);
	}
}
