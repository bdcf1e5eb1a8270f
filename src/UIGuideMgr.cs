/*
 * Runs a step-by-step tutorial on top of the city and world UI, with each step described by a
 * GuideDetail table row. The game's Guide event reaches FreshmanGuide, which either advances to
 * the Next detail of the current row (thisline) through judgeType or closes a finished guide.
 * judgeType clears competing UI, stores the target in ToGuideID/ToGuideIDDetail and calls Guide at
 * once or after the row's Delay. Guide calls judgeType2, which reports progress to the server,
 * keeps the row as thisline unless its Next is -1, and dispatches on DetailType to a dialog,
 * finger, camera tween, map search or special panel. The static ifGuide flag, exposed through
 * gettype, marks a guide as running.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Awake registers the component in the static Instance, and FreshmanGuide does so again if it is
/// null. The code assumes one live instance; a second one would take Instance over.
/// </summary>
public class UIGuideMgr : MonoBehaviour
{
	public enum GuideID
	{
		消耗紫色加速晶体
	}

	/// <summary>
	/// Turned on while a step is presented or awaited, and off when the step hands control back.
	/// ISGuideforExit counts it as a guide in progress.
	/// </summary>
	public GameObject Box;
	/// <summary>
	/// In this class it is only ever deactivated; ISGuideforExit also checks it.
	/// </summary>
	public GameObject Box2;
	/// <summary>
	/// Dialog object. ShowGuideMM creates it lazily from MMChild under CenterCityUI, or
	/// ShowWeakGuideFreshman creates it from the weak-guide prefab. After that it is reused through
	/// SetActive.
	/// </summary>
	public GameObject GuideMM;

	/// <summary>
	/// Guide being shown. judgeType2 sets it; Update sets it to 41 and judgeType sets it to 37.
	/// Many branches compare it to fixed ids.
	/// </summary>
	public int GuideId;
	/// <summary>
	/// Detail id of the step last run. judgeType2 reads its old value to decide what progress to
	/// report, then overwrites it with the new ID.
	/// </summary>
	public int GuidetailID;
	/// <summary>
	/// Created lazily from FingerPrefab as a child of this object in ShowFinger. Other step types
	/// hide it.
	/// </summary>
	GameObject Finger;
	GameObject FingerPrefab;

	/// <summary>
	/// Row of the current step while that row has a following step. When it is null, the next Guide
	/// event ends the guide instead of advancing.
	/// </summary>
	public ExlRow thisline;

	/// <summary>
	/// True while a dialog step (DetailType 1) or a special step (type 13) is up. FreshmanGuide
	/// ignores Guide events while it is set.
	/// </summary>
	public bool isShowMM = false;

	public int TextGuideID;
	public int TextGuideDetailID;

	public static UIGuideMgr Instance;

	/// <summary>
	/// One-shot flag. Scale and Move set it, and Callback clears it, so the step advances once even
	/// when both tweens finish.
	/// </summary>
	bool send;
	/// <summary>
	/// Static, so its value survives the instance. Awake resets it, judgeType sets it, and settype
	/// changes it.
	/// </summary>
	static bool ifGuide = false;
	/// <summary>
	/// Makes Update run the trigger checks only once, on the first frame after EnteredGameScene
	/// becomes true.
	/// </summary>
	bool InitGameBeginedGuide = false;
	GameObject MMChild;

	/// <summary>
	/// Static and starts true. Start only re-evaluates it while it is true, so once it is false it
	/// stays false for later instances too.
	/// </summary>
	public static bool IsPlayStartAnimation = true;

	/// <summary>
	/// Set when the opening grays the city. Guide 3 then restores colour and delays the special
	/// panel.
	/// </summary>
	bool TrunGrayed = false;

	int CommondQuestID;

    /// <summary>
    /// True only right after judgeType receives guide 37. Every other judgeType call and Awake
    /// clear it.
    /// </summary>
    [HideInInspector]
    public bool GuideForGotoSeeBattle = false;

	int PiratemarchId;

	GameObject Ob1;
	GameObject Ob2;
	GameObject Ob3;

	/// <summary>
	/// Box and Box2 are dereferenced here, so they must be assigned in the Inspector.
	/// </summary>
	void Awake()
	{
		Instance = this;
		thisline = null;
		ifGuide = false;
		send = true;
		// Both prefabs are loaded once here and only instantiated when a finger or dialog is first
		// needed.
		FingerPrefab = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideFinger",false,true,true) as GameObject;
		MMChild = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideFreshman",false,true,true) as GameObject;
		Box.SetActive(false);
		Box2.SetActive(false);
		EnterGameLoading.Open();

        GuideForGotoSeeBattle = false;
	}

	/// <summary>
	/// Paired with OnDisable so a disabled instance neither receives events nor stacks duplicate
	/// handlers when re-enabled.
	/// </summary>
	void OnEnable()
	{
		Singleton<Game>.Instance.Guide += FreshmanGuide;

		Singleton<Game>.Instance.GetARes += GetARes;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.Guide -= FreshmanGuide;

		Singleton<Game>.Instance.GetARes -= GetARes;
	}

	/// <summary>
	/// Decides whether to play the opening. It stays true only if the recommended quest is 1004,
	/// guide 1 has not happened, the PowerPlant level is 0 and GamePlayerConfig.Guide is 1. For
	/// example, a PowerPlant at level 1 sets it to false.
	/// </summary>
	void Start()
	{
		if (IsPlayStartAnimation)
		{
			CommondQuestID = Game.QuestMgr.GetRecommonedQuestId();
			if (CommondQuestID == 1004)
            {
                if (!Game.FreshmanGuideMgr.ifHappendByID(1) && Game.CityMgr.BuildLevel(BuildingType.PowerPlant) == 0)
                {
                    if (GamePlayerConfig.Guide == 1)
                    {
                        IsPlayStartAnimation = true;
                    }
                    else
                    {
                        IsPlayStartAnimation = false;
                    }
                }
                else
                {
                    IsPlayStartAnimation = false;
                }
			}
			else
			{
				IsPlayStartAnimation = false;
			}
		}
		// The opening reports guide (-1, 6), grays the city, hides the top and bottom UI, shows
		// Box and sets the box height to 416. TrunGrayed lets guide 3 undo these later.
		if(IsPlayStartAnimation)
		{
			if (GameFps.GetInstance() != null)
			{
				GameSendMsg.C2SAddNewGuide(-1, 6);
				GameFps.GetInstance().logPost(21);
			}
			if (CityMainBackgroupMgr.Instance != null)
			{
				CityMainBackgroupMgr.Instance.ResetCityBackObjPos();
			}
			SetBackGray();
			SetUI(false);
			TrunGrayed = true;
			Box.SetActive(true);
			CityMainBackgroupMgr.Instance.SetBoxHeight(416);
		}

		JudgeifShowBottomItem();

		// Runs the trigger check for each touch type. Update repeats all of them except GoToCVP
		// once the game scene has been entered.
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ENTER_HALL);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level);
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.GoToCVP);
    }

	bool ShowBottom = true;
	void JudgeifShowBottomItem()
	{

	}

	/// <summary>
	/// Re-shows the bottom bar when ShowBottom is false and the world UI exists. judgeType calls it
	/// when a step's BottomBtnID is 1.
	/// </summary>
	void StartShowBottom()
	{
		if (!ShowBottom)
		{
			if (WorldUIMain.Instance != null)
			{
				ShowBottom = true;
				WorldUIMain.Instance.BottomAll.SetActive(ShowBottom);
			}
		}
	}



	bool ifFindWantedPirate = false;
	bool HavenoPoint =false;
	bool GoToMyCity = false;
	void Update()
	{
		if (Game.FreshmanGuideMgr.EnteredGameScene && !InitGameBeginedGuide)
		{
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ENTER_HALL);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.IS_UPGRADING);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.VIP_Level);
			InitGameBeginedGuide = true;
		}
        // While guide 11 runs in the world with Guide config 1, the camera follows the single
        // battle march every frame. The view is aimed 100 pixels above the march target, and Box
        // is kept on. When the march state reaches 6, GuideId becomes 41 so this branch stops, and
        // JudgeAccecpGuide runs one second later.
        if (GuideId == 11 && WorldUIMain.Instance.isInWorld && GamePlayerConfig.Guide == 1)
        {
            if (Game.MyMarchListMgr.MyBattleMarchInfoList != null && Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 1)
            {
                // With Count checked to be 1, the loop simply picks the only entry.
                foreach (var mmb in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    PiratemarchId = mmb.Value.marchId;
                }

                WorldMarchMgr mgr = World.Instance.GetWorldMarchMgr(PiratemarchId);
                if (mgr != null)
                {
                    Vector3 vec = mgr.MarchGotoPosition;
                    World.Instance.GotoPixelPosition(vec.x, vec.y + 100, false, false, false, false, 0.3f);
                    if (!Box.activeSelf)
                    {
                        Box.SetActive(true);
                    }
                    if (mgr.myMarch != null && mgr.myMarch.state == 6)
                    {
                        GuideId = 41;
                        Invoke("JudgeAccecpGuide", 1.0f);
                    }
                }




            }
        }
	}

	/// <summary>
	/// Invoked by name from Update, one second after the march state reaches 6. It drops Box and
	/// re-checks the ACCEPT_QUEST trigger.
	/// </summary>
	void JudgeAccecpGuide()
	{
		Box.SetActive(false);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
	}

	public static bool gettype()
	{
		return ifGuide;
	}

	/// <summary>
	/// Turning the flag on also cancels any open message box under this object.
	/// </summary>
	public void settype(bool type)
	{
		GameDebug.Log("设置引导 ======================= " + type,"MyDebug=");
		ifGuide = type;
		if (type )
		{
			CloseMessageBox();
		}

	}

	/// <summary>
	/// Handler for the Game.Guide event. When thisline is set, the guide moves to that row's Next
	/// detail. When thisline is null and a guide runs, guides 1, 3, 4, 7, 8 and 21 are closed and
	/// recorded as complete. For example, with GuideId 4 on its last step: hide Box, Box2 and the
	/// finger, clear ifGuide, call AddGuide(4, -1), then judge Nexttype.
	/// </summary>
	void FreshmanGuide()
	{
		if (Instance == null)
		{
			Instance = this;
		}

		if (!isShowMM)
		{
			if (thisline != null && thisline.FieldList != null)
			{
				judgeType((int)thisline.GetRowField(ExlField_GuideDetail.Guide), (int)thisline.GetRowField(ExlField_GuideDetail.Next));
			}
			else
			{
				if (ifGuide)
				{
					if (GuideId == 1 || GuideId == 3 || GuideId == 4 || GuideId == 7 || GuideId == 8 || GuideId == 21)
					{
						GUIDebugger.AddDebugString("时间队列自动走完 结束了！: " + GuideId);
						Box.SetActive(false);
						settype(false);
						Box2.SetActive(false);
						CloseFinger();
						
						Game.FreshmanGuideMgr.AddGuide(GuideId, -1);

						Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
					}
				}
			}
		}
	}

	/// <summary>
	/// Entry point for a step. ID 0 means the guide's first detail; otherwise ID names the detail
	/// row.
	/// </summary>
	public void judgeType(int guideid, int ID = 0)
	{
		GameDebug.Log(guideid + ":" + ID,"MyDebug=");

        GuideForGotoSeeBattle = false;

		// Ignores a repeated start of the same guide at detail 0 when the guide id is above 1. For
		// example, judgeType(5, 0) twice returns early the second time, so a re-fired trigger does
		// not restart the guide.
		if (ToGuideID == guideid && ToGuideIDDetail == ID && ID == 0 && guideid > 1)
        {
            return;
        }

		// Guide 37 only records the id and raises GuideForGotoSeeBattle; no step is scheduled.
		if (guideid == 37)
		{
			GuideId = guideid;
            GuideForGotoSeeBattle = true;
			return;
		}

		// When guide 1 starts after the quest-1004 opening, the quest id is refreshed. The start
		// is abandoned if the PowerPlant is already built.
		if (CommondQuestID == 1004 &&ID == 0 && guideid == 1)
		{
			CommondQuestID = Game.QuestMgr.GetRecommonedQuestId();
			if (Game.CityMgr.BuildLevel(BuildingType.PowerPlant) > 0)
			{
				GUIDebugger.AddDebugString("任务出错了！");
				return;
			}
		}

		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.ShowQuest();
		}

        WorldUIMain.Instance.HideWeakGuide();
		// Set before the step is possibly delayed, so gettype reports a running guide during the
		// Delay.
		ifGuide = true;
		ToGuideID = guideid;
		ToGuideIDDetail = ID;

		// Starting a new guide (detail 0) clears weak hints and destroys leftover popups.
		if (ToGuideIDDetail == 0)
		{
			WorldUIMain.Instance.SetGoHomWeakGuide(false);
			WorldUIMain.Instance.SetBattleGuideFalse();

			if (AirEffect.Instance != null)
			{
				AirEffect.Instance.PressDown2();
			}

			if (CVGetSuccessUI.Instance != null && CVGetSuccessUI.Instance.gameObject != null)
			{
				Destroy(CVGetSuccessUI.Instance.gameObject);
			}

			if (AllianceJoinTipUI.Instance != null && AllianceJoinTipUI.Instance.gameObject != null)
			{
				Destroy(AllianceJoinTipUI.Instance.gameObject);
			}
		}

		CloseMessageBox();
		BackPanel.Open();
		HideWeakGuideFinger();
		if (LoginRewardBtn.Instance != null)
		{
			LoginRewardBtn.Instance.SetWeakGuide(false);
		}
		PriateFinger.ClosePirateFinger();
		// Runs before dispatch so isShowMM already matches the new step's type when the next Guide
		// event arrives.
		JudgeShowMM();

		// GuideId still holds the guide set by the previous judgeType2 call. Reaching detail 118
		// from guide 23 only shows Box and marks the dialog state, and no step is scheduled.
		if(GuideId== 23 && ToGuideIDDetail == 118)
		{
			isShowMM = true;
			Box.SetActive(true);
			return;
		}

		// Delay is in seconds, and guide 1 always starts at once. For example, a Delay of 1.5
		// invokes Guide 1.5 s later. Guide reads ToGuideID/ToGuideIDDetail when it fires, so a
		// judgeType call in between changes what is shown.
		if (ID == 0)
		{
			if (guideid == 1)
			{
				Guide();
			}
			else
			{
				float a = (float)ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(guideid)).GetRowField(ExlField_GuideDetail.Delay);
				if (a == 0)
				{
					Guide();
				}
				else
				{
					Invoke("Guide", a);
				}
			}
		}
		else
		{
			float b = (float)ExlDataMgr.GuideDetail.GetRowById(ID).GetRowField(ExlField_GuideDetail.Delay);
			if (b == 0)
			{
				Guide();
			}
			else
			{
				Invoke("Guide", b);
			}
		}

		// A positive BottomBtnID is passed to Game.C2CShowBottomBtn. The value 1 also re-shows the
		// bottom bar.
		int bottomid = 0;
		if (ID == 0)
		{
			bottomid = (int)ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(guideid)).GetRowField(ExlField_GuideDetail.BottomBtnID);
		}
		else
		{
			bottomid = (int)ExlDataMgr.GuideDetail.GetRowById(ID).GetRowField(ExlField_GuideDetail.BottomBtnID);
		}
		if (bottomid > 0)
		{
			if (bottomid == 1)
			{
				StartShowBottom();
			}
			Game.C2CShowBottomBtn(bottomid);
		}
	}

	public void CloseMessageBox()
	{
		// Only a message box under this object is found; the first MessageBoxMgr in its children
		// gets the cancel call.
		MessageBoxMgr mgr = gameObject.GetComponentInChildren<MessageBoxMgr>();
		if (mgr != null)
		{
			mgr.OnClickCancel2();
		}
	}

	/// <summary>
	/// Defers by 0.1 s. SetBoxFalse2 then finishes the step only while GuideId is 23, and does
	/// nothing for any other guide.
	/// </summary>
	public void SetBoxFalse()
	{
		Invoke("SetBoxFalse2", 0.1f);
	}

	void SetBoxFalse2()
	{
		if (GuideId == 23)
		{
			BackPanel.Close();
			Box.SetActive(false);
			CloseFinger();
			settype(false);
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
		}
	}

	/// <summary>
	/// Looks up the row the same way judgeType does. A missing row leaves isShowMM unchanged.
	/// </summary>
	private void JudgeShowMM()
	{
		ExlRow lin = null;
		if (ToGuideIDDetail == 0)
		{
			lin = ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(ToGuideID));
		}
		else
		{
			lin = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
		}
		if (lin != null)
		{
			int guidetype = (int)lin.GetRowField(ExlField_GuideDetail.DetailType);
			if (guidetype == 1)
			{
				isShowMM = true;
			}
			else
			{
				isShowMM = false;
			}
		}
	}

	/// <summary>
	/// Target of Invoke calls made by method name, so renaming it silently breaks the delayed
	/// start.
	/// </summary>
	void Guide()
	{
		judgeType2(ToGuideID, ToGuideIDDetail);
	}

	/// <summary>
	/// Presents the step stored by judgeType: it reports progress, resets the UI as needed, plays
	/// the start sound and dispatches on DetailType.
	/// </summary>
	void judgeType2(int guideid, int ID = 0)
	{
		if(guideid == 5 && ID == 31)
		{
			WorldUIMain.Instance.ShowQuestGameObject();
		}

		// 移走说明提示
		DesTipMgr.CloseTip();

		GUIDebugger.AddDebugString("正在引导\t\t" + guideid +"\t\t" + ID);
		GuideId = guideid;
		BackPanel.Close();

		// Steps that point at these two buttons need the world UI view, closed panels (except for
		// guide 45), and no teleport or mini-map UI.
		if (ExlField_GuideDetail.GetBtnsByID(ID) == "4AllianceBtn" || ExlField_GuideDetail.GetBtnsByID(ID) == "1questBtn")
		{
			// 移除vipui的传送界面
			if (Worldteleport.Instance != null)
			{
				Destroy(Worldteleport.Instance.gameObject);
				Worldteleport.Instance = null;
			}

			if (!WorldUIMain.Instance.isWorldUIView)
			{
					WorldUIMain.Instance.OnView();
			}
            if (guideid != 45)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
            }
			if (WorldLittleDiTuUI.Instance != null)
			{
				WorldLittleDiTuUI.Instance.Destroy();
			}
		}

		// Progress report. Nothing is sent when both ID and the previous GuidetailID are 0. When
		// only the previous one is 0, the first detail is sent. Otherwise the larger of the first
		// detail and the previous id is sent. For example, first detail 30 with previous 28 sends
		// 30; with previous 33 it sends 33.
		if (ID == 0 && GuidetailID == 0)
		{

		}
		else if (ID != 0 && GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(GuideId, ExlField_GuideDetail.getFristGuideDetail(GuideId));
		}
		else 
		{ 
			int a = ExlField_GuideDetail.getFristGuideDetail(GuideId);
			if (a > GuidetailID)
				GuidetailID = a;
			//判断是不是在首次detail时调用接口，来发送给服务器引导到哪一个地方；还有一种情况是首次检测不过，找到一个非首次检测点需要点击，首次detail记录存储，而非首次detailID随着城堡建造的推进，到新的检测点，就会发送给服务器。
			GameSendMsg.C2SAddNewGuide(GuideId, GuidetailID);  
		}
		// When the row before this detail exists and does not point at "QuestBG", the weak-guide
		// fingers are hidden. For ID 0 this looks up row -1.
		if (ExlDataMgr.GuideDetail.GetRowById(ID - 1) != null)
		{
			if (ExlDataMgr.GuideDetail.GetRowById(ID - 1).GetRowField(ExlField_GuideDetail.Param_1).ToString() != "QuestBG")
			{
				HideWeakGuideFinger();
                if (LoginRewardBtn.Instance != null)
				{
					LoginRewardBtn.Instance.SetWeakGuide(false);
				}
			}
		}
		// Stored only after the report above, which needed the previous value.
		GuidetailID = ID;
		if (ToGuideID == 24 || ToGuideID == 25)
		{
			if (ToGuideIDDetail == 0)
			{
				if (AirEffect.Instance != null)
				{
					AirEffect.Instance.PressDown2();
				}
			}
		}

		// Starting guide 1 repeats the opening look: gray city, hidden UI, box height 416.
		if (guideid == 1 && ID == 0)
		{
			SetBackGray();
			SetUI(false);
			TrunGrayed = true;
			CityMainBackgroupMgr.Instance.SetBoxHeight(416);
		}
        if (guideid == 28 && ID == 0) World.Instance.SetCameraSizeForGuide();
		// Starting guide 3 after the gray opening slides the UI back in and plays the power sound.
		// It switches grayscale from the city to the UI and sets the box height to 440.
		// SetBackColored removes the UI gray 3 s later.
		if (guideid == 3 && ID == 0 && TrunGrayed)
		{
			Invoke("SetBackColored", 3);
			ShowUI();
			PlayElectSound();
			ScreenEffectCtrl.Instance.CityGrayscalecActive = false;
			ScreenEffectCtrl.Instance.UIGrayscalecActive = true;
			CityMainBackgroupMgr.Instance.SetBoxHeight(440);
		}

		// At the start of a guide whose TouchType is not 11, the world UI is reset. An EnterCity
		// value of 1 also calls ChangeScene, which only switches when currently in the world.
		if (ID == 0 && (int)ExlDataMgr.Guide.GetRowById(guideid).GetRowField(ExlField_Guide.TouchType) != 11)
		{
			if (Worldteleport.Instance != null)
			{
				Destroy(Worldteleport.Instance.gameObject);
				Worldteleport.Instance = null;
			}

			if (!WorldUIMain.Instance.isWorldUIView)
			{
				WorldUIMain.Instance.OnView();
			}
            if (guideid != 45)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
            }
			if (WorldLittleDiTuUI.Instance != null)
			{
				WorldLittleDiTuUI.Instance.Destroy();
			}

			if ((int)ExlDataMgr.Guide.GetRowById(guideid).GetRowField(ExlField_Guide.EnterCity) == 1)
			{
				ChangeScene();
			}
		}

		ExlRow NetRow = null;
		if (ID == 0)
		{
			NetRow = ExlDataMgr.GuideDetail.GetRowById(ExlField_GuideDetail.getFristGuideDetail(GuideId));
		}
		else
		{
			NetRow = ExlDataMgr.GuideDetail.GetRowById(ID);
		}

		if (NetRow != null)
		{
			//播放语音
			string audioStr = NetRow.GetRowField(ExlField_GuideDetail.StartSound).ToString();
			// A StartSound of "0" means no sound. Dialog steps (type 1) do not play it here.
			int GuideType = (int)NetRow.GetRowField(ExlField_GuideDetail.DetailType);
			if (audioStr != "0" && GuideType != 1)
			{
				AudioClip clip = GameAssetCache.LoadAudioClip(audioStr, false, true, true);
				if (clip != null)
				{
					BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
				}
			}

			// Acts only if the row belongs to this guide and, for a nonzero ID, is that exact
			// detail.
			if ((int)NetRow.GetRowField(ExlField_GuideDetail.Guide) == guideid)
			{
				if ((ID != 0 && (int)NetRow.GetRowField(ExlField_GuideDetail.ID) == ID) || ID == 0)
				{
					// Next of -1 marks the last step. Clearing thisline makes the following Guide
					// event end the guide rather than advance.
					if ((int)NetRow.GetRowField(ExlField_GuideDetail.Next) == -1)
					{
						thisline = null;
					}
					else
					{
						thisline = NetRow;
					}

					// DetailType 1 shows the dialog. Types up to 7, 10 and 11 show the finger.
					// Types 8 and 9 tween the camera. Types 12 and 15 target pirates. Type 13
					// shows a prefab panel, 14 goes to the own city, 16 goes to CVP, 17 and 18
					// handle resources, and 20 opens a building. Any other value only updates
					// thisline.
					if (GuideType == 1)
					{
						ShowGuideMM(NetRow);
					}
					else if (GuideType <= 7 || GuideType == 10 || GuideType == 11)
					{
                        // For guide 21 on a "SpeedUpBtn" step with a following row, when the
                        // player is not in an alliance, the finger is skipped and the guide
                        // advances at once through Game.C2CGuide.
                        if (GuideId == 21 && ExlDataMgr.GuideDetail.GetRowById(GuidetailID) != null && ExlDataMgr.GuideDetail.GetRowById(GuidetailID + 1) != null && ExlDataMgr.GuideDetail.GetRowById(GuidetailID).GetRowField(ExlField_GuideDetail.Param_1).ToString() == "SpeedUpBtn" && ExlDataMgr.GuideDetail.GetRowById(GuidetailID).GetRowField(ExlField_GuideDetail.Param_1).ToString() == "SpeedUpBtn" && !Game.AlliancesMgr.AllianceState)
                        {
                            Game.C2CGuide();
                            return;
                        }
						ShowFinger(NetRow);
					}
					else if (GuideType == 8 || GuideType == 9)
					{
						ShowMove(NetRow, GuideType);
					}
					else if (GuideType == 12)
					{
						FindPirate(NetRow);
					}
					else if (GuideType == 15)
					{
						WantedPirate(NetRow);
					}
					else if (GuideType == 13)
					{
						isShowMM = true;

						// At the start of guide 3 the panel goes through PrepareToShowSpecialDeal,
						// which waits 4 s when the city was grayed.
						if (guideid == 3 && ID == 0)
						{
							WorldUIMain.Instance.CloseAllUIPanel();
							PrepareToShowSpecialDeal(NetRow);
						}
						else
						{
							SpecialDeal(NetRow);
						}
					}
					else if (GuideType == 14)
					{
						GoToMyPosition(NetRow);
					}
					else if (GuideType == 16)
					{
						SendGoToCVP(NetRow);
					}
                    else if (GuideType == 17)
                    {
                        FindRes(NetRow);
                    }
                    else if (GuideType == 18)
                    {
                        OccupyRes(NetRow);
                    }
                    else if (GuideType == 20)
                    {
						// Same world-UI reset as above, but all panels are closed with no
						// exception for guide 45.
						if (Worldteleport.Instance != null)
						{
							Destroy(Worldteleport.Instance.gameObject);
							Worldteleport.Instance = null;
						}

						if (!WorldUIMain.Instance.isWorldUIView)
						{
							WorldUIMain.Instance.OnView();
						}
						WorldUIMain.Instance.CloseAllUIPanel();

						if (WorldLittleDiTuUI.Instance != null)
						{
							WorldLittleDiTuUI.Instance.Destroy();
						}

                        OpenBuilding(NetRow);

                    }
				}
			}
		}
	}

	void SetUI(bool temp)
	{
		if (WorldUIMain.Instance != null)
		{
			WorldUIMain.Instance.TopRight.SetActive(temp);
			WorldUIMain.Instance.TopCityUI.SetActive(temp);
			WorldUIMain.Instance.BottomUI.gameObject.SetActive(temp);
		}
	}

	void PlayElectSound()
	{
		AudioClip a = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/JiDiYouDian", false, true, true);
		if (a != null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(a);
		}
	}

	/// <summary>
	/// The three UI groups slide from their offsets (bottom -200, top +300, right +100) to zero
	/// after a 1 s delay. ResetToBeginning is needed so each replay starts from the offset.
	/// </summary>
	void ShowUI()
	{
		if (WorldUIMain.Instance != null)
		{
			TweenPosition ToMoveBottomtp = WorldUIMain.Instance.ToMoveBottom.GetComponent<TweenPosition>();
			TweenPosition ToMoveTopttp = WorldUIMain.Instance.ToMoveTop.GetComponent<TweenPosition>();
			TweenPosition ToMoveRightttp = WorldUIMain.Instance.ToMoveRight.GetComponent<TweenPosition>();
			ToMoveBottomtp.from = new Vector3(0f, -200f, 0f);
			ToMoveTopttp.from = new Vector3(0f, 300f, 0f);
			ToMoveRightttp.from = new Vector3(100f, 0f, 0f);
			ToMoveBottomtp.to = new Vector3(0f, 0f, 0f);
			ToMoveTopttp.to = new Vector3(0f, 0f, 0f);
			ToMoveRightttp.to = new Vector3(0f, 0f, 0f);
			ToMoveBottomtp.delay = 1f;
			ToMoveTopttp.delay = 1f;
			ToMoveRightttp.delay = 1f;
			ToMoveBottomtp.ResetToBeginning();
			ToMoveTopttp.ResetToBeginning();
			ToMoveRightttp.ResetToBeginning();
			ToMoveBottomtp.PlayForward();
			ToMoveTopttp.PlayForward();
			ToMoveRightttp.PlayForward();
			SetUI(true);
		}
		if (CityMainBackgroupMgr._Instance != null)
		{
			CityMainBackgroupMgr._Instance.GuideLaterMove();
		}
	}

	void SetBackGray()
	{
		ScreenEffectCtrl.Instance.CityGrayscalecActive = true;
	}

	/// <summary>
	/// Invoked by name 3 s after guide 3 starts; it reports guide (-1, 10) and lifts the UI
	/// grayscale.
	/// </summary>
	void SetBackColored()
	{
		GameSendMsg.C2SAddNewGuide(-1, 10);
		ScreenEffectCtrl.Instance.UIGrayscalecActive = false;
	}

	/// <summary>
	/// Shared by both Prepare methods and read by their delayed callbacks, so the last caller's row
	/// wins.
	/// </summary>
	ExlRow MMline = null;
	private void PrepareToShowSpecialDeal(ExlRow line)
	{
		Box.SetActive(true);
		MMline = line;
		if (TrunGrayed)
		{
			Invoke("TOShowSpecialDeal", 4.0f);
		}
		else
		{
			SpecialDeal(line);
		}
	}

	/// <summary>
	/// Delays the dialog by 2.8 s when the city was grayed, and otherwise shows it at once.
	/// </summary>
	private void PrepareToShowShowGuideMM(ExlRow line)
	{
		Box.SetActive(true);
		MMline = line;
		if (TrunGrayed)
		{
			Invoke("TOShowGuideMM", 2.8f);
		}
		else
		{
			ShowGuideMM(line);
		}
	}

	void TOShowGuideMM()
	{
		if (MMline != null)
		{
			ShowGuideMM(MMline);
		}
	}

	void TOShowSpecialDeal()
	{
		if (MMline != null)
		{
			SpecialDeal(MMline);
		}
	}

	/// <summary>
	/// Hides the fingers and shows the dialog. Show runs before InitGuide fills it with the row.
	/// </summary>
	private void ShowGuideMM(ExlRow line)
	{
		isShowMM = true;
		Box.SetActive(true);
		HideWeakGuideFinger();
		if (Finger != null)
		{
			Finger.SetActive(false);
		}
		if (GuideMM == null)
		{
			GuideMM = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, MMChild);
		}
		else
		{
			GuideMM.SetActive(true);
		}
		CloseMessageBox();
		FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
		mm.Show();
		mm.InitGuide(line);
		mm.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the dialog and reuses or creates the finger, which InitGuideFinger positions from the
	/// row.
	/// </summary>
	private void ShowFinger(ExlRow line)
	{
		Box.SetActive(true);
		if (GuideMM != null)
		{
			FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
			mm.Hide();
		}
		if (Finger == null)
		{
			Finger = NGUITools.AddChild(gameObject, FingerPrefab);
		}
		else
		{
			Finger.SetActive(true);
		}
		CloseMessageBox();
		GuideFinger gf = Finger.GetComponent<GuideFinger>();
		GameDebug.Log("显示手指" + (int)line.GetRowField(ExlField_GuideDetail.ID),"MyDebug=");
		gf.InitGuideFinger(line);
	}

	/// <summary>
	/// GuidetailID already equals this step's detail id here; detail 12 waits 2 s before the camera
	/// moves.
	/// </summary>
	private void ShowMove(ExlRow line, int type)
	{
		Box.SetActive(true);
		if (Finger != null)
		{
			Finger.SetActive(false);
		}
		if (GuideMM != null)
		{
			FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
			mm.Hide();
		}
		if (GuidetailID == 12)
		{
			moveLine = line;
			Invoke("DelayToMove",2);
		}
		else
		{
			Scale(line);
			Move(line);
		}
	}

	ExlRow moveLine = null;
	void DelayToMove()
	{
		if (moveLine != null)
		{
			Scale(moveLine);
			Move(moveLine);
		}
	}

	public void CloseFinger()
	{
		if (Finger != null)
		{
			Finger.SetActive(false);
		}
	}

	ExlRow Moveline = null;
	/// <summary>
	/// Param_2 is the duration in seconds. Param_1 holds "a,b!x,y": the part before '!' goes to the
	/// camera scale tween and the part after to the position tween. For example, "1,1.2!10,-40"
	/// with "0.5" scales with 1 and 1.2 and moves to (10, -40, 100) over 0.5 s. Malformed numbers
	/// make float.Parse throw.
	/// </summary>
	private void Scale(ExlRow line)
	{
		float duration = float.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
		string param1 = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
		string[] paramlist = param1.Split(new char[1] { '!' });
		PlayCityTween(0, paramlist[0], duration);
		send = true;
	}
	private void Move(ExlRow line)
	{
		Moveline = line;
		float duration = float.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
		string param1 = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
		string[] paramlist = param1.Split(new char[1] { '!' });
		// Without a '!' part only the scale tween runs.
		if (paramlist.Length > 1)
		{
			PlayCityTween(1, paramlist[1], duration);
			send = true;
		}
	}

	void TweenCameraScaleViewCallback()
	{
		Callback();
	}

	TweenPosition CityTP;
	TweenScale CityTS;
	List<EventDelegate> tweenEvtList;
	/// <summary>
	/// State 0 tweens the camera view scale. State 1 tweens the city background's position, adding
	/// a TweenPosition if none exists, with z fixed at 100. Both call Callback when done.
	/// </summary>
	private void PlayCityTween(int state, string poss, float duration)
	{
		tweenEvtList = new List<EventDelegate>();
		tweenEvtList.Add(new EventDelegate(Callback));
		string[] strlist = poss.Split(new char[1] { ',' });
		if (state == 0)
		{
			CityMainManager.Instance.ScaleCameraView.TweenCameraViewScale(duration, float.Parse(strlist[0]), float.Parse(strlist[1]), TweenCameraScaleViewCallback);
		}
		if (state == 1)
		{
			if (CityTP == null)
			{
				CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
			}
			if (CityTP == null)
			{
				CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
			}
			CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
			CityTP.to = new Vector3(float.Parse(strlist[0]), float.Parse(strlist[1]), 100f);
			CityTP.duration = duration;
			CityTP.SetOnFinished(tweenEvtList[0]);
			CityTP.ResetToBeginning();
			CityTP.PlayForward();
		}
	}

	private void ChangeScene()
	{
		if (WorldUIMain.Instance.isInWorld)
			WorldUIMain.Instance.OnSceneChange();
	}
	
	/// <summary>
	/// Completion point of the camera tweens. Box stays on only while the dialog is visible. The
	/// first completion while send is true advances the guide: through Game.C2CGuide if a row is
	/// held, otherwise by judging Nexttype. Later completions only toggle Box.
	/// </summary>
	void Callback()
	{
		if (CityTP != null)
		{
			CityTP.RemoveOnFinished(tweenEvtList[0]);
		}
		if (GuideMM != null && GuideMM.activeSelf)
		{
			Box.SetActive(true);
		}
		else
		{
			Box.SetActive(false);
		}
		if (send)
		{
			send = false;
			if (thisline != null || Moveline != null)
			{
				Game.C2CGuide();
			}else
			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
		}
	}

	/// <summary>
	/// Target set by judgeType and read later by Guide, JudgeShowMM, GoToWantedPirate and
	/// DetailPirate2.
	/// </summary>
	int ToGuideID;
	int ToGuideIDDetail;
	WorldUnit unit;

	/// <summary>
	/// Param_1 is the search distance and Param_2 the pirate level. A missing pirate or
	/// non-positive coordinates end the guide. DetailPirate2 places the finger later.
	/// </summary>
	private void FindPirate(ExlRow line)
	{
		Box.SetActive(true);
		if (Finger != null)
		{
			Finger.SetActive(false);
		}
		if (GuideMM != null)
		{
			FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
			mm.Hide();
		}

		int distance = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
		int level = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
		unit = Game.PirateMgr.GetPirateUnitForGuide(distance, level);
		if (unit == null || unit.x <= 0 || unit.y <= 0)
		{
			Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
			return;
		}

		WorldUnit a = World.TransformUnitToViewUnit(unit.x, unit.y);
		if (WorldUIMain.Instance.isInWorld)
		{
			World.Instance.GotoPositionByUnit(unit.x, unit.y);

		}
	}

	public static int FindResType = 0;
	public static bool StartFindRes = false;
	/// <summary>
	/// Param_1 selects the resource type kept in the static field. The server answer arrives in
	/// GetARes, or FindResOver is called with a found unit.
	/// </summary>
	void FindRes(ExlRow line)
	{
        FindResType = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
        Box.SetActive(true);
        GameDebug.Log("开始找资源", "MyDebug=");
        GameSendMsg.FindResForGuide();
	}

    void OccupyRes(ExlRow line)
    {
        // The finger opens with no target at a fixed screen position.
        PriateFinger.OpenPirateFinger(null);
		PriateFinger.SetPosition(new Vector3(125,88,0));
        World.Instance.SetWorldRseInfoObjBtn(true);
    }

	/// <summary>
	/// Subscribed in OnEnable. On success it applies the land change, moves the camera and points
	/// the finger at the land object's parent. It then shows tips from thisline's Text unless the
	/// translation is "0" or empty, so thisline must hold the step. A failure or missing land
	/// object ends the guide.
	/// </summary>
	private void GetARes(S2CRoleCreateRss info)
	{
        GameDebug.Log("收到资源 是否成功：" + info.isSuccess, "MyDebug=");
		if (info.isSuccess)
		{
			Game.S2CLandResChange(info.rss);

            WorldUnit unit = World.TransformLandToUnit(info.rss.point.x, info.rss.point.y);
            World.Instance.GotoPositionByUnit(unit.x, unit.y, false, true);
            WorldLandData loginfo = World.Instance.GetWorldLandData(unit.x, unit.y);
			if (loginfo != null && loginfo.worldLandObj != null)
			{
				Box.SetActive(false);
				PriateFinger.OpenPirateFinger(loginfo.worldLandObj.transform.parent.gameObject);
				Box.SetActive(false);
                string GuideSDes = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
                if (GuideSDes != "0" && GuideSDes != string.Empty)
                {
                    float Y = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
                    GuideTips.OpenGuideTips(Vector3.zero, Y);
                    GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), thisline.GetRowField(ExlField_GuideDetail.Title).ToString(), ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()),false);
                }
                else
                {
                    GuideTips.CloseGuideTips();
                }
			}
			else
			{
				GameDebug.Log("没有地块结束引导","MyDebug=");
				Game.FreshmanGuideMgr.EndGuide(GuideId);
				Box.SetActive(false);
			}
		}
		else
		{
			Game.FreshmanGuideMgr.EndGuide(GuideId);
			Box.SetActive(false);
		}
	}

    /// <summary>
    /// Same flow as GetARes for a unit found without a server answer; a null unit ends the guide.
    /// </summary>
    public void FindResOver(WorldUnit unit)
    {
        if (unit == null)
        {
            Game.FreshmanGuideMgr.EndGuide(GuideId);
            Box.SetActive(false);
        }
        else
        {
            World.Instance.GotoPositionByUnit(unit.x, unit.y, false, true);
            WorldLandData loginfo = World.Instance.GetWorldLandData(unit.x, unit.y);

            if (loginfo != null && loginfo.worldLandObj != null)
            {
                Box.SetActive(false);
                PriateFinger.OpenPirateFinger(loginfo.worldLandObj.transform.parent.gameObject);
                Box.SetActive(false);
                string GuideSDes = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
                if (GuideSDes != "0" && GuideSDes != string.Empty)
                {
                    float Y = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
                    GuideTips.OpenGuideTips(Vector3.zero, Y);
                    GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), thisline.GetRowField(ExlField_GuideDetail.Title).ToString(), ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()),false);
                }
                else
                {
                    GuideTips.CloseGuideTips();
                }
            }
            else
            {
                GameDebug.Log("没有地块结束引导", "MyDebug=");
                Game.FreshmanGuideMgr.EndGuide(GuideId);
                Box.SetActive(false);
            }
        }
    }


	/// <summary>
	/// Only arms ifFindWantedPirate; the finger appears when FindWantedPirate is later called.
	/// </summary>
	private void WantedPirate(ExlRow line)
	{
		Box.SetActive(true);
		if (Finger != null)
		{
			Finger.SetActive(false);
		}
		if (GuideMM != null)
		{
			FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
			mm.Hide();
		}

		ifFindWantedPirate = true;
	}

	public void FindWantedPirate()
	{
		// Acts once per arming, because the flag is cleared whether or not it was set.
		if (ifFindWantedPirate)
		{
			GoToWantedPirate(PirateUnit);
			EndWantPirateGuide();
		}
		ifFindWantedPirate = false;
	}

	void GoToWantedPirate(WorldUnit unit)
	{
		Box.SetActive(false);
		WorldLandData loginfo = World.Instance.GetWorldLandData(unit.x, unit.y);
		if (loginfo != null && loginfo.worldLandObj != null && WorldUIMain.Instance.isInWorld)
		{
			GameDebug.Log("ToGuideIDDetail" + ToGuideIDDetail,"MyDebug=");
			// A missing row does not block the finger; only a row of another type (not 15) does.
			ExlRow line = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);
			if (line != null)
			{
				if ((int)line.GetRowField(ExlField_GuideDetail.DetailType) != 15)
				{
					return;
				}
			}

			PriateFinger.OpenPirateFinger(loginfo.worldLandObj.transform.parent.gameObject);

		}
	}

	[HideInInspector]
	public WorldUnit PirateUnit = new WorldUnit();

	/// <summary>
	/// Ends the guide only when the current detail is the last one (Next -1), recording it as
	/// complete before judging the next trigger.
	/// </summary>
	void EndWantPirateGuide()
	{
		ExlRow line1 = ExlDataMgr.GuideDetail.GetRowById(Instance.GuidetailID);
		if (line1 != null && (int)line1.GetRowField(ExlField_GuideDetail.Next) == -1)
		{
			Game.FreshmanGuideMgr.AddGuide((int)line1.GetRowField(ExlField_GuideDetail.Guide), -1);
			settype(false);
			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
		}
	}

	public void  DetailPirate()
	{
		// Waits 0.5 s, giving the camera move from FindPirate time to settle.
		Invoke("DetailPirate2",0.5f);
	}

	/// <summary>
	/// Points the finger at the pirate from FindPirate only when the current detail is type 12. A
	/// missing row returns with Box left as it is.
	/// </summary>
	public void DetailPirate2()
	{
		WorldLandData loginfo = World.Instance.GetWorldLandData(unit.x, unit.y);
		if (loginfo != null && loginfo.worldLandObj != null && WorldUIMain.Instance.isInWorld)
		{
			ExlRow line = ExlDataMgr.GuideDetail.GetRowById(ToGuideIDDetail);

			if (line != null)
			{
				if ((int)line.GetRowField(ExlField_GuideDetail.DetailType) != 12)
				{
					return;
				}
			}
			else
			{
				return;
			}

			PriateFinger.OpenPirateFinger(loginfo.worldLandObj.transform.parent.gameObject);
			Box.SetActive(false);
		}
		else
		{
			Box.SetActive(false);
		}
	}

	private void SpecialDeal(ExlRow line)
	{
		Box.SetActive(true);
        HideWeakGuideFinger();
        if (LoginRewardBtn.Instance != null)
		{
			LoginRewardBtn.Instance.SetWeakGuide(false);
		}
		if (Finger != null)
		{
			Finger.SetActive(false);
		}
		if (GuideMM != null)
		{
			FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
			mm.Hide();
		}

		// Param_1 is a prefab path, and a new copy is added under CenterCityUI on each call.
		// Param_2 goes to GuideShowAC, and the type effect is set up only when that component
		// exists.
		string name = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
		GameObject mmObj=GameAssetCache.LoadPrefab(name,false,true,true) as GameObject;
		GameObject footerUI = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, mmObj);
		CloseMessageBox();
		GuideShipTips gst = footerUI.GetComponent<GuideShipTips>();
		if (gst != null)
		{
			gst.InitGuideShipTips(line);
		}
		GuideShowAC acc = footerUI.GetComponentInChildren<GuideShowAC>();
		if (acc != null)
		{
			acc.Init(line.GetRowField(ExlField_GuideDetail.Param_2).ToString());
			GuideTypeEffect gte = footerUI.GetComponentInChildren<GuideTypeEffect>();
			if (gte != null)
			{
				gte.InitGuideTypeEffect(line);
			}
		}
	}

	private void GoToMyPosition(ExlRow line)
	{
		if (WorldUIMain.Instance.isInWorld)
		{
			WorldUnit unit = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
			// Non-positive land coordinates mean the position is not known yet. HavenoPoint lets
			// ReGoToMyPosition retry.
			if (Singleton<Game>.Instance.ClientRoleInfo.point.x <= 0 || Singleton<Game>.Instance.ClientRoleInfo.point.y <= 0)
			{
				HavenoPoint = true;
				return;
			}

			World.Instance.GotoPixelPosition(unit.x, unit.y, true, false, false, false, 0.3f);
			GoToMyPosition2();
		}
	}



	/// <summary>
	/// Records the guide as complete and clears the guide flag immediately. After 1.5 s
	/// SendGoToCVPMsg sends the request.
	/// </summary>
	private void SendGoToCVP(ExlRow line)
	{
		CloseFinger();
		Box2.SetActive(false);
		Box.SetActive(true);
		settype(false);
		GuideTips.CloseGuideTips();
		Game.FreshmanGuideMgr.AddGuide(GuideId, -1);
		Invoke("SendGoToCVPMsg",1.5f);
		
	}

	void SendGoToCVPMsg()
	{
		Box.SetActive(false);
		GameSendMsg.GoToCVP();

		// Read through GetGotoMyCity and reset by SetGotoMyCityFalse.
		GoToMyCity = true;
		Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
		Game.FreshmanGuideMgr.pushOutLevelup();
		
	}
	public bool GetGotoMyCity()
	{
		return GoToMyCity;
	}

	public void SetGotoMyCityFalse()
	{
		GoToMyCity = false;
	}

	/// <summary>
	/// Target cell stored by PrePareToSendArmy and used by SendArmy.
	/// </summary>
	int PirateXIndex = 0;
	int PirateYIndex = 0;
	public void PrePareToSendArmy(int x,int y)
	{
		PirateXIndex = x;
		PirateYIndex = y;
	}

	/// <summary>
	/// The distance comes from Param_1 of the first type-12 row and defaults to 7. For example, a
	/// Param_1 of "abc" leaves 7, and the loop still stops at that row.
	/// </summary>
	public void SendArmy()
	{
		int distance = 7;
		ExlRow line1 = null;
		for (int i = 0; i < ExlDataMgr.GuideDetail.GetRowCount(); i++)
		{
			line1 = ExlDataMgr.GuideDetail.GetRowByIndex(i);
			if (line1 != null)
			{
				if ((int)line1.GetRowField(ExlField_GuideDetail.DetailType) == 12)
				{
					try
					{
						distance = int.Parse(line1.GetRowField(ExlField_GuideDetail.Param_1).ToString());
					}
					catch
					{
					}
					break;
				}
			}
		}
		GameSendMsg.C2SMarch(WorldMarchEnum.PVEAttack, PirateXIndex, PirateYIndex, -1, -1, 1, distance);
	}

	/// <summary>
	/// Does nothing unless an earlier GoToMyPosition was deferred. If the position is still
	/// unknown, it re-arms HavenoPoint for another try.
	/// </summary>
	public void ReGoToMyPosition()
	{
		if (!HavenoPoint)
		{
			return;
		}
		HavenoPoint = false;

		WorldUnit unit = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
		if (Singleton<Game>.Instance.ClientRoleInfo.point.x <= 0 || Singleton<Game>.Instance.ClientRoleInfo.point.y <= 0)
		{
			HavenoPoint = true;
			return;
		}
		
		World.Instance.GotoPixelPosition(unit.x, unit.y, true, false, false, false, 0.3f);
		GoToMyPosition2();
	}

	public void GoToMyPosition2()
	{
		// The camera move uses pixel coordinates, but the land data lookup needs unit coordinates.
		WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);

		WorldLandData loginfo = World.Instance.GetWorldLandData(unit.x, unit.y);
		if (loginfo != null && loginfo.worldLandObj != null)
		{
			PriateFinger.OpenPirateFinger(loginfo.worldLandObj.transform.parent.gameObject, true);
			Box.SetActive(false);
			string GuideSDes = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
			if (GuideSDes != "0" && GuideSDes != string.Empty)
			{
				float Y = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
				GuideTips.OpenGuideTips(Vector3.zero, Y);
				GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), thisline.GetRowField(ExlField_GuideDetail.Title).ToString(), ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()),false);
			}
			else
			{
				GuideTips.CloseGuideTips();
			}
		}
	}

    /// <summary>
    /// Param_2 is a building type. Matching building types 2, 32, 6 and 9 open their panels. If a
    /// panel fails to open, the whole method returns.
    /// </summary>
    private void OpenBuilding(ExlRow line)
    {
        Box.SetActive(true);
        if (Finger != null)
        {
            Finger.SetActive(false);
        }
        if (GuideMM != null)
        {
            FreshmanGuide mm = GuideMM.GetComponent<FreshmanGuide>();
            mm.Hide();
        }

        foreach (S2CBuildingInfo building in Game.CityMgr.MainCityInfo.building_info)
        {
            if (building.type == int.Parse(line.GetRowField(ExlField_GuideDetail.Param_2).ToString()))
            {
                if (building.type == 2)
                {
                    ComponentBase dockUi = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI", 0);
                    if (dockUi == null)
                    {
                        return;
                    }
                    DockUI src = (DockUI)dockUi;
                    src.Init(building);
                }

                if (building.type == 32)
                {
                    ComponentBase ShipFactoryUi = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Shipyard/CCShipyardUI", 0);
                    if (ShipFactoryUi == null)
                    {
                        return;
                    }
                    ShipFactoryUI src = (ShipFactoryUI)ShipFactoryUi;
                    src.Init(building);
                }

                if (building.type == 6)
                {
                    ComponentBase StrengthenAcademyUi = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI", 0);
                    if (StrengthenAcademyUi == null)
                    {
                        return;
                    }
                    StrengthenAcademyUI src = (StrengthenAcademyUI)StrengthenAcademyUi;
                    src.Init(building);
                }
				if (building.type == 9)
				{
					ComponentBase AirPlaneUi = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Factory/FactoryUI", 0);
					if (AirPlaneUi == null)
					{
						return;
					}
					AirPlaneUI src = (AirPlaneUI)AirPlaneUi;
					src.Init(building);
				}
			}
        }

    }

    /// <summary>
    /// Clears both weak-guide fingers of the quest widget if it exists.
    /// </summary>
    void HideWeakGuideFinger()
	{
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.HideThisFinger(0);
			AjustQuest.Instance.CloseQuestFinger();
		}
	}

	/// <summary>
	/// Creates the weak dialog only when GuideMM is empty, and stores it in the same GuideMM slot
	/// that ShowGuideMM reuses.
	/// </summary>
	public void ShowWeakGuideFreshman(string des)
	{
		if (GuideMM == null)
		{
			GameObject obj1 = GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/WeakGuideFreshman",false,true,true) as GameObject;
			GuideMM = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj1);
			WeakGuideFreshman freshman = GuideMM.GetComponent<WeakGuideFreshman>();
			if (freshman != null)
			{
				freshman.InitWeakGuideFreshman(des);
			}
		}
	}

	/// <summary>
	/// True while the flag, dialog, finger, Box or Box2 shows a guide in progress.
	/// </summary>
	public bool ISGuideforExit()
	{
		if (gettype())
		{
			return true;
		}
		if (GuideMM != null && GuideMM.activeSelf)
		{
			return true;
		}
		if (Finger != null && Finger.activeSelf)
		{
			return true;
		}
		if (Box.activeSelf)
		{
			return true;
		}
		if (Box2.activeSelf)
		{
			return true;
		}
		return false;
	}
}
