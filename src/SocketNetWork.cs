/*
 * Keeps one TCP connection to the server and turns frames into bytes both ways. Connect opens a
 * link and starts a background thread that reads frames and hands each one to onMessage on that
 * thread. Send builds a frame with Frame and writes it under a lock. Close marks the current link
 * closed before it closes the socket, so the read error that follows never reaches onLost.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

public delegate void SocketDidConnectError(string error);

/// <summary>
/// One socket connection: frames are a 4-byte big-endian length of what follows, a 4-byte big-endian
/// action code, then the protobuf body. Received frames are handed to onMessage from the read thread.
/// </summary>
public class SocketNetWork
{
	public event SocketDidConnectError OnSocketDidConnectError;

	/// <summary>
	/// One connection's client, stream and closed flag, so that a read thread of a closed
	/// connection never reports on the connection that replaced it.
	/// </summary>
	private class Link
	{
		public TcpClient client;
		public NetworkStream stream;
		public volatile bool closed;
	}

	private Link _link;
	private readonly object _sendLock = new object();

	public bool Connected
	{
		get
		{
			Link link = _link;
			// Reads _link once, so a Connect or Close on another thread cannot swap it between
			// these checks.
			return link != null && !link.closed && link.client.Connected;
		}
	}

	public void Connect(string ip, ushort port, Action<MessageStruct> onMessage, Action<string> onLost)
	{
		Link link = new Link();
		link.client = new TcpClient();
		link.client.NoDelay = true;
		link.client.Connect(ip, port);
		link.stream = link.client.GetStream();
		_link = link;
		// The reader is given this link, not the _link field, so after a reconnect it still sees
		// only its own closed flag.
		Thread reader = new Thread(() => ReadLoop(link, onMessage, onLost));
		reader.IsBackground = true;
		reader.Start();
	}

	private void ReadLoop(Link link, Action<MessageStruct> onMessage, Action<string> onLost)
	{
		try
		{
			byte[] head = new byte[8];
			while (!link.closed)
			{
				ReadFull(link.stream, head, 4);
				int length = ReadInt(head, 0);
				ReadFull(link.stream, head, 4);
				int action = ReadInt(head, 0);
				// The length counts the action code too: a header of 00 00 00 0C gives an 8-byte
				// body. A length under 4 makes the size negative, the allocation throws, and the
				// link ends as lost.
				byte[] body = new byte[length - 4];
				ReadFull(link.stream, body, body.Length);
				onMessage(new MessageStruct(action, body));
			}
		}
		catch (Exception e)
		{
			// Only the first failure of a link that Close did not end reaches onLost.
			if (!link.closed)
			{
				link.closed = true;
				onLost(e.Message);
			}
		}
	}

	private static void ReadFull(Stream stream, byte[] buffer, int count)
	{
		int read = 0;
		while (read < count)
		{
			int n = stream.Read(buffer, read, count - read);
			if (n <= 0)
			{
				throw new IOException("connection closed by the server");
			}
			read += n;
		}
	}

	private static int ReadInt(byte[] b, int offset)
	{
		return (b[offset] << 24) | (b[offset + 1] << 16) | (b[offset + 2] << 8) | b[offset + 3];
	}

	public static byte[] Frame(int action, byte[] body)
	{
		byte[] frame = new byte[8 + body.Length];
		// A 10-byte body gives length 14 and an 18-byte frame.
		int length = 4 + body.Length;
		frame[0] = (byte)(length >> 24); frame[1] = (byte)(length >> 16); frame[2] = (byte)(length >> 8); frame[3] = (byte)length;
		frame[4] = (byte)(action >> 24); frame[5] = (byte)(action >> 16); frame[6] = (byte)(action >> 8); frame[7] = (byte)action;
		Buffer.BlockCopy(body, 0, frame, 8, body.Length);
		return frame;
	}

	public bool Send(int action, byte[] body)
	{
		if (!Connected)
		{
			return false;
		}
		byte[] frame = Frame(action, body);
		// Writes are serialized so that frames sent from different threads do not interleave.
		lock (_sendLock)
		{
			_link.stream.Write(frame, 0, frame.Length);
		}
		return true;
	}

	public void Close()
	{
		Link link = _link;
		if (link != null)
		{
			link.closed = true;
			link.client.Close();
		}
	}

	public void RaiseConnectError(string error)
	{
		if (OnSocketDidConnectError != null)
		{
			OnSocketDidConnectError(error);
		}
	}
}
