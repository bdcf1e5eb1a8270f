/*
 * Keeps local push messages keyed by an integer, each with a title, caption, text, a time in
 * milliseconds since 1970 and an on/off flag. Adding with an existing key replaces the old entry.
 * Update and remove take an enum, and its underlying value is used as the key. The account and
 * server names are only stored here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地推送的基类: 按key保存要推送的消息(标题, 内容, 推送时间), 可以修改和删除.
/// 推送时间是1970年起的毫秒(设备时间)
/// </summary>
public class PushBase : MonoBehaviour
{
	public class PushMsg
	{
		public int key;
		public string title;
		public string caption;
		public string msg;
		public long time;
		public bool ifOpen;
	}

	//账号名
	protected string accountName = string.Empty;
	//服务器名
	protected string serviceName = string.Empty;

	//key, 推送消息
	protected Dictionary<int, PushMsg> pushMsgs = new Dictionary<int, PushMsg>();

	public Dictionary<int, PushMsg> PushMsgs
	{
		get { return pushMsgs; }
	}

	/// <summary>
	/// 推送属于哪个账号哪个服务器
	/// </summary>
	public void SetAccountNameAndServiceName(string accountName, string serviceName)
	{
		this.accountName = accountName;
		this.serviceName = serviceName;
	}

	/// <summary>
	/// 1970年起的秒数
	/// </summary>
	public long ToUnixTime(DateTime time)
	{
		// Returns whole seconds with any fraction dropped, while AddPushMsgBase expects
		// milliseconds, so multiply by TimeUtils.MSEC_PER_SEC before passing the value on.
		return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	/// <summary>
	/// 添加一条推送, 同一个key的旧推送被替换
	/// </summary>
	public void AddPushMsgBase(int pushMsgKey, string title, string caption, string msg, long millisecondSince19700101, bool ifOpen)
	{
		PushMsg pushMsg = new PushMsg();
		pushMsg.key = pushMsgKey;
		pushMsg.title = title;
		pushMsg.caption = caption;
		pushMsg.msg = msg;
		pushMsg.time = millisecondSince19700101;
		pushMsg.ifOpen = ifOpen;
		// Assigning through the indexer replaces an entry with the same key instead of throwing,
		// as Add would.
		pushMsgs[pushMsgKey] = pushMsg;
	}

	/// <summary>
	/// 修改一条推送的一项
	/// </summary>
	public void UpdatePushMsg(Enum pushMsgKey, UpdateMsgKey updateKey, string value)
	{
		PushMsg pushMsg;
		// Convert.ToInt32 takes the enum's underlying value, so it must equal the int key used
		// when adding; an unknown key does nothing.
		if (!pushMsgs.TryGetValue(Convert.ToInt32(pushMsgKey), out pushMsg))
		{
			return;
		}
		switch (updateKey)
		{
			case UpdateMsgKey.pushMsgIfOpen:
				// Only the exact lowercase string "true" turns the message on; "True" or anything
				// else turns it off.
				pushMsg.ifOpen = value == "true";
				break;
		}
	}

	public void RemovePushMsg(Enum pushMsgKey)
	{
		// Removing a key that is not there does nothing.
		pushMsgs.Remove(Convert.ToInt32(pushMsgKey));
	}
}
