// The scenes the game loads on its way to the city, as the scene files would hold them: each builder creates the
// project's components and the objects and references their code reads.
using System.IO;
using UnityEngine;

namespace GameStart
{
	public static class Scenes
	{
		// The city scene's name: CitySceneName of ClientConfig/GamePlayer.txt (the code's default when it has none).
		public static string CitySceneName()
		{
			string name = "MyWorldTest";
			string file = Path.Combine(StandIn.ResourcesPath ?? "", "ClientConfig", "GamePlayer.txt");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] pair = line.Trim().Split('=');
					if (pair.Length == 2 && pair[0].Trim() == "CitySceneName" && pair[1].Trim().Length > 0)
					{
						name = pair[1].Trim();
					}
				}
			}
			return name;
		}

		// The first scene: StartToLogin loads "Login".
		public static void BuildStart()
		{
			new GameObject("StartToLogin").AddComponent<StartToLogin>();
		}

		// The Global object first (LoginMain.OnEnable reads Global.Instance) with the GM console (ChatWindow), then the
		// UI with LoginMain, found by that name in Global.BeginInitGame. Global keeps itself (DontDestroyOnLoad): it is
		// built at the first load only, and at a later login LoginMain.OnEnable starts the login on the kept one.
		public static void BuildLogin()
		{
			if (Global.Instance == null)
			{
				GameObject global = new GameObject("Global");
				global.AddComponent<Global>();
				global.AddComponent<GameFps>();
				global.AddComponent<BackSoundMgr>();
				global.AddComponent<LocalPushManager>();
				global.AddComponent<FunPlus_SDK>();
				global.AddComponent<BundleDownLoadControl>();
				global.AddComponent<ChatWindow>();
				Build.Serialized(global);
			}

			GameObject camera = Build.UIRoot();
			Build.Place(camera, Prefabs.LoginMain);
		}

		// The Loading scene: LoadingUI and its bar, picture and tip.
		public static void BuildLoading()
		{
			GameObject camera = Build.UIRoot();
			LoadingUI loading = Build.Child<LoadingUI>(camera, "LoadingUI");
			loading.processBar = Build.Child<UISlider>(loading.gameObject, "processBar");
			loading.mainTexture = Build.Child<UITexture>(loading.gameObject, "mainTexture");
			loading.TipTextLabel = Build.Child<UILabel>(loading.gameObject, "TipTextLabel");
			Build.Serialized(loading.gameObject);
		}

		// The city: the world roots of WorldInit with the map's followers, the city cameras and drag area of
		// CityMainBackgroupMgr, ScreenEffectCtrl, CityMainManager with the buildings of the lands, the online gift's
		// helicopter, the fleet outside the city (CityOutSortMgr), and "UI Root/UICamera" with the main UI (WorldMainUIObj)
		// with its time queues (QueueTimeUI) and march queue (QueueTimeBattleUI), login reward button (LoginRewardBtn), the
		// timed offer's button (FullScreenReward), the deal of the day's button (PaySPromptionReward),
		// the city's top bar (WorldTopCity) and the world's (WorldTop), UIMainMgr and UIGuideMgr.
		public static void BuildCity()
		{
			GameObject sceneRoot = new GameObject("Scene Root");
			WorldInit world = Build.Child<WorldInit>(sceneRoot, "WorldInit");
			world.MyWorldSceneMainObj = Build.Hidden(world.gameObject, "MyWorldSceneMainObj");
			world.My2DCitySceneMainObj = Build.Child(world.gameObject, "My2DCitySceneMainObj");
			world.obj_f1 = Build.Child(world.gameObject, "obj_f1");
			world.obj_f2 = Build.Child(world.gameObject, "obj_f2");
			// the world map's logic, awake from the start (World.Instance), whether the world is shown or not
			World map = Build.Child<World>(world.gameObject, "World");
			// the parent of the tiles' names, buttons and the relocation's preview
			map.WorldNameParent = Build.Child(map.gameObject, "WorldNameParent");
			// the far layer that follows the map's moves, and the sea tiles that follow the water camera
			world.WorldUpdatePosByTarget = world.obj_f1.AddComponent<UpdateWorldPosByTarget>();
			world.WorldUpdatePosByTarget._Target = map.transform;
			world.WorldUpdateWaterControl = Build.Child<UpdateWaterControl>(world.gameObject, "Water");
			world.WorldUpdateWaterControl.WaterCamera = Build.Child<Camera>(world.gameObject, "WaterCamera");
			world.WorldUpdateWaterControl.WaterCamera.orthographic = true;
			Build.Serialized(world.gameObject);

			CityMainBackgroupMgr background = Build.Child<CityMainBackgroupMgr>(sceneRoot, "CityBackground");
			background.CityCamera = Build.Child<Camera>(sceneRoot, "CityCamera");
			background.CityCamera.orthographic = true;
			background.CityCamera.cullingMask = ~(1 << Build.UILayer);
			background.CityWaterCamera = Build.Child<Camera>(sceneRoot, "CityWaterCamera");
			background.CityWaterCamera.orthographic = true;
			background.CityWaterCamera.cullingMask = ~(1 << Build.UILayer);
			// the area the city is dragged over, whose height the tutorial sets (SetBoxHeight)
			background.gameObject.AddComponent<BoxCollider>().size = new Vector3(600, 440, 0);
			Build.Serialized(background.gameObject);
			// the grey of the city and the UI that the tutorial switches (ScreenEffectCtrl.Instance)
			Build.Child<ScreenEffectCtrl>(sceneRoot, "ScreenEffectCtrl");

			// the city's buildings by land (CityMainManager.Instance), the in-view judge and the zoom of the city camera
			CityMainManager city = Build.Child<CityMainManager>(sceneRoot, "CityMainManager");
			city._JudgeIfInViewCtrl = Build.Child<JudgeIfInViewCtrl>(city.gameObject, "JudgeIfInViewCtrl");
			city.ScaleCameraView = Build.Child<UIDragScaleCameraView>(city.gameObject, "ScaleCameraView");
			city.ScaleCameraView.target = background.transform;
			// a building on each land of the city (CitySpace), named "Building" and its land as the code reads it (AjustQuest.FindInWorld),
			// that CityMainManager starts with the land's info
			for (int i = 0; i < ExlDataMgr.CitySpace.GetRowCount(); i++)
			{
				int land = (int)ExlDataMgr.CitySpace.GetRowByIndex(i).GetRowField(ExlField_CitySpace.ID);
				Build.Child<CityBuildingMgr>(city.gameObject, "Building" + land).ID = land;
			}
			// the helicopter that brings the online gift (CityMainManager.rewardHelicopter), away until RewardUI sends it,
			// with the gift it drops
			GameObject helicopter = Build.Hidden(city.gameObject, "RewardHelicopter");
			GameObject drop = Build.Hidden(helicopter, "GiftObject");
			drop.AddComponent<TweenPosition>().enabled = false;
			city.rewardHelicopter = helicopter.AddComponent<RewardHelicopter>();
			city.rewardHelicopter.GiftObject = drop;
			Build.Serialized(city.gameObject);
			// the fleet outside the city (CityOutSortMgr.Instance): the parents its ships and carriers are laid out under
			CityOutSortMgr fleet = Build.Child<CityOutSortMgr>(sceneRoot, "CityOut");
			fleet.BBShipParent = Build.Child(fleet.gameObject, "BBShipParent");
			fleet.CCShipParent = Build.Child(fleet.gameObject, "CCShipParent");
			fleet.DDShipParent = Build.Child(fleet.gameObject, "DDShipParent");
			fleet.CVParent = Build.Child(fleet.gameObject, "CVParent");
			Build.Serialized(fleet.gameObject);

			GameObject camera = Build.UIRoot();
			WorldUIMain main = Build.Place(camera, Prefabs.WorldMainUIObj).GetComponent<WorldUIMain>();
			QueueTime(main.TopRightTimeQueueObj);
			LoginReward(main.TopCityUI);
			FullScreen(main.gameObject);
			SalePromotion(main.gameObject);
			TopCity(main.TopCityUI);
			TopWorld(main.TopWorldUI);
			Build.Serialized(Build.Child<UIMainMgr>(camera, "UIMainMgr").gameObject);
			// the tutorial's manager (UIGuideMgr.Instance) with its two boxes, closed
			UIGuideMgr guide = Build.Child<UIGuideMgr>(camera, "UIGuideMgr");
			guide.Box = Build.Child(guide.gameObject, "Box");
			guide.Box2 = Build.Child(guide.gameObject, "Box2");
			Build.Serialized(guide.gameObject);
			// the switcher between the city's and the world's panels (WorldUIMain.OnSceneChange)
			Build.Child<WorldBattleManager>(sceneRoot, "WorldBattleManager");
		}

		// The city's top bar (WorldTopCity.Instance): the commander's head, level, VIP and power with its change, each
		// resource's amount, change and the object its effects play under, and the power button (PowerBtnUI) that opens the
		// power screen. The head's press opens the commander's profile (ClickHeroObj), the VIP badge's the VIP screen
		// (ClickVIPBtn).
		private static void TopCity(GameObject parent)
		{
			WorldTopCity top = Build.Child<WorldTopCity>(parent, "WorldTopCity");
			top.MyHeadImg = Build.Child<UITexture>(top.gameObject, "MyHeadImg");
			Build.Pressed(top.MyHeadImg.gameObject, top.gameObject, "ClickHeroObj");
			top.HeroLevel = Build.Child<UILabel>(top.gameObject, "HeroLevel");
			top.HeroSkillEffect = Build.Hidden(top.gameObject, "HeroSkillEffect");
			top.VipLevel = Build.Child<UISprite>(top.gameObject, "VipLevel");
			Build.Pressed(top.VipLevel.gameObject, top.gameObject, "ClickVIPBtn");
			top.VipTitle = Build.Child<UISprite>(top.gameObject, "VipTitle");
			top.VipBg1 = Build.Child<UISprite>(top.gameObject, "VipBg1");
			top.VipBg2 = Build.Child<UISprite>(top.gameObject, "VipBg2");
			top.VIPEffect = Build.Hidden(top.gameObject, "VIPEffect");
			top.PowerLab = Build.Child<UILabel>(top.gameObject, "PowerLab");
			top.PowerUpdateLab = Build.Child<UILabel>(top.gameObject, "PowerUpdateLab");
			top.PowerUpdateStateSpr = Build.Child<UISprite>(top.PowerUpdateLab.gameObject, "PowerUpdateStateSpr");
			top.OilObj = Build.Child(top.gameObject, "OilObj");
			top.MyOil = Build.Child<UILabel>(top.OilObj, "MyOil");
			top.OilUpdateLab = Build.Child<UILabel>(top.OilObj, "OilUpdateLab");
			top.OilUpdateStateSpr = Build.Child<UISprite>(top.OilObj, "OilUpdateStateSpr");
			top.ElectricObj = Build.Child(top.gameObject, "ElectricObj");
			top.MyElectric = Build.Child<UILabel>(top.ElectricObj, "MyElectric");
			top.ElectricUpdateLab = Build.Child<UILabel>(top.ElectricObj, "ElectricUpdateLab");
			top.ElectricUpdateStateSpr = Build.Child<UISprite>(top.ElectricObj, "ElectricUpdateStateSpr");
			top.UraniumObj = Build.Child(top.gameObject, "UraniumObj");
			top.MyUranium = Build.Child<UILabel>(top.UraniumObj, "MyUranium");
			top.UraniumUpdateLab = Build.Child<UILabel>(top.UraniumObj, "UraniumUpdateLab");
			top.UraniumUpdateStateSpr = Build.Child<UISprite>(top.UraniumObj, "UraniumUpdateStateSpr");
			Build.Child<PowerBtnUI>(top.gameObject, "PowerBtn").gameObject.AddComponent<BoxCollider>();
			Build.Serialized(top.gameObject);
		}

		// The world view's top bar (WorldTop.Instance, once it has started in the world view): each resource's amount and
		// the object its effects play under, and the pirate search button (PirateFindBtn, its press sent to ClickFindPirate)
		// with its finger and effect, hidden until it is unlocked; beside it the marches' button.
		private static void TopWorld(GameObject parent)
		{
			WorldTop top = Build.Child<WorldTop>(parent, "WorldTop");
			top.OilObj = Build.Child(top.gameObject, "OilObj");
			top.MyOil = Build.Child<UILabel>(top.OilObj, "MyOil");
			top.ElectricObj = Build.Child(top.gameObject, "ElectricObj");
			top.MyElectricity = Build.Child<UILabel>(top.ElectricObj, "MyElectricity");
			top.UraniumObj = Build.Child(top.gameObject, "UraniumObj");
			top.MyUrainum = Build.Child<UILabel>(top.UraniumObj, "MyUrainum");
			top.FindPirateBtn = Build.Pressed(Build.Hidden(top.gameObject, "FindPirateBtn"), null, "ClickFindPirate").AddComponent<PirateFindBtn>();
			top.FindPirateBtn.Finger = Build.Hidden(top.FindPirateBtn.gameObject, "Finger");
			top.FindPirateBtn.Effect = Build.Hidden(top.FindPirateBtn.gameObject, "Effect");
			Build.Serialized(top.gameObject);
			// the marches' button (WorldMarchTipsUI, its click sent to OnBtnClick) with the count of the player's marches
			WorldMarchTipsUI marches = Build.Child<WorldMarchTipsUI>(parent, "WorldMarchTipsUI");
			Build.Pressed(marches.gameObject, null, "OnBtnClick");
			marches.MarchIcon = Build.Child<UISprite>(marches.gameObject, "MarchIcon");
			marches.NumLab = Build.Child<UILabel>(marches.gameObject, "NumLab");
			marches.IconKuang = Build.Child(marches.gameObject, "IconKuang");
			marches.NumTips = Build.Child(marches.gameObject, "NumTips");
		}

		// The daily login reward's button of the city's top UI (LoginRewardBtn.Instance): its collider, the next reward's
		// icon, marks and countdown, the effect of a reward to claim, the pulse of a plane and the weak guide's finger.
		private static void LoginReward(GameObject parent)
		{
			// held hidden until its references are set, which its Awake reads
			GameObject root = Build.Hidden(parent, "LoginRewardBtn");
			// its tap opens the login rewards' window
			Build.Pressed(root, null, "ClickLoginReward");
			LoginRewardBtn button = root.AddComponent<LoginRewardBtn>();
			button.Ts = root.AddComponent<TweenScale>();
			button.Effectobj = Build.Child(root, "Effectobj");
			button.Timecountdown = Build.Child<UILabel>(root, "Timecountdown");
			button.AirIcon = Build.Child<UITexture>(root, "AirIcon");
			button.GoldEffect = Build.Child(root, "GoldEffect");
			button.GoldEffectBg = Build.Child(root, "GoldEffectBg");
			button.SevenDay = Build.Child(root, "SevenDay");
			button.WeakGuideFinger = Build.Hidden(root, "WeakGuideFinger");
			Build.Serialized(root);
			root.SetActive(true);
		}

		// The timed offer's button of the main UI (FullScreenReward._instance), in both views (WorldUIMain.OnSceneChange
		// hides it in the world's, as its own showing does): hidden until an offer is on, with its picture and countdown.
		private static void FullScreen(GameObject parent)
		{
			// held hidden until its references are set, which its OnEnable reads
			GameObject root = Build.Hidden(parent, "FullScreenReward");
			FullScreenReward reward = root.AddComponent<FullScreenReward>();
			reward.PayTable = root.AddComponent<UITable>();
			reward.rewardBtn = Build.Hidden(root, "rewardBtn");
			// its tap opens the offer's window
			Build.Pressed(reward.rewardBtn, root, "OnClickRewardBtn");
			reward.btnImg = Build.Child<UITexture>(reward.rewardBtn, "btnImg");
			reward.timeText = Build.Child<UILabel>(reward.rewardBtn, "timeText");
			Build.Serialized(root);
			root.SetActive(true);
		}

		// The deal of the day's button of the main UI (PaySPromptionReward.Instance), in both views like the timed offer's:
		// hidden until a deal is on, with its countdown.
		private static void SalePromotion(GameObject parent)
		{
			// held hidden until its references are set, which its Awake reads
			GameObject root = Build.Hidden(parent, "PaySPromptionReward");
			PaySPromptionReward reward = root.AddComponent<PaySPromptionReward>();
			reward.PayTable = root.AddComponent<UITable>();
			reward.SalePromotionBtn = Build.Child(root, "SalePromotionBtn");
			// its tap opens the deal's window
			Build.Pressed(reward.SalePromotionBtn, root, "OnClickRewardBtn");
			reward.TimeLabel = Build.Child<UILabel>(reward.SalePromotionBtn, "TimeLabel");
			Build.Serialized(root);
			root.SetActive(true);
		}

		// The city's time queues (QueueTimeUI.Instance) in the main UI's queue corner: the five queue buttons of CityTimeBt
		// (building, research, equipment, task, march) with their bars, the sliding panel of each with the rows of
		// CityTimeInfoControl, the tween that folds the buttons, the detail panel, closed, and the march queue.
		private static void QueueTime(GameObject parent)
		{
			QueueTimeUI queue = Build.Child<QueueTimeUI>(parent, "QueueTimeUI");
			queue.Panel = Build.Child<UIPanel>(queue.gameObject, "Panel");
			queue.Panel.gameObject.SetActive(false);

			CityTimeBt buttons = Build.Child<CityTimeBt>(queue.gameObject, "CityTimeBT");
			queue.CityTimeBT = buttons;
			buttons.cityTimeBtn = new CityTimeBtn[5];
			for (int i = 0; i < 5; i++)
			{
				// at rest where CityTimeBt.ResetBtPostion puts it (x 20, 80 apart), where a tap pops it out
				CityTimeBtn button = Build.Child<CityTimeBtn>(buttons.gameObject, "Btn" + (i + 1));
				button.transform.localPosition = new Vector3(20, -35 - 80 * i, 0);
				// its tap goes to CityTimeBt.ClickBtn with the button's tag, "1" to "5", as its UIButton's onClick holds it
				button.gameObject.AddComponent<BoxCollider>();
				string tag = (i + 1).ToString();
				EventDelegate.Add(button.gameObject.AddComponent<UIButton>().onClick, () => buttons.ClickBtn(tag));
				button._Text = Build.Child<UILabel>(button.gameObject, "_Text");
				button._LineSpr = Build.Child<UISlider>(button.gameObject, "_LineSpr");
				button._UpPic = Build.Child<UISprite>(button.gameObject, "_UpPic");
				button.FinishBgSp = Build.Child<UISprite>(button.gameObject, "FinishBgSp");
				button.NormIcon = Build.Child<UISprite>(button.gameObject, "NormIcon");
				button.ClickBtBg = Build.Child<UISprite>(button.gameObject, "ClickBtBg");
				button.FinshLa = Build.Child<UILabel>(button.gameObject, "FinshLa");
				buttons.cityTimeBtn[i] = button;
			}

			// the rows of the building, making, research and task queues, each in its panel; the fifth panel is the march's
			CityTimeInfoControl rows = Build.Child<CityTimeInfoControl>(buttons.gameObject, "CityTimeInfoControl");
			buttons.cityTimeInfoControl = rows;
			rows.cityTimePan = new CityTimePan[5];
			rows._Obj = new GameObject[4];
			for (int i = 0; i < 5; i++)
			{
				CityTimePan pan = Build.Child<CityTimePan>(rows.gameObject, "CityTimePan" + (i + 1));
				pan.gameObject.AddComponent<TweenPosition>().enabled = false;
				rows.cityTimePan[i] = pan;
				if (i < 4)
				{
					rows._Obj[i] = Build.Child<UITable>(pan.gameObject, "_Obj" + i).gameObject;
				}
			}
			rows.cityTimePan[1]._Line4 = Build.Child<UISprite>(rows.cityTimePan[1].gameObject, "_Line4");

			QueueTimeTween fold = Build.Child<QueueTimeTween>(queue.gameObject, "QueueTimeTween");
			queue.queueTimeTween = fold;
			fold.OpenCloseBtn = Build.Child(fold.gameObject, "OpenCloseBtn");
			fold.StateSprZuo = Build.Child<UISprite>(fold.OpenCloseBtn, "StateSprZuo");
			fold.StateSprYou = Build.Child<UISprite>(fold.OpenCloseBtn, "StateSprYou");
			fold.BuildingPanel = rows.cityTimePan[0].gameObject;
			fold.MakeShipPanel = rows.cityTimePan[1].gameObject;
			fold.SciencePanel = rows.cityTimePan[2].gameObject;
			fold.QuestsPanel = rows.cityTimePan[3].gameObject;
			fold.MarchPanel = rows.cityTimePan[4].gameObject;
			fold.RadioBtn = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				fold.RadioBtn[i] = buttons.cityTimeBtn[i].gameObject;
			}
			QueueTimeBattle(queue);
			Build.Serialized(queue.gameObject);
		}

		// The march queue (QueueTimeBattleUI.Instance) beside the city's: its six buttons (icon, count or formation text,
		// bar, mark of the open one) in their scroll view at rest where ResetBtPostion puts them, the detail panel of
		// each, closed, with the tables its formation rows and march rows (MarchQueueTimeList) go in, and the tween that
		// slides the buttons out (QueueTimeBattleTween). Held hidden until its references are set, which its OnEnable reads.
		private static void QueueTimeBattle(QueueTimeUI queue)
		{
			GameObject root = Build.Hidden(queue.gameObject, "QueueTimeBattleUI");
			QueueTimeBattleUI battle = root.AddComponent<QueueTimeBattleUI>();
			queue.queueTimeBattleUi = battle;
			battle.MarchScrollView = Build.Child<UIPanel>(root, "MarchScrollView").gameObject.AddComponent<UIScrollView>();
			battle.MarchScrollView.movement = UIScrollView.Movement.Vertical;
			int[] rest = { -35, -115, -195, -275, -355, -415 };
			battle.BattleButtonUIList = new QueueTimeBattleButtonUI[6];
			for (int i = 0; i < 6; i++)
			{
				QueueTimeBattleButtonUI button = Build.Child<QueueTimeBattleButtonUI>(battle.MarchScrollView.gameObject, "BattleBtn" + (i + 1));
				button.transform.localPosition = new Vector3(20, rest[i], 0);
				// its tap goes to QueueTimeBattleUI.OnClickButton with the button's number, "1" to "6", as the prefab's message held it
				button.gameObject.AddComponent<BoxCollider>();
				string tag = (i + 1).ToString();
				EventDelegate.Add(button.gameObject.AddComponent<UIButton>().onClick, () => battle.OnClickButton(tag));
				button.BtUpdateSilder = Build.Child<UISlider>(button.gameObject, "BtUpdateSilder");
				button.IsClickIcon = Build.Hidden(button.gameObject, "IsClickIcon");
				button.SpriteIcon = Build.Child<UISprite>(button.gameObject, "SpriteIcon");
				button._FormationText = Build.Child<UILabel>(button.gameObject, "_FormationText");
				battle.BattleButtonUIList[i] = button;
			}

			QueueTimeCPanel panels = Build.Child<QueueTimeCPanel>(root, "QueueTimeCPanel");
			battle.queueTimeCpanel = panels;
			panels.battlePanel = new BattlePanelUI[6];
			panels.GridArr = new GameObject[6];
			panels.GridBttleArr = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				BattlePanelUI panel = Build.Hidden(panels.gameObject, "BattlePanel" + (i + 1)).AddComponent<BattlePanelUI>();
				panel.gameObject.AddComponent<TweenPosition>().enabled = false;
				panel.GridObj = Build.Child(panel.gameObject, "GridObj");
				panel.BattleObj = Build.Hidden(panel.gameObject, "BattleObj");
				panel.BackGame = Build.Hidden(panel.gameObject, "BackGame");
				panels.GridArr[i] = Build.Child<UITable>(panel.GridObj, "Grid").gameObject;
				panels.GridBttleArr[i] = Build.Child<UITable>(panel.BattleObj, "GridBattle").gameObject;
				panels.battlePanel[i] = panel;
			}
			// CitySetPlanelRenderer.Instance stretches a tapped button's panel by what the window is taller than the 960
			// layout (between its two window marks; here the window is that layout)
			CitySetPlanelRenderer stretch = Build.Child<CitySetPlanelRenderer>(root, "CitySetPlanelRenderer");
			stretch.WindowTopPos = Build.Child(stretch.gameObject, "WindowTopPos");
			stretch.WindowTopPos.transform.localPosition = new Vector3(0, 480, 0);
			stretch.WindowBottomPos = Build.Child(stretch.gameObject, "WindowBottomPos");
			stretch.WindowBottomPos.transform.localPosition = new Vector3(0, -480, 0);
			stretch.MarchPanelTwo = panels.battlePanel[1].gameObject.AddComponent<UIPanel>();
			stretch.MarchPanelThree = panels.battlePanel[2].gameObject.AddComponent<UIPanel>();
			stretch.MarchPanelFour = panels.battlePanel[3].gameObject.AddComponent<UIPanel>();
			stretch.MarchPanelFive = panels.battlePanel[4].gameObject.AddComponent<UIPanel>();
			stretch.MarchPanelSix = panels.battlePanel[5].gameObject.AddComponent<UIPanel>();

			QueueTimeBattleTween slide = Build.Child<QueueTimeBattleTween>(root, "QueueTimeBattleTween");
			queue.queueTimeBattle = slide;
			slide.OpenCloseBtn = Build.Child(slide.gameObject, "OpenCloseBtn");
			slide.StateSprZuo = Build.Child<UISprite>(slide.OpenCloseBtn, "StateSprZuo");
			slide.StateSprYou = Build.Child<UISprite>(slide.OpenCloseBtn, "StateSprYou");
			slide.RadioBtn = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				slide.RadioBtn[i] = battle.BattleButtonUIList[i].gameObject;
			}
			Build.Serialized(root);
			root.SetActive(true);
		}
	}
}
