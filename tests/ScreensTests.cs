using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job's screens, from the city: opened the way their button opens them (the WorldUIMain call with its
/// caller's path and arguments, then the init its caller calls), a few frames stepped, closed the way the game
/// closes them; no exception logged (the Unity stand-in logs those of Awake, Update and coroutines with
/// Debug.LogException, to the error console).
/// </summary>
public class ScreensTests
{
	static WorldUIMain Ui
	{
		get { return WorldUIMain.Instance; }
	}

	// the four ways a button opens a screen; the way each is closed is in Close
	static readonly Func<string, int, ComponentBase> Window = (path, type) => Ui.OpenUIWindowBase(path, type);
	static readonly Func<string, int, ComponentBase> Panel = (path, effect) => Ui.OpenCommonUIPanelBase(path, effect);
	static readonly Func<string, int, ComponentBase> MainPanel = (path, none) => Ui.OpenMainFuncUIPanelBase(path);
	static readonly Func<string, int, ComponentBase> Windows = (path, upShow) => Ui.OpenWindowsBase(path, upShow != 0);

	static void Close(Func<string, int, ComponentBase> open)
	{
		if (open == Window)
		{
			Ui.CloseUIWindow(0);
		}
		else if (open == Windows)
		{
			Ui.CloseWindowsBase();
		}
		else
		{
			Ui.CloseLastUIPanel();
		}
	}

	// job: path, open call, its argument, the init the caller calls
	static readonly (int Job, string Path, Func<string, int, ComponentBase> Open, int Arg, Action<ComponentBase> Init)[] Screens =
	{
		(14, "Prefabs/Dock/DockAlertLayOut", Window, 0, c => { }),
		(14, "Prefabs/Dock/DockRedLightAlert", Windows, 0, c => ((DockRedLightAlert)c).InitDockRedLightAlert()),
		(16, "Prefabs/Base/CvGoldBuyItem", Windows, 0, c => ((CvGoldBuyItem)c).CvGoldInit(Game.CVMgr.nowID, Game.CVMgr.isUPdate)),
		(19, "Prefabs/EquipMentUI/EquipMentMakingUI", Panel, 0, c => ((EquipMentMakingUI)c).InitEquipMentMaking((string)ExlDataMgr.EquipmentMake.GetRowByIndex(0).GetRowField(ExlField_EquipMentMaking.EquipTypeName))),
		(22, "Prefabs/ExchangeCode/ExchangeCodeUI", Windows, 0, c => { }),
		(31, "Prefabs/Chat/ChatManage", Panel, 0, c => ((ChatManage)c).InitChatManage(null)),
		(31, "Prefabs/Chat/ChatBlockManage", Windows, 0, c => ((ChatBlockManage)c).Init()),
		(36, "Prefabs/Ranking/RankingPanel", Panel, 0, c => c.GetComponent<RankingUI>().Init()),
		(34, "Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", Windows, 0, c => { }),
		(35, "Prefabs/Base/StrongholdChangeName", Window, 0, c => { }),
		(40, "Prefabs/Alliance/AllianceManageInvite", Panel, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceChangeName", Windows, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceLeaveOrDismissS", Windows, 0, c => { }),
		(49, "Prefabs/WorldUI/WorldScoutUI", Windows, 0, c => ((WorldScoutUI)c).Init(ExlDataMgr.GetText(1002), 10, 10, 1, false, 0)),
		(51, "Prefabs/WorldUI/WorldCollectEditUI", Windows, 0, c => ((WorldCollectEditUI)c).Init(10, 10, "", -1)),
		(53, "Prefabs/Pirate/PirateFindUI", Windows, 0, c => ((PirateFindUI)c).InitPirateFindUI()),
		(54, "Prefabs/Miracle/MiracleActioningUI", Panel, 0, c => ((MiracleActioningUI)c).InitMiracleRss(null)),
		(54, "Prefabs/Miracle/MiracleRewardUI", Panel, 0, c => { ((MiracleReward)c).MiracleStrct = true; ((MiracleReward)c).StartInit(); }),
		(55, "Prefabs/MusicVolumeControl/MusicVolumeControlPanel", Windows, 0, c => { }),
		(56, "Prefabs/Language/Language", Panel, 0, c => { }),
	};

	[Fact]
	public void EachJobsScreensOpenFromTheirButtonsWithNoException()
	{
		Client.LogIn();
		TextWriter console = Console.Error;
		System.Collections.Generic.List<string> thrown = new System.Collections.Generic.List<string>();
		foreach (var screen in Screens)
		{
			StringWriter log = new StringWriter();
			Console.SetError(log);
			try
			{
				screen.Init(screen.Open(screen.Path, screen.Arg));
				Client.Settle();
				Close(screen.Open);
				Client.Settle();
			}
			catch (Exception e)
			{
				log.WriteLine("Exception: " + e);
			}
			finally
			{
				Console.SetError(console);
			}
			if (log.ToString().Contains("Exception"))
			{
				thrown.Add("job " + screen.Job + ", " + screen.Path + ": " + log);
			}
		}
		Assert.True(thrown.Count == 0, string.Join("\n", thrown));
	}
}
