// Stand-in for the game server: listens on 127.0.0.1, reads the client's frames (4-byte big-endian
// length of what follows, 4-byte big-endian action code, protobuf-net body) and hands each request
// to the handler of its C2S code. Each request and each reply is logged in one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace GameServerStandIn
{
	public class GameServer
	{
		private TcpListener _listener;
		private Thread _acceptThread;
		private volatile bool _stopped;
		private int _port;
		private readonly float _clock;
		private int _nextConnection;
		private readonly List<ServerConnection> _connections = new List<ServerConnection>();
		private readonly ServerWorld _world;

		public ServerWorld World
		{
			get { return _world; }
		}

		private static readonly Dictionary<int, string> C2SNames = CodeNames(typeof(C2S_ActionEnumEnum));
		private static readonly Dictionary<int, string> S2CNames = CodeNames(typeof(S2C_ActionEnumEnum));

		public GameServer(int port, float clock)
		{
			_port = port;
			_clock = clock;
			_world = new ServerWorld(this);
		}

		/// <summary>
		/// The bound port (the one asked for, or the one the system chose for port 0).
		/// </summary>
		public int Port
		{
			get { return _port; }
		}

		/// <summary>
		/// The seconds of the marches' clock in a second (1; more for a faster world).
		/// </summary>
		public float Clock
		{
			get { return _clock; }
		}

		public void Start()
		{
			_listener = new TcpListener(IPAddress.Loopback, _port);
			_listener.Start();
			_port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			_acceptThread = new Thread(AcceptLoop);
			_acceptThread.IsBackground = true;
			_acceptThread.Start();
		}

		public void Stop()
		{
			_stopped = true;
			_listener.Stop();
			lock (_connections)
			{
				foreach (ServerConnection connection in _connections)
				{
					connection.Close();
				}
				_connections.Clear();
			}
		}

		private void AcceptLoop()
		{
			while (!_stopped)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				client.NoDelay = true;
				ServerConnection connection = new ServerConnection(Interlocked.Increment(ref _nextConnection), client);
				lock (_connections)
				{
					_connections.Add(connection);
				}
				Log(connection, "connected from " + client.Client.RemoteEndPoint);
				_world.Connected(connection);
				Thread reader = new Thread(() => ReadLoop(connection));
				reader.IsBackground = true;
				reader.Start();
			}
		}

		private void ReadLoop(ServerConnection connection)
		{
			try
			{
				Stream stream = connection.Stream;
				byte[] head = new byte[4];
				while (!_stopped)
				{
					if (!ReadFull(stream, head, 4))
					{
						break;
					}
					int length = ReadInt(head);
					ReadFull(stream, head, 4);
					int action = ReadInt(head);
					byte[] body = new byte[length - 4];
					ReadFull(stream, body, body.Length);
					_world.Handle(connection, action, body);
				}
			}
			catch (Exception e)
			{
				if (!_stopped)
				{
					Log(connection, "connection error: " + e.Message);
				}
			}
			Log(connection, "closed");
			connection.Close();
			lock (_connections)
			{
				_connections.Remove(connection);
			}
			_world.Closed(connection);
		}

		private static bool ReadFull(Stream stream, byte[] buffer, int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0)
				{
					if (read == 0)
					{
						return false;
					}
					throw new IOException("connection closed in the middle of a frame");
				}
				read += n;
			}
			return true;
		}

		private static int ReadInt(byte[] b)
		{
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}

		public static byte[] Frame(int action, byte[] body)
		{
			byte[] frame = new byte[8 + body.Length];
			int length = 4 + body.Length;
			frame[0] = (byte)(length >> 24); frame[1] = (byte)(length >> 16); frame[2] = (byte)(length >> 8); frame[3] = (byte)length;
			frame[4] = (byte)(action >> 24); frame[5] = (byte)(action >> 16); frame[6] = (byte)(action >> 8); frame[7] = (byte)action;
			Buffer.BlockCopy(body, 0, frame, 8, body.Length);
			return frame;
		}

		private static Dictionary<int, string> CodeNames(Type type)
		{
			Dictionary<int, string> names = new Dictionary<int, string>();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (field.FieldType == typeof(int) && field.Name != "MAX")
				{
					names[(int)field.GetValue(null)] = field.Name;
				}
			}
			return names;
		}

		public static string C2SName(int action)
		{
			string name;
			return C2SNames.TryGetValue(action, out name) ? name : "C2S_?" ;
		}

		public static string S2CName(int action)
		{
			string name;
			return S2CNames.TryGetValue(action, out name) ? name : "S2C_?";
		}

		public static void Log(ServerConnection connection, string text)
		{
			Console.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss.fff") + " #" + connection.Id + " " + text);
		}
	}

	/// <summary>
	/// One client connection: sends replies as frames and remembers which account and role it
	/// serves once the client has logged in or been given a session.
	/// </summary>
	public class ServerConnection
	{
		private readonly TcpClient _client;
		private readonly object _sendLock = new object();

		public int Id;
		public NetworkStream Stream;
		public ServerAccount Account;
		public ServerRole Role;
		public long Session;
		public bool Authed;
		public bool Received;
		public bool Closed;
		public Timer SilenceTimer;

		public ServerConnection(int id, TcpClient client)
		{
			Id = id;
			_client = client;
			Stream = client.GetStream();
		}

		public void Send<T>(int action, T msg, string note)
		{
			MemoryStream body = new MemoryStream();
			ProtoBuf.Serializer.Serialize<T>(body, msg);
			Write(action, body.ToArray(), TypeName(typeof(T)), note);
		}

		private static string TypeName(Type type)
		{
			if (type.IsGenericType)
			{
				return "List<" + type.GetGenericArguments()[0].Name + ">";
			}
			return type.Name;
		}

		public void SendEmpty(int action, string note)
		{
			Write(action, new byte[0], "(empty)", note);
		}

		private void Write(int action, byte[] body, string typeName, string note)
		{
			GameServer.Log(this, "-> " + GameServer.S2CName(action) + " (" + action + ") " + typeName + " " + body.Length + "b" + (note != null ? " " + note : ""));
			byte[] frame = GameServer.Frame(action, body);
			try
			{
				lock (_sendLock)
				{
					Stream.Write(frame, 0, frame.Length);
				}
			}
			catch (Exception e)
			{
				GameServer.Log(this, "send failed: " + e.Message);
			}
		}

		public void Close()
		{
			_client.Close();
		}
	}
}
