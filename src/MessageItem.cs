/*
 * Holds a message id, its priority and its format arguments.
 */
using UnityEngine;

public class MessageItem
{
	public int MsgId;

	public EMsgPriority EMsgPriority;

	public object[] paramsList;
}
