// The prefabs the boot path instantiates and then drives, as the prefab files would hold them: the project's
// components and only the children and references their code reads (gaps/boot.md sections 2 and 8). Any other
// prefab is left to the stand-in.
using UnityEngine;

namespace GameStart
{
	public static class Prefabs
	{
		public const string LoginMain = "Prefabs/LoginPrefab/LoginMain";

		public const string LittleLoading = "Prefabs/CommonPrefab/LittleLoading";

		public const string EffectObj = "Prefabs/CommonPrefab/EffectObj";

		public const string WorldMainUIObj = "Prefabs/WorldUI/WorldMainUIObj";

		public const string GetResourceNumEffect = "Prefabs/GetResourceEffect/GetResourceNumEffect";

		public const string GetResNumItem = "Prefabs/GetResourceEffect/GetResNumItem";

		public const string GetResEffectControl = "Prefabs/GetResourceEffect/GetResEffectControl";

		public const string GetResEffectItem = "Prefabs/GetResourceEffect/GetResEffectItem";

		public const string TipBox = "Prefabs/TipBox/TipBox";

		public const string ErrorBox = "Prefabs/TipBox/ErrorBox";

		public const string ErrorTipMild = "Prefabs/TipBox/ErrorTipMild";

		public const string MessageBox = "Prefabs/TipBox/MessageBox";

		public const string Notice = "Prefabs/TipBox/Notice";

		public const string WorldSearchUI = "Prefabs/WorldUI/WorldSearchUI";

		public const string DJHuode = "Cartoon/Daojuhuode/DJ_huode";

		public const string ItemEffects = "Prefabs/Items/ItemEffects";

		public const string WorldMarchAni = "Prefabs/Animation/WorldMarchAni";

		public const string LineAniPrefab = "Prefabs/Animation/LineAniPrefab";

		public const string ItemSingle = "Prefabs/Items/ItemSingle";

		public const string GuideFreshman = "Prefabs/FreshmanGuide/GuideFreshman";

		public const string CityOutPlane = "Prefabs/CityPrefab/CityOutPlane";

		public const string ResourceMgr = "Prefabs/ResourceMgr/ResourceMgr";

		public const string QueueTimeCity = "Prefabs/QueueTimePrefab/QueueTimeCity";

		public const string MarchQueueTimeList = "Prefabs/QueueTimePrefab/MarchQueueTimeList";

		public const string CityBuildingText = "Prefabs/CityPrefab/CityBuildingText";

		public const string ComBuildingTimeList = "Prefabs/QueueTimePrefab/ComBuildingTimeList";

		public const string CityBuildingPrefab = "Prefabs/CityPrefab/CityBuildingPrefab";

		public const string CityOutCityPrefab = "Prefabs/CityPrefab/CityOutCityPrefab";

		public const string CloudTween = "Prefabs/CommonPrefab/CloudTweenUI";

		public static void Register()
		{
			StandIn.RegisterPrefab(CloudTween, BuildCloudTween);
			StandIn.RegisterPrefab(WorldMarchAni, BuildWorldMarchAni);
			StandIn.RegisterPrefab(LineAniPrefab, BuildLineAniPrefab);
			StandIn.RegisterPrefab(ItemSingle, BuildItemSingle);
			StandIn.RegisterPrefab(LoginMain, BuildLoginMain);
			StandIn.RegisterPrefab(LittleLoading, BuildLittleLoading);
			StandIn.RegisterPrefab(EffectObj, BuildEffectObj);
			StandIn.RegisterPrefab(WorldMainUIObj, BuildWorldMainUIObj);
			StandIn.RegisterPrefab(GetResourceNumEffect, BuildGetResourceNumEffect);
			StandIn.RegisterPrefab(GetResNumItem, BuildGetResNumItem);
			StandIn.RegisterPrefab(GetResEffectControl, BuildGetResEffectControl);
			StandIn.RegisterPrefab(GetResEffectItem, BuildGetResEffectItem);
			StandIn.RegisterPrefab(TipBox, BuildTipBox);
			StandIn.RegisterPrefab(ErrorBox, BuildErrorBox);
			StandIn.RegisterPrefab(ErrorTipMild, BuildErrorTipMild);
			StandIn.RegisterPrefab(MessageBox, BuildMessageBox);
			StandIn.RegisterPrefab(Notice, BuildNotice);
			StandIn.RegisterPrefab(WorldSearchUI, BuildWorldSearchUI);
			StandIn.RegisterPrefab(DJHuode, BuildDJHuode);
			StandIn.RegisterPrefab(ItemEffects, BuildItemEffects);
			StandIn.RegisterPrefab(GuideFreshman, BuildGuideFreshman);
			StandIn.RegisterPrefab(CityOutPlane, BuildCityOutPlane);
			StandIn.RegisterPrefab(ResourceMgr, BuildResourceMgr);
			StandIn.RegisterPrefab(QueueTimeCity, BuildQueueTimeCity);
			StandIn.RegisterPrefab(MarchQueueTimeList, BuildMarchQueueTimeList);
			StandIn.RegisterPrefab(CityBuildingText, BuildCityBuildingText);
			StandIn.RegisterPrefab(ComBuildingTimeList, BuildComBuildingTimeList);
			StandIn.RegisterPrefab(CityBuildingPrefab, () => BuildingBody("CityBuildingPrefab"));
			StandIn.RegisterPrefab(CityOutCityPrefab, () => BuildingBody("CityOutCityPrefab"));
			foreach (string[] screen in ScreensOfOtherNames)
			{
				string path = screen[0], component = screen[1];
				StandIn.RegisterPrefab(path, () => FormOf(path, component));
			}
			StandIn.RegisterPrefab(MiracleRewardUI, BuildMiracleRewardUI);
			StandIn.RegisterPrefab(RankingPanel, BuildRankingPanel);
			StandIn.RegisterPrefab(ChatContact, BuildChatContact);
			StandIn.RegisterPrefab(ChatBlockManage, BuildChatBlockManage);
			StandIn.RegisterPrefab(ChatManage, BuildChatManage);
			StandIn.RegisterPrefab(ChatRoom, BuildChatRoom);
			StandIn.RegisterPrefab(PirateFindUI, BuildPirateFindUI);
			StandIn.RegisterPrefab(QuestMainPanel, BuildQuestMainPanel);
		}

		// The login screen: LoginMain (background tween, progress bar and text, tips, effects, loading panel) and its
		// LoginUI with the panels that InitState, the login replies and the buttons switch.
		private static GameObject BuildLoginMain()
		{
			GameObject root = new GameObject("LoginMain");
			root.layer = Build.UILayer;
			LoginMain main = root.AddComponent<LoginMain>();

			main.BgSpr = Build.Child(root, "BgSpr");
			main.BgSpr.AddComponent<UISprite>();
			TweenColor fade = main.BgSpr.AddComponent<TweenColor>();
			fade.from = Color.black;
			fade.to = Color.white;
			fade.duration = 1f;

			main.EffectPanel = Build.Child<EffectUI>(root, "EffectPanel");
			main.EffectPanel.AncherTopObj = Build.Child(main.EffectPanel.gameObject, "AncherTop");
			main.EffectPanel.AncherCenterObj = Build.Child(main.EffectPanel.gameObject, "AncherCenter");
			main.EffectPanel.AncherBottomObj = Build.Child(main.EffectPanel.gameObject, "AncherBottom");

			main.slider = Build.Child<UISlider>(root, "Slider");
			main.ProgressText = Build.Child<UILabel>(root, "ProgressText");
			main.TipTextLabel = Build.Child<UILabel>(Build.Hidden(root, "Tips"), "TipTextLabel");
			main.LoginLoadingUI = Build.Hidden(root, "LoginLoadingUI");
			main.LoginLoadingUI.AddComponent<LoginLoadingUI>();
			main.InputSendLogin = Build.Child<UIInput>(root, "InputSendLogin");
			Build.Child<UILabel>(main.InputSendLogin.gameObject, "Label");

			LoginUI login = Build.Child<LoginUI>(root, "LoginUI");
			main.LoginUI = login;
			login.MainLogin = main;
			login.LoginSwitchRegisterUI = Build.Hidden(login.gameObject, "LoginSwitchRegisterUI");
			login.UserNameValue = Input(login.LoginSwitchRegisterUI, "UserNameValue");
			login.PasswordValue = Input(login.LoginSwitchRegisterUI, "PasswordValue");
			login.LoginEnterGameUI = Build.Hidden(login.gameObject, "LoginEnterGameUI");
			login.UserNameLabValue = Input(login.LoginEnterGameUI, "UserNameLabValue");
			login.ServerLabValue = Input(login.LoginEnterGameUI, "ServerLabValue");
			login.LoginSelectServerUI = Build.Hidden(login.gameObject, "LoginSelectServerUI");
			login.LoginDeviceTestUI = Build.Hidden(login.gameObject, "LoginDeviceTestUI");
			login.DeviceTestValue = Input(login.LoginDeviceTestUI, "DeviceTestValue");
			login.IpPortInput = Input(login.LoginDeviceTestUI, "IpPortInput");
			login.EnterGameBtn = Build.Child(login.LoginDeviceTestUI, "EnterGameBtn");
			login.EnterGameByInputBtn = Build.Child(login.LoginDeviceTestUI, "EnterGameByInputBtn");
			return Build.Serialized(root);
		}

		// An input with the label that shows its value.
		private static UIInput Input(GameObject parent, string name)
		{
			UIInput input = Build.Child<UIInput>(parent, name);
			Build.Child<UILabel>(input.gameObject, "Label");
			return input;
		}

		// The busy indicator of LittleLoading.Open: a panel with LittleLoading and the ring it shows late.
		private static GameObject BuildLittleLoading()
		{
			GameObject root = new GameObject("LittleLoading");
			root.AddComponent<UIPanel>();
			LittleLoading little = root.AddComponent<LittleLoading>();
			little.loadingObj = Build.Child(root, "loadingObj");
			return Build.Serialized(root);
		}

		// One login effect of EffectUI.InitEffectUI: EffectPanel with its texture and the tweens that OnTexture plays.
		private static GameObject BuildEffectObj()
		{
			GameObject root = new GameObject("EffectObj");
			EffectPanel effect = root.AddComponent<EffectPanel>();
			effect.TextureObj = root.AddComponent<UITexture>();
			effect.ScaleObj = Stopped(root.AddComponent<TweenScale>());
			effect.PositionObj = Stopped(root.AddComponent<TweenPosition>());
			effect.RotationObj = Stopped(root.AddComponent<TweenRotation>());
			return Build.Serialized(root);
		}

		// A tween the prefab saves disabled: it runs when the code plays it.
		private static T Stopped<T>(T tween) where T : UITweener
		{
			tween.enabled = false;
			return tween;
		}

		// The city's main UI: WorldUIMain with the bars, panels, lights and anchors that its Awake, OnEnable, Start and
		// OnSceneChange read, and the bottom bar (WorldBottomCity) with what its OnEnable refreshes and its quest bar.
		private static GameObject BuildWorldMainUIObj()
		{
			GameObject root = new GameObject("WorldMainUIObj");
			root.layer = Build.UILayer;
			WorldUIMain ui = root.AddComponent<WorldUIMain>();

			ui.TopWorldPanel = Build.Child(root, "TopWorldPanel");
			Stopped(ui.TopWorldPanel.AddComponent<TweenPosition>());
			ui.TopWorldUI = Build.Child(ui.TopWorldPanel, "TopWorldUI");
			ui.TopCityUI = Build.Child(root, "TopCityUI");
			ui.TopRight = Build.Child(root, "TopRight");
			ui.TopRightTimeQueueObj = Build.Child(ui.TopRight, "TimeQueue");
			ui.ServerTimeLabel = Build.Child<UILabel>(ui.TopRight, "ServerTimeLabel");
			ui.CenterCityUI = Build.Child(root, "AnchorCenterCity");
			ui.MenuView = Build.Child(root, "MenuView");
			Stopped(ui.MenuView.AddComponent<TweenPosition>());
			ui.MainBtnSprite = Build.Child<UISprite>(root, "MainBtnSprite");
			ui.RedLight = Build.Child(root, "RedLight");
			ui.RedLight.AddComponent<UIAnimationCtrl>();
			ui.GreenLight = Build.Child(root, "GreenLight");
			ui.GreenLight.AddComponent<UIAnimationCtrl>();
			ui.RedEffect = Build.Child<UITexture>(root, "RedEffect");
			ui.RedEffect.gameObject.SetActive(false);
			ui.RedKuang = Build.Child<UITexture>(root, "RedKuang");
			ui.RedKuang.gameObject.SetActive(false);
			// the chat panel, closed: CloseAllUIPanel and the panels' buttons set its tips
			ui.chatui = Build.Child<ChatUI>(Build.Hidden(root, "ChatPanel"), "ChatUI");

			ui.BottomCityPanel = Build.Child(root, "BottomCityPanel");
			Stopped(ui.BottomCityPanel.AddComponent<TweenPosition>());
			WorldBottomCity bottom = Build.Child<WorldBottomCity>(ui.BottomCityPanel, "BottomUI");
			ui.BottomUI = bottom;
			bottom.AllianceSpr = Build.Child(bottom.gameObject, "AllianceSpr");
			bottom.ACountLab = Build.Child<UILabel>(bottom.AllianceSpr, "ACountLab");
			bottom.AllianceGiftTex = Build.Child<UISprite>(bottom.gameObject, "AllianceGiftTex");
			bottom.MoreSpr = Build.Child(bottom.gameObject, "MoreSpr");
			bottom.MailSpr = Build.Child(bottom.gameObject, "MailSpr");
			bottom.MCountLab = Build.Child<UILabel>(bottom.MailSpr, "MCountLab");
			bottom.QuestFinishSpr = Build.Child(bottom.gameObject, "QuestFinishSpr");
			bottom.QuestAcceptSpr = Build.Child(bottom.gameObject, "QuestAcceptSpr");
			bottom.QuestCountLab = Build.Child<UILabel>(bottom.QuestAcceptSpr, "QuestCountLab");
			bottom.AjustQuest = Build.Child(bottom.gameObject, "AjustQuest");
			QuestBar(bottom.AjustQuest);
			bottom.WorldPosition = Build.Child(bottom.gameObject, "WorldPosition");
			bottom.WorldPositionLabX = Build.Child<UILabel>(bottom.WorldPosition, "WorldPositionLabX");
			bottom.WorldPositionLabY = Build.Child<UILabel>(bottom.WorldPosition, "WorldPositionLabY");
			bottom.PositionBg = Build.Child<UISprite>(bottom.WorldPosition, "PositionBg");
			bottom.ChatTips = Build.Child(bottom.gameObject, "ChatTips");
			bottom.DisPosition = Build.Child(bottom.gameObject, "DisPosition");
			bottom.DisLabel = Build.Child<UILabel>(bottom.DisPosition, "DisLabel");
			return Build.Serialized(root);
		}

		// The quest bar of the bottom bar (AjustQuest.Instance): the recommended quest's text and box, its finger, the
		// marks and colours of a quest to collect, and the tweens that flip it.
		private static void QuestBar(GameObject bar)
		{
			AjustQuest quest = bar.AddComponent<AjustQuest>();
			quest.ScaleObj = Build.Child(bar, "ScaleObj");
			quest.Ts = Stopped(quest.ScaleObj.AddComponent<TweenScale>());
			quest.AllTs = Stopped(bar.AddComponent<TweenScale>());
			quest.QuestLab = Build.Child<UILabel>(quest.ScaleObj, "QuestLab");
			quest.QuestBox = bar.AddComponent<BoxCollider>();
			quest.ThisFinger = Build.Child(bar, "ThisFinger");
			quest.Effect = Build.Child(bar, "Effect");
			quest.EffectScale = Build.Child(quest.Effect, "EffectScale");
			quest.QuestEffect = Build.Hidden(bar, "QuestEffect");
			quest.LiziEffect = Build.Hidden(bar, "LiziEffect");
			quest.Collection = Build.Child(quest.ScaleObj, "Collection");
			quest.ExclamationMark = Build.Child(quest.ScaleObj, "ExclamationMark");
			quest.TanHaoBack = Build.Child<UISprite>(quest.ScaleObj, "TanHaoBack");
			quest.Tao = Build.Child<UISprite>(quest.ScaleObj, "Tao");
			quest.BackEffect = Build.Child<UISprite>(quest.ScaleObj, "BackEffect");
		}

		// The resource gain numbers of GetResourceNumEffect.Instance: the parents and fly points its code reads.
		private static GameObject BuildGetResourceNumEffect()
		{
			GameObject root = new GameObject("GetResourceNumEffect");
			GetResourceNumEffect effect = root.AddComponent<GetResourceNumEffect>();
			effect.ItemParent = Build.Child(root, "ItemParent");
			effect.ItemParentGold = Build.Child(root, "ItemParentGold");
			effect.effectParent = Build.Child(root, "effectParent");
			effect.CenterPoint = Build.Child(root, "CenterPoint");
			effect.LeftPoint = Build.Child(root, "LeftPoint");
			effect.RightPoint = Build.Child(root, "RightPoint");
			effect.QuestGetPoint = Build.Child(root, "QuestGetPoint");
			return Build.Serialized(root);
		}

		// One resource gain number: GetResNumItem with its rows, labels, icon, arrow and tweens.
		private static GameObject BuildGetResNumItem()
		{
			GameObject root = new GameObject("GetResNumItem");
			GetResNumItem item = root.AddComponent<GetResNumItem>();
			item.ResObj = Build.Child(root, "ResObj");
			item.ResCount = Build.Child<UILabel>(item.ResObj, "ResCount");
			item.ResIcon = Build.Child<UITexture>(item.ResObj, "ResIcon");
			item.ResArrow = Build.Child<UISprite>(item.ResObj, "ResArrow");
			item.GoldDouboObj = Build.Child(root, "GoldDouboObj");
			item.GoldDouboCount = Build.Child<UILabel>(item.GoldDouboObj, "GoldDouboCount");
			item.TA = Stopped(root.AddComponent<TweenAlpha>());
			item.TP = Stopped(root.AddComponent<TweenPosition>());
			return Build.Serialized(root);
		}

		// One resource gain's flight of GetResourceNumEffect: GetResEffectControl with the anchors of the uranium, oil and
		// electricity it flies to.
		private static GameObject BuildGetResEffectControl()
		{
			GameObject root = new GameObject("GetResEffectControl");
			GetResEffectControl control = root.AddComponent<GetResEffectControl>();
			control.UraniumEffectAnchor = Build.Child(root, "UraniumEffectAnchor");
			control.OilEffectAnchor = Build.Child(root, "OilEffectAnchor");
			control.ElectEffectAnchor = Build.Child(root, "ElectEffectAnchor");
			return Build.Serialized(root);
		}

		// One flying piece of a resource gain: GetResEffectItem with its move and scale tweens and its sprite animation.
		private static GameObject BuildGetResEffectItem()
		{
			GameObject root = new GameObject("GetResEffectItem");
			GetResEffectItem item = root.AddComponent<GetResEffectItem>();
			item.TP = Stopped(root.AddComponent<TweenPosition>());
			item.TS = Stopped(root.AddComponent<TweenScale>());
			GameObject sprite = Build.Child(root, "spriteAnim");
			sprite.AddComponent<UISprite>();
			item.spriteAnim = sprite.AddComponent<UISpriteAnimation>();
			return Build.Serialized(root);
		}

		// The prompt of UIMainMgr.OnTipBox_bw: a panel with TipsMgr (its text and background), the box tween that
		// MakeBoxPretty switches and the UIFade that shows it.
		private static GameObject BuildTipBox()
		{
			GameObject root = new GameObject("TipBox");
			root.AddComponent<UIPanel>();
			TipsMgr tips = root.AddComponent<TipsMgr>();
			root.AddComponent<UIFade>();
			GameObject box = Build.Child(root, "Box");
			Stopped(box.AddComponent<TweenTransform>());
			tips._bgSprite = Build.Child<UITexture>(box, "Bg");
			tips._text = Build.Child<UILabel>(box, "Label");
			return Build.Serialized(root);
		}

		// The box of a refusal that waits for a tap (ErrorBox.InitErrorBox): ErrorBox on its panel, with the text, the
		// panel behind it and the tween that opens and closes it.
		private static GameObject BuildErrorBox()
		{
			return ErrorPopUp("ErrorBox");
		}

		// The same box in its mild form (ErrorBox.InitErrorBoxMild), that closes on its own.
		private static GameObject BuildErrorTipMild()
		{
			return ErrorPopUp("ErrorTipMild");
		}

		private static GameObject ErrorPopUp(string name)
		{
			GameObject root = new GameObject(name);
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			ErrorBox box = root.AddComponent<ErrorBox>();
			Stopped(root.AddComponent<TweenScale>());
			box.ErrorLab = Build.Child<UILabel>(root, "ErrorLab");
			box.BackPanel = Build.Child<UIPanel>(root, "BackPanel");
			return Build.Serialized(root);
		}

		// The confirmation box of MessageCase: MessageBoxMgr with its back area (the press trigger, and the collider and
		// message that a reconnect box sends OK by), the box it hides until Start, its text and its OK, Cancel and gold
		// OK buttons (saved hidden), each sending its click to the box.
		private static GameObject BuildMessageBox()
		{
			GameObject root = new GameObject("MessageBox");
			root.layer = Build.UILayer;
			MessageBoxMgr box = root.AddComponent<MessageBoxMgr>();
			GameObject back = Build.Child(root, "Back");
			box.BackEventT = back.AddComponent<UIEventTrigger>();
			box.CollderBox = back.AddComponent<BoxCollider>();
			box.CollderBtMes = back.AddComponent<UIButtonMessage>();
			box.Box = Build.Child(root, "Box");
			box.m_LabelMessage = Build.Child<UILabel>(box.Box, "LabelMessage");
			box.m_OkBtn = BoxButton(box.Box, "OkBtn", "OnClickOK");
			Build.Child<UILabel>(box.m_OkBtn.gameObject, "Label");
			box.m_CancelBtn = BoxButton(box.Box, "CancelBtn", "OnClickCancel");
			box.m_GoldOKBtn = BoxButton(box.Box, "GoldOKBtn", "OnClickOK");
			box.m_GoldOKBtn.gameObject.SetActive(false);
			box.GoldLabel = Build.Child<UILabel>(box.m_GoldOKBtn.gameObject, "GoldLabel");
			return Build.Serialized(root);
		}

		// A button of the message box, whose click sends its function to the box.
		private static UIButton BoxButton(GameObject parent, string name, string function)
		{
			UIButton button = Build.Child<UIButton>(parent, name);
			UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
			message.target = parent.transform.parent.gameObject;
			message.functionName = function;
			return button;
		}

		// The scrolling notice banner of TipMessageMgr.ShowNotice: Notice with the tween that opens it (then begins the
		// notice) and closes it, its text and the tween that moves the text across (then tells the banner).
		private static GameObject BuildNotice()
		{
			GameObject root = new GameObject("Notice");
			root.layer = Build.UILayer;
			Notice notice = root.AddComponent<Notice>();
			TweenScale open = root.AddComponent<TweenScale>();
			open.from = new Vector3(0f, 1f, 1f);
			open.duration = 0.2f;
			open.callWhenFinished = "BeginNotice";
			open.eventReceiver = root;
			notice.Des = Build.Child<UILabel>(root, "Des");
			notice.Tp = Stopped(notice.Des.gameObject.AddComponent<TweenPosition>());
			notice.Tp.callWhenFinished = "TweenFinish";
			notice.Tp.eventReceiver = root;
			return Build.Serialized(root);
		}

		// The tutorial adviser's panel (UIGuideMgr.ShowGuideMM): FreshmanGuide with its portrait, title, paged text and
		// the tweens and marks it shows and hides.
		private static GameObject BuildGuideFreshman()
		{
			GameObject root = new GameObject("GuideFreshman");
			root.layer = Build.UILayer;
			FreshmanGuide adviser = root.AddComponent<FreshmanGuide>();
			adviser.TA = root.AddComponent<TweenAlpha>();
			adviser.TS = root.AddComponent<TweenScale>();
			adviser.photo = Build.Child<UITexture>(root, "photo");
			adviser.title = Build.Child<UILabel>(root, "title");
			adviser.Des = Build.Child<UILabel>(root, "Des");
			adviser.Des.gameObject.AddComponent<TypewriterEffect>();
			adviser.Bg = Build.Child<UISprite>(root, "Bg");
			adviser.SpriteAll = Build.Child(root, "SpriteAll");
			adviser.AnimationCtrl = Build.Child<UIAnimationCtrl>(root, "AnimationCtrl");
			adviser.MoreText = Build.Child(root, "MoreText");
			adviser.Marker = Build.Child<UISprite>(root, "Marker");
			adviser.Heidi = Build.Child(root, "Heidi");
			return Build.Serialized(root);
		}

		// The world search window (WorldUIMain.OnSearch): the two coordinates and the label of its button.
		private static GameObject BuildWorldSearchUI()
		{
			GameObject root = new GameObject("WorldSearchUI");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			WorldSearchUI search = root.AddComponent<WorldSearchUI>();
			search.xInput = Input(root, "xInput");
			search.yInput = Input(root, "yInput");
			search.BtnLabel = Build.Child<UILabel>(root, "BtnLabel");
			return Build.Serialized(root);
		}

		// The reward pop-up of GetResAndGoosMgr.ItemUpDateList: the pop-up (PrentGameObject) with ItemMores, the
		// anchors of its nine layouts (layout n holds n), the object its opening animation moves and that animation,
		// and its times (the file's values are not known: these show the items within the animation's time).
		private static GameObject BuildDJHuode()
		{
			GameObject root = new GameObject("DJ_huode");
			root.layer = Build.UILayer;
			ItemMores more = Build.Child<ItemMores>(root, "ItemMores");
			more.PrentGameObject = root;
			more.InitVecObje = Build.Child(more.gameObject, "InitVecObje");
			more.uiAnimationCtrl = more.InitVecObje.AddComponent<UIAnimationCtrl>();
			more.ItemEffectPosArr = new ItemStruct[9];
			for (int n = 1; n <= 9; n++)
			{
				GameObject layout = Build.Child(more.gameObject, "Pos" + n);
				more.ItemEffectPosArr[n - 1] = new ItemStruct();
				more.ItemEffectPosArr[n - 1].PosArr = new GameObject[n];
				for (int k = 0; k < n; k++)
				{
					more.ItemEffectPosArr[n - 1].PosArr[k] = Build.Child(layout, "Pos" + (k + 1));
				}
			}
			more.effPlayStart = 0.2f;
			more.effPlayEnd = 1f;
			more.chindSurvive = 1f;
			return Build.Serialized(root);
		}

		// One reward shown by ItemMores (and the item effect of ShowItemEffect): ItemEffects with its background, the
		// icon and IconMain that a looped showing scales, the number labels and the effect that ItemMores switches on.
		// The file saves it inactive, so that SinlgeInit sets its time before OnEnable reads it.
		private static GameObject BuildItemEffects()
		{
			GameObject root = new GameObject("ItemEffects");
			root.layer = Build.UILayer;
			ItemEffects effects = root.AddComponent<ItemEffects>();
			effects.BgSp = Build.Child<UISprite>(root, "BgSp");
			effects.IconMain = Build.Child(root, "IconMain");
			effects.IconTx = Build.Child<UITexture>(effects.IconMain, "IconTx");
			effects.numLabel = Build.Child<UILabel>(root, "numLabel");
			effects.MoreItemsNum = Build.Child<UILabel>(root, "MoreItemsNum");
			effects.EffectObj = Build.Hidden(root, "EffectObj");
			effects.BtendTime = 1f;
			root.SetActive(false);
			return Build.Serialized(root);
		}

		// A fleet on the world map (the Direction and MarchAnimation rows name it): its carrier, ships and owner's name.
		private static GameObject BuildWorldMarchAni()
		{
			GameObject root = new GameObject("WorldMarchAni");
			root.AddComponent<TweenPosition>().enabled = false;
			WorldMarchItem item = root.AddComponent<WorldMarchItem>();
			item.AC = Build.Child(root, "AC");
			item.AcSpr = Build.Child<UISprite>(item.AC, "AcSpr");
			item.Ships = new UISprite[0];
			item.image = Build.Child<UITexture>(item.AC, "image");
			item.roleName = Build.Child<UILabel>(root, "roleName");
			return root;
		}

		// A march's route line.
		private static GameObject BuildLineAniPrefab()
		{
			GameObject line = new GameObject("LineAniPrefab");
			line.AddComponent<UISprite>();
			return line;
		}

		// The item window the world screens open to spend an item on an action, with the widgets InitItemSingle fills.
		private static GameObject BuildItemSingle()
		{
			GameObject root = new GameObject("ItemSingle");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			ItemSingle item = root.AddComponent<ItemSingle>();
			item.Bg = Build.Child(root, "Bg");
			item.ItemPanel = item.Bg;
			item.Title = Build.Child<UILabel>(root, "Title");
			item.ItemName = Build.Child<UILabel>(root, "ItemName");
			item.ItemDec = Build.Child<UILabel>(root, "ItemDec");
			item.ItemNum = Build.Child<UILabel>(root, "ItemNum");
			item.ItemBtnLab = Build.Child<UILabel>(root, "ItemBtnLab");
			item.CostNum = Build.Child<UILabel>(root, "CostNum");
			item.ItemIcon = Build.Child<UITexture>(root, "ItemIcon");
			item.IconBack = Build.Child<UITexture>(root, "IconBack");
			item.ItemBtn = Build.Child<UIButton>(root, "ItemBtn");
			item.ItemBtnBgSpr = Build.Child<UISprite>(root, "ItemBtnBgSpr");
			return root;
		}

		// A ship or carrier of the fleet outside the city (CityOutSortMgr): CityOutControl and the collider its carriers
		// are clicked by.
		private static GameObject BuildCityOutPlane()
		{
			GameObject root = new GameObject("CityOutPlane");
			root.AddComponent<BoxCollider>();
			root.AddComponent<CityOutControl>();
			return Build.Serialized(root);
		}

		// The holder of a city model's art (ResourceAddMgr.AddRes).
		private static GameObject BuildResourceMgr()
		{
			GameObject root = new GameObject("ResourceMgr");
			root.AddComponent<ResourceMgr>();
			return Build.Serialized(root);
		}

		// One row of a city queue panel (CityTimeInfoControl): QueueTimeCity with the countdown of a running queue
		// (CommQueueTime: name, time, bar and its button) and the idle slot's hint and button (CityFreeTime), both
		// saved hidden until the row shows one.
		private static GameObject BuildQueueTimeCity()
		{
			GameObject root = new GameObject("QueueTimeCity");
			root.layer = Build.UILayer;
			QueueTimeCity row = root.AddComponent<QueueTimeCity>();
			row.commQueue = Build.Hidden(root, "commQueue").AddComponent<CommQueueTime>();
			row.commQueue.queueSlider = Build.Child<UISlider>(row.commQueue.gameObject, "queueSlider");
			row.commQueue.labName = Build.Child<UILabel>(row.commQueue.gameObject, "labName");
			row.commQueue.timeLab = Build.Child<UILabel>(row.commQueue.gameObject, "timeLab");
			row.commQueue.sliderForeg = Build.Child<UISprite>(row.commQueue.gameObject, "sliderForeg");
			row.commQueue.sliderBack = Build.Child<UISprite>(row.commQueue.gameObject, "sliderBack");
			row.commQueue.sliderThumb = Build.Child<UISprite>(row.commQueue.gameObject, "sliderThumb");
			row.commQueue.timeListBtn = Build.Child<UIButton>(row.commQueue.gameObject, "timeListBtn");
			row.commQueue.timeListBtnLab = Build.Child<UILabel>(row.commQueue.timeListBtn.gameObject, "timeListBtnLab");
			row.commQueue.timeListBtnSpr = Build.Child<UISprite>(row.commQueue.timeListBtn.gameObject, "timeListBtnSpr");
			row.cityFree = Build.Hidden(root, "cityFree").AddComponent<CityFreeTime>();
			row.cityFree._BuildingText = Build.Child<UILabel>(row.cityFree.gameObject, "_BuildingText");
			row.cityFree.BtnSpeed = Build.Child<UIButton>(row.cityFree.gameObject, "BtnSpeed");
			row.cityFree._BtnLab = Build.Child<UILabel>(row.cityFree.BtnSpeed.gameObject, "_BtnLab");
			return Build.Serialized(root);
		}

		// One row of the march queue (QueueTimeCPanel): MarchQueueTimeList with its views of a march on its way, on its
		// way home and staying (MarchQueueMore: state, time and its bar, target and its point, and the buttons the state
		// shows), saved hidden until the row shows one.
		private static GameObject BuildMarchQueueTimeList()
		{
			GameObject root = new GameObject("MarchQueueTimeList");
			root.layer = Build.UILayer;
			MarchQueueTimeList row = root.AddComponent<MarchQueueTimeList>();
			row.marchQueueRunning = MarchQueueMore(root, "marchQueueRunning");
			row.marchQueueReturn = MarchQueueMore(root, "marchQueueReturn");
			row.marchQueueSupport = MarchQueueMore(root, "marchQueueSupport");
			return Build.Serialized(root);
		}

		private static MarchQueueMore MarchQueueMore(GameObject parent, string name)
		{
			MarchQueueMore view = Build.Hidden(parent, name).AddComponent<MarchQueueMore>();
			view.queueSlider = Build.Child<UISlider>(view.gameObject, "queueSlider");
			view.labName = Build.Child<UILabel>(view.gameObject, "labName");
			view.timeLab = Build.Child<UILabel>(view.gameObject, "timeLab");
			view.TargetPoint = Build.Child<UILabel>(view.gameObject, "TargetPoint");
			view.TargetLab = Build.Child<UILabel>(view.gameObject, "TargetLab");
			view.BackBtn = Build.Child<UIButton>(view.gameObject, "BackBtn");
			view.SpeedItemBtn = Build.Child<UIButton>(view.gameObject, "SpeedItemBtn");
			view.ItemSpr = Build.Child<UIButton>(view.gameObject, "ItemSpr");
			return view;
		}

		// The clouds of the switch between the city and the world (CloudTweenUI, WorldUIMain.MoveCloud): two that close over
		// the screen and a third whose end changes the view, then two that open again, each done before the overlay's
		// half-second hiding.
		private static GameObject BuildCloudTween()
		{
			GameObject root = new GameObject("CloudTweenUI");
			root.layer = Build.UILayer;
			root.AddComponent<CloudTweenUI>();
			foreach (string name in new[] { "CloudLeft", "CloudRight", "CloudCover", "CloudLeftOpen", "CloudRightOpen" })
			{
				Build.Child<TweenPosition>(root, name).duration = 0.2f;
			}
			return Build.Serialized(root);
		}

		// The texts over a city building (CityBuildingMgr): level, name, time, the state button with its icon, the
		// upgrade mark and the box.
		private static GameObject BuildCityBuildingText()
		{
			GameObject root = new GameObject("CityBuildingText");
			CityBuildingText text = root.AddComponent<CityBuildingText>();
			text.LvText = Build.Child<UILabel>(root, "LvText");
			text.NameText = Build.Child<UILabel>(root, "NameText");
			text.TimeText = Build.Child<UILabel>(root, "TimeText");
			text.BuildingStateBtn = Build.Hidden(root, "BuildingStateBtn");
			text.BuildingStateBtn.AddComponent<BoxCollider>();
			text.BuildingStateIcon = Build.Child<UISprite>(text.BuildingStateBtn, "BuildingStateIcon");
			text.UpgradeObj = Build.Hidden(root, "UpgradeObj");
			text.Box = Build.Hidden(root, "Box");
			return Build.Serialized(root);
		}

		// The body of a city building, or of a building out of the city or an empty land (CityBuildingMgr): the collider
		// it is tapped by and the message the tap sends to the building.
		private static GameObject BuildingBody(string name)
		{
			GameObject root = new GameObject(name);
			root.AddComponent<BoxCollider>();
			root.AddComponent<UIButtonMessage>();
			return Build.Serialized(root);
		}

		// The time bar over a building with a running queue (CityBuildingMgr): its bar, time and icons.
		private static GameObject BuildComBuildingTimeList()
		{
			GameObject root = new GameObject("ComBuildingTimeList");
			ComBuildingTimeList time = root.AddComponent<ComBuildingTimeList>();
			time.queueSlider = Build.Child<UISlider>(root, "queueSlider");
			time.timeLab = Build.Child<UILabel>(root, "timeLab");
			time.ItemIcon = Build.Child<UISprite>(root, "ItemIcon");
			time.TitleIcon = Build.Child<UISprite>(root, "TitleIcon");
			return Build.Serialized(root);
		}

		// The text-pack loader a language choice instantiates (SetItemValue_Language): its Loadddd.
		public static GameObject BuildUpdateGD()
		{
			GameObject root = new GameObject("Update_GD");
			root.AddComponent<Loadddd>();
			return root;
		}

		// Screens whose prefab is named otherwise than their component (the class their opener casts it to): prefab path,
		// component.
		private static readonly string[][] ScreensOfOtherNames =
		{
			new[] { "Prefabs/Language/Language", "LanguageUI" },
			new[] { "Prefabs/Factory/FactoryUI", "AirPlaneUI" },
			new[] { "Prefabs/LabImproved/LabImprovedUI", "StrengthenAcademyUI" },
			new[] { "Prefabs/Shipyard/BBShipyardUI", "ShipFactoryUI" },
			new[] { "Prefabs/Shipyard/CCShipyardUI", "ShipFactoryUI" },
			new[] { "Prefabs/Shipyard/DDShipyardUI", "ShipFactoryUI" },
			new[] { "Prefabs/FleetCard/FleetCardUI", "FleetCardMain" },
			new[] { "Prefabs/WorldUI/WorldWonderUI", "WorldWonder" },
			new[] { "Prefabs/CityUI/BuildingRequirementUI ", "BuildRequirementUI" },
			new[] { "Prefabs/Language/LanguageFunctionItem", "SetItemValue_Language" },
			new[] { "Prefabs/Ranking/RankingItem", "RankingDetailClick" },
		};

		// Such a screen's plainest working form (Build.Form of its component), named like its prefab.
		private static GameObject FormOf(string path, string component)
		{
			GameObject root = Build.Form(component);
			root.name = path.Substring(path.LastIndexOf('/') + 1);
			return root;
		}

		public const string MiracleRewardUI = "Prefabs/Miracle/MiracleRewardUI";

		// The wonder's reward panel (WorldMiralceUI's reward button): MiracleReward on its UIPanel with its five point
		// tiers (pointItemList), each with its labels, sprites and item icon.
		private static GameObject BuildMiracleRewardUI()
		{
			GameObject root = FormOf(MiracleRewardUI, "MiracleReward");
			root.AddComponent<UIPanel>();
			MiracleReward reward = root.GetComponent<MiracleReward>();
			for (int i = 0; i < 5; i++)
			{
				GameObject tier = Build.Child(root, "PointItem" + i);
				MiracleReward.PoinItem item = new MiracleReward.PoinItem();
				foreach (System.Reflection.FieldInfo field in typeof(MiracleReward.PoinItem).GetFields())
				{
					field.SetValue(item, Build.Child(tier, field.Name).AddComponent(field.FieldType));
				}
				reward.pointItemList.Add(item);
			}
			return root;
		}

		public const string RankingPanel = "Prefabs/Ranking/RankingPanel";

		// The leaderboards (RankingUI) with the small title it finds among its children, its tables in scroll views.
		private static GameObject BuildRankingPanel()
		{
			GameObject root = FormOf(RankingPanel, "RankingUI");
			Build.Serialized(Build.Child(root, "CommonUITitleSmall").AddComponent<CommonUITitleSmall>().gameObject);
			RankingUI ranking = root.GetComponent<RankingUI>();
			foreach (GameObject table in new[] { ranking.worldTalbe, ranking.allianceTable })
			{
				table.AddComponent<UITable>();
				table.transform.SetParent(Build.Child<UIScrollView>(root, table.name + "Scroll").transform, false);
			}
			return root;
		}

		public const string ChatContact = "Prefabs/Chat/ChatContact";

		// A contact row of the friends' screen (ChatManage), dragging its list.
		private static GameObject BuildChatContact()
		{
			GameObject root = Build.Form(ChatContact);
			root.AddComponent<UIDragScrollView>();
			return root;
		}

		public const string ChatBlockManage = "Prefabs/Chat/ChatBlockManage";

		// The block list (ChatBlockManage), its rows' parent a table.
		private static GameObject BuildChatBlockManage()
		{
			GameObject root = Build.Form(ChatBlockManage);
			root.GetComponent<global::ChatBlockManage>().ListPatent.AddComponent<UITable>();
			return root;
		}

		public const string ChatManage = "Prefabs/Chat/ChatManage";

		// The friends' screen (ChatManage), its contacts' parent a grid.
		private static GameObject BuildChatManage()
		{
			GameObject root = Build.Form(ChatManage);
			root.GetComponent<global::ChatManage>().ContactsParent.AddComponent<UIGrid>();
			return root;
		}

		public const string ChatRoom = "Prefabs/Chat/ChatRoom";

		// The chat channels' screen (ChatRoom), its message row (ChatingItem) a hidden Chating.
		private static GameObject BuildChatRoom()
		{
			GameObject root = Build.Form(ChatRoom);
			global::ChatRoom room = root.GetComponent<global::ChatRoom>();
			Object.DestroyImmediate(room.ChatingItem);
			room.ChatingItem = Build.Form("Chating");
			room.ChatingItem.name = "ChatingItem";
			room.ChatingItem.transform.SetParent(root.transform, false);
			room.ChatingItem.SetActive(false);
			return root;
		}

		public const string PirateFindUI = "Prefabs/Pirate/PirateFindUI";

		// The wanted pirates' screen (PirateFindUI) with a background for each two of its five rows (Back).
		private static GameObject BuildPirateFindUI()
		{
			GameObject root = Build.Form(PirateFindUI);
			global::PirateFindUI find = root.GetComponent<global::PirateFindUI>();
			find.Back = new GameObject[3];
			for (int i = 0; i < find.Back.Length; i++)
			{
				find.Back[i] = Build.Hidden(root, "Back" + i);
			}
			return root;
		}

		public const string QuestMainPanel = "Prefabs/Quest/QuestMainPanel";

		// The quests' panel (QuestMainUIMgr) with its four tabs (Buttons: empire, daily, alliance, VIP), each a radio
		// button on its panel with its label.
		private static GameObject BuildQuestMainPanel()
		{
			GameObject root = FormOf(QuestMainPanel, "QuestMainUIMgr");
			QuestMainUIMgr quests = root.GetComponent<QuestMainUIMgr>();
			quests.Buttons = new GameObject[4];
			for (int i = 0; i < quests.Buttons.Length; i++)
			{
				quests.Buttons[i] = Build.Child(root, "Button" + i);
				quests.Buttons[i].AddComponent<UIRadioButton>();
				quests.Buttons[i].AddComponent<UIPanel>();
				Build.Child<UILabel>(quests.Buttons[i], "Label");
			}
			return root;
		}
	}
}
