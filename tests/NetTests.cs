using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using net_pb;
using Xunit;

public class NetTests
{
	static void ReadFull(Stream s, byte[] b)
	{
		int n = 0;
		while (n < b.Length)
		{
			int r = s.Read(b, n, b.Length - n);
			if (r <= 0) throw new IOException("closed");
			n += r;
		}
	}

	static int Int(byte[] b, int o)
	{
		return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3];
	}

	public static void Pump(Func<bool> done)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(10);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			Game.Instance.Update();
			System.Threading.Thread.Sleep(5);
		}
	}

	[Fact]
	public void ARequestGoesOutAndItsReplyReachesTheScreensEvent()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Singleton<ExlDataMgr>.Instance.InitBase();
		Game.Instance.InitBaseData();
		bool connected = false;
		Game.ClientNetWork.SocketConnect("127.0.0.1", (ushort)port, () => connected = true);
		TcpClient server = listener.AcceptTcpClient();
		Pump(() => connected);

		long joined = 0;
		Game.OnAllianceApplySuccess handler = id => joined = id;
		Game.Instance.AllianceApplySuccess += handler;
		try
		{
			Assert.True(GameSendMsg.C2SAllianceJoin(77));
			NetworkStream stream = server.GetStream();
			byte[] head = new byte[8];
			ReadFull(stream, head);
			Assert.Equal(C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN, Int(head, 4));
			byte[] body = new byte[Int(head, 0) - 4];
			ReadFull(stream, body);
			PBLong request = ProtoBuf.Serializer.Deserialize<PBLong>(new MemoryStream(body));
			Assert.Equal(77, request.value);

			byte[] reply = SocketNetWork.Frame(S2C_ActionEnumEnum.S2C_ALLIANCE_JOIN_RESP, body);
			stream.Write(reply, 0, reply.Length);
			Pump(() => joined != 0);
			Assert.Equal(77, joined);
		}
		finally
		{
			Game.Instance.AllianceApplySuccess -= handler;
			Game.ClientNetWork.SocketClose();
			server.Close();
			listener.Stop();
		}
	}
}
