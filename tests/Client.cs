using System;
using Xunit;

/// <summary>
/// One client per test run, logged in once to an in-process GameServer stand-in the way LoginMain
/// and LoginUI do it; the job tests go on from there.
/// </summary>
public static class Client
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void UseTheRepositorysResources()
	{
		UnityEngine.StandIn.ResourcesPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(SourceDir(), "..", "Assets", "Resources"));
	}

	static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return System.IO.Path.GetDirectoryName(file);
	}

	public static GameServerStandIn.GameServer Server;
	public static bool VersionChecked;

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

	/// <summary>Pumps a few frames so that replies that raise nothing have arrived.</summary>
	public static void Settle()
	{
		DateTime end = DateTime.UtcNow.AddMilliseconds(200);
		Pump(() => DateTime.UtcNow > end);
	}

	public static void LogIn()
	{
		if (Server != null)
		{
			return;
		}
		Server = new GameServerStandIn.GameServer(0);
		Server.Start();
		Singleton<GameClientConfig>.Instance.Init();
		Singleton<ExlDataMgr>.Instance.InitBase();
		Singleton<ExlDataMgr>.Instance.Init();
		Game game = Game.Instance;
		game.InitBaseData();
		game.InitBaseGame_bw();
		game.InitGame_bw();

		bool entered = false;
		Game.OnGetServerVersion version = () => { VersionChecked = true; GameSendMsg.DeviceCodeGameLogin(1, "test-device"); };
		Game.OnLoginGameLater later = () => GameSendMsg.SendEnterServerId(game.HavaRoleId[game.LastLoginServerId]);
		Game.OnGetServerIpPortLater ipPort = () => { Game.ClientNetWork.SocketClose(); Game.ClientNetWork.SocketConnect(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort); };
		Game.OnS2CCreatSessionSuccess_bw session = () => GameSendMsg.LoginGameAuth_bw();
		Game.OnS2CEnterGameDel enter = () => entered = true;
		game.GetServerVersionEvent += version;
		game.LoginGameLaterEvent += later;
		game.GetIpPortLater += ipPort;
		game.CreatSessionSuccess += session;
		game.OnS2CEnterGameEvt += enter;
		try
		{
			Game.ClientNetWork.SocketConnect("127.0.0.1", (ushort)Server.Port, () => GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion));
			Pump(() => entered);
			Settle();
		}
		finally
		{
			game.GetServerVersionEvent -= version;
			game.LoginGameLaterEvent -= later;
			game.GetIpPortLater -= ipPort;
			game.CreatSessionSuccess -= session;
			game.OnS2CEnterGameEvt -= enter;
		}
	}
}
