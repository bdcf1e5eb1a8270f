/*
 * Two thread-safe queues carry work from background threads to the main thread: one holds received
 * messages, the other holds callbacks such as a finished connect, a connect-failure log or
 * handling a lost connection. _state is volatile because background tasks write it while the main
 * thread reads it. Closing drops any queued messages, and a loss reported for a socket object that
 * is no longer current is ignored.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The client's connection to the login and game servers. Connecting and reading run on background
/// threads; ProcessMsg, called each frame by Game.Update, runs the connect callbacks and hands each
/// received message to the handler on the main thread.
/// </summary>
public class SocketNetWorkMgr
{
	public enum SocketNetState
	{
		State_NotConnect = 1,
		State_Connecting,
		State_Connected,
		State_DisConnect
	}

	public SocketNetWork _SocketNetWork = new SocketNetWork();

	private volatile int _state = (int)SocketNetState.State_NotConnect;
	private GameProcessHandler _handler;
	/// <summary>
	/// When false, ProcessMsg still runs the queued callbacks but leaves messages in the queue
	/// until this is set back to true.
	/// </summary>
	private bool _eventProcess = true;
	private readonly ConcurrentQueue<MessageStruct> _messages = new ConcurrentQueue<MessageStruct>();
	private readonly ConcurrentQueue<Action> _mainThread = new ConcurrentQueue<Action>();

	public SocketNetWorkMgr()
	{
	}

	public int SocketState
	{
		get { return _state; }
	}

	public void SetGameProcessMsgHandle(IGameProcess handler)
	{
		_handler = new GameProcessHandler(handler.GameMessageProcess);
	}

	public void SetEventProcessState(bool state)
	{
		_eventProcess = state;
	}

	public void SocketConnect(string ip, ushort port, Action callback = null)
	{
		// The captured object is what Lost later compares with _SocketNetWork before it acts.
		SocketNetWork net = _SocketNetWork;
		// Set before the task starts, so a caller polling SocketState sees Connecting at once.
		_state = (int)SocketNetState.State_Connecting;
		Task.Run(() =>
		{
			try
			{
				// Received messages only go into the queue here; errors are turned into a Lost
				// call that runs on the main thread.
				net.Connect(ip, port, msg => _messages.Enqueue(msg), error => _mainThread.Enqueue(() => Lost(net, error)));
				// Reached only when Connect returned without throwing.
				_state = (int)SocketNetState.State_Connected;
				if (callback != null)
				{
					// The callback runs on the main thread during a later ProcessMsg, not on this
					// task.
					_mainThread.Enqueue(callback);
				}
			}
			catch (Exception e)
			{
				_state = (int)SocketNetState.State_DisConnect;
				// The warning is logged from ProcessMsg, and the callback is not called when the
				// connect fails.
				_mainThread.Enqueue(() => Debug.LogWarning("SocketConnect " + ip + ":" + port + " failed: " + e.Message));
			}
		});
	}

	private void Lost(SocketNetWork net, string error)
	{
		// Ignores the error when the socket object has changed or is still connected, so a late
		// error does not mark a live connection as lost.
		if (net == _SocketNetWork && !net.Connected)
		{
			_state = (int)SocketNetState.State_DisConnect;
			net.RaiseConnectError(error);
		}
	}

	public bool IsConnected()
	{
		return _SocketNetWork.Connected;
	}

	public void SocketClose()
	{
		_SocketNetWork.Close();
		_state = (int)SocketNetState.State_NotConnect;
		MessageStruct dropped;
		// Drains messages received before the close, so none of them reach the handler afterwards;
		// queued callbacks are kept.
		while (_messages.TryDequeue(out dropped))
		{
		}
	}

	public void DisConnectSocket(string error)
	{
		_SocketNetWork.Close();
		// Unlike SocketClose, the state becomes DisConnect, the error is raised and queued
		// messages stay.
		_state = (int)SocketNetState.State_DisConnect;
		_SocketNetWork.RaiseConnectError(error);
	}

	public bool SendNetMessage<T>(int action, T msg)
	{
		MemoryStream body = new MemoryStream();
		ProtoBuf.Serializer.Serialize<T>(body, msg);
		// Serialized with protobuf-net into a byte array, then sent under the action number.
		return Send(action, body.ToArray());
	}

	public bool SendNetEmptyMessage(int action)
	{
		// An empty body is sent for actions that carry no payload.
		return Send(action, new byte[0]);
	}

	private bool Send(int action, byte[] body)
	{
		try
		{
			// A send failure is logged and returned as false instead of being thrown to the
			// caller.
			return _SocketNetWork.Send(action, body);
		}
		catch (Exception e)
		{
			Debug.LogWarning("send " + action + " failed: " + e.Message);
			return false;
		}
	}

	public void ProcessMsg()
	{
		Action action;
		// Callbacks run first, so a connect callback runs before any messages handled in the same
		// frame.
		while (_mainThread.TryDequeue(out action))
		{
			action();
		}
		MessageStruct msg;
		// The condition is checked again for every message, so a handler that turns event
		// processing off stops the rest of this frame's messages.
		while (_eventProcess && _handler != null && _messages.TryDequeue(out msg))
		{
			_handler(msg);
		}
	}
}
