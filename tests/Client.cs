using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

/// <summary>
/// One client per test run: the start's scenes and prefabs boot the game as the program does, against an
/// in-process GameServer stand-in on a free port, through login into the city; the job tests go on
/// from there, stepping the player loop.
/// </summary>
public static class Client
{
	public static GameServerStandIn.GameServer Server;

	static string RepoResources([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "Assets", "Resources"));
	}

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void UseTheRepositorysResources()
	{
		StandIn.ResourcesPath = RepoResources();
	}

	public static void Pump(Func<bool> done)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(20);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			StandIn.Step(1f / 30f);
			System.Threading.Thread.Sleep(2);
		}
	}

	/// <summary>Steps a few frames so that replies that raise nothing have arrived.</summary>
	public static void Settle()
	{
		DateTime end = DateTime.UtcNow.AddMilliseconds(200);
		Pump(() => DateTime.UtcNow > end);
	}

	/// <summary>
	/// Steps until the screens' openings are done, as before a player's next tap: WorldUIMain.TweenSubBegin's wait of two
	/// frames, counted in its indexx, which TweenState sets to 0 (a frame on, an opening under way has counted 1, and
	/// 0 is left only where none was ever started).
	/// </summary>
	public static void Opened()
	{
		System.Reflection.FieldInfo frames = typeof(WorldUIMain).GetField("indexx", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		StandIn.Step(1f / 30f);
		Pump(() => (int)frames.GetValue(WorldUIMain.Instance) != 1);
	}

	public static void LogIn()
	{
		if (Server != null)
		{
			return;
		}
		// the run's own device: its PlayerPrefs and the text packs the game downloads (Application.persistentDataPath)
		// in a new folder
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("game-tests-device-").FullName);
		Boot();
	}

	/// <summary>
	/// The program started again on this run's device: the game's, the start's, the stand-ins' and these tests' own
	/// assemblies loaded anew in a load context of their own (their statics as at a start), booted against a GameServer
	/// stand-in of their own into the city; the labels of the city's bottom bar.
	/// </summary>
	public static string[] Restarted()
	{
		Assembly tests = new Restart().LoadFromAssemblyPath(typeof(Client).Assembly.Location);
		return (string[])tests.GetType(nameof(Client)).GetMethod(nameof(BottomBarAfterBoot)).Invoke(null, null);
	}

	public static string[] BottomBarAfterBoot()
	{
		Boot();
		string[] labels = Array.ConvertAll(WorldUIMain.Instance.BottomUI.FuntionLabel, l => l.text);
		Server.Stop();
		return labels;
	}

	sealed class Restart : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string own = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return Array.IndexOf(new[] { "Assembly-CSharp", "UnityEngine", "NGUI", "Start", "GameServer", "Game.Tests" }, name.Name) >= 0 ? LoadFromAssemblyPath(own) : null;
		}
	}

	static void Boot()
	{
		// the marches' clock fifty times faster, so that a way across the sea takes seconds
		Server = new GameServerStandIn.GameServer(0, 50f);
		Server.Start();
		// the shipped settings, tables and package files (StreamingAssets), with the server's port in IpConfig
		string assets = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		string root = Path.Combine(assets, "Resources");
		Directory.CreateDirectory(Path.Combine(root, "ClientConfig"));
		Directory.CreateSymbolicLink(Path.Combine(assets, "StreamingAssets"), Path.Combine(RepoResources(), "..", "StreamingAssets"));
		Directory.CreateSymbolicLink(Path.Combine(root, "Data"), Path.Combine(RepoResources(), "Data"));
		foreach (string file in Directory.GetFiles(Path.Combine(RepoResources(), "ClientConfig")))
		{
			File.Copy(file, Path.Combine(root, "ClientConfig", Path.GetFileName(file)));
		}
		File.WriteAllText(Path.Combine(root, "ClientConfig", "IpConfig.txt"), "Ip=127.0.0.1\nPort=" + Server.Port + "\n");
		StandIn.ResourcesPath = root;

		GameStart.Program.Register();
		Application.LoadLevel(GameStart.Program.FirstScene);
		Pump(() => Application.loadedLevelName == GamePlayerConfig.CitySceneName && Singleton<Game>.Instance.EnterGameState);
		// the game's clock is the server's from the login's answers on (the server sends it with them)
		Pump(() => Game.GetServerTimeSeconds() > 1000000000000L);
		Settle();
	}

	/// <summary>A player's tap on a button the start placed: it takes the tap while it is shown and its collider is on.</summary>
	public static void Press(GameObject button)
	{
		Assert.True(button.activeInHierarchy, button.name + " is not shown");
		Assert.True(button.GetComponent<Collider>().enabled, button.name + " takes no tap");
		button.SendMessage("OnClick");
	}

	/// <summary>
	/// A press of the main button (WorldUIMain.MainBtnSprite), with no screen open: from the city to the world behind the
	/// clouds, or back; it returns once the switch and the clouds' last timer are over, as before the player's next tap.
	/// </summary>
	public static void PressMain()
	{
		bool inWorld = WorldUIMain.Instance.isInWorld;
		// a screen's closing under way (its tween) ends first, as before the player's next tap
		Assert.Empty(WorldUIMain.Instance.uiPanelStack);
		Pump(() => !WorldUIMain.Instance.getPanelOpen());
		Press(WorldUIMain.Instance.MainBtnSprite.gameObject);
		Pump(() => WorldUIMain.Instance.isInWorld != inWorld && !CloudTweenUI.Instance.gameObject.activeSelf && !CloudTweenUI.Instance.IsInvoking("CloudTweenOver2"));
	}

	/// <summary>
	/// The city's bottom bar's button (WorldBottomCity.FunctionBtn): the tab whose TabBarController opens path, or with
	/// null the alliance button (AllianceClickUI).
	/// </summary>
	public static UIRadioButton BarButton(string path)
	{
		UIRadioButton button = Array.Find(WorldUIMain.Instance.BottomUI.FunctionBtn, b => path == null ? b.GetComponent<AllianceClickUI>() != null
			: b.GetComponent<TabBarController>() != null && b.GetComponent<TabBarController>().UIPrefabPath == path);
		Assert.NotNull(button);
		return button;
	}

	/// <summary>
	/// A tap on that button, with no screen open, as a player taps it (it takes the tap while its collider is on); the
	/// screen it opened.
	/// </summary>
	public static ComponentBase PressBar(string path)
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		UIRadioButton button = BarButton(path);
		Assert.True(button.GetComponent<BoxCollider>().enabled);
		button.SendMessage("OnClick");
		Assert.False(button.GetComponent<BoxCollider>().enabled);
		return WorldUIMain.Instance.uiPanelStack.Peek().MyComp;
	}

	/// <summary>
	/// A tap on the bar's events button (ActivityEnterUI) with no screen open; the events screen, once it is on the
	/// panels' stack.
	/// </summary>
	public static ActivityUI PressEvents()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		Array.Find(WorldUIMain.Instance.BottomUI.FunctionBtn, b => b.GetComponent<ActivityEnterUI>() != null).SendMessage("OnClick");
		Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0 && WorldUIMain.Instance.uiPanelStack.Peek().MyComp is ActivityUI);
		return (ActivityUI)WorldUIMain.Instance.uiPanelStack.Peek().MyComp;
	}

	/// <summary>
	/// A tap on the city's boosts button (BufferBtnState, held in WorldUIMain.BufferBtns), shown, with no screen open; the
	/// boosts window.
	/// </summary>
	public static BufferUI PressBoosts()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		GameObject button = Array.Find(WorldUIMain.Instance.BufferBtns, b => b.GetComponent<BufferBtnState>() != null);
		Assert.True(button.activeInHierarchy);
		button.SendMessage("OnClick");
		return UnityEngine.Object.FindObjectOfType<BufferUI>();
	}

	/// <summary>
	/// In the world view (the main button's switch from the city with no screen open), a tap on the world's marches button
	/// (WorldMarchTipsUI); show is given the marches' list once its rows are there; then back to the city with no screen
	/// open and the map where it was.
	/// </summary>
	public static void InTheMarchesList(Action<WorldMarchsUI> show)
	{
		CitySceneTests.KeepingTheMap(() =>
		{
			Opened();
			WorldUIMain.Instance.CloseAllUIPanel();
			PressMain();
			try
			{
				WorldMarchTipsUI button = WorldUIMain.Instance.TopWorldUI.GetComponentInChildren<WorldMarchTipsUI>();
				// its badge counts the marches, hidden with none
				int count = Game.MyMarchListMgr.MyBattleMarchInfoList.Count;
				Assert.True(count == 0 ? !button.NumLab.gameObject.activeSelf : button.NumLab.text == count.ToString());
				Press(button.gameObject);
				WorldMarchsUI list = null;
				Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0
					&& (list = WorldUIMain.Instance.uiPanelStack.Peek().MyComp.GetComponent<WorldMarchsUI>()) != null
					&& list.Grid.GetComponentsInChildren<WorldMarchItemUI>().Length == Game.MyMarchListMgr.MyBattleMarchInfoList.Count);
				show(list);
			}
			finally
			{
				WorldUIMain.Instance.CloseAllUIPanel();
				PressMain();
			}
		});
	}
}
