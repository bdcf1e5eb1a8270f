/*
 * Shows one of the player's marches as a queue row: a progress slider, a countdown or
 * collected-amount label, a target name with coordinates, and up to three buttons whose meaning
 * depends on the march's type and state. InitQueueTimeMarchInfo stores the march and runs
 * SetTargetLabel and QTimeMarchInfo. QTimeMarchInfo hides every button, shows the ones the
 * type/state pair calls for, and records string keys. BackBtnClick, SpeedUPBtn and ItemDeploy
 * later compare those keys to choose an action. Update redraws the label and slider every frame
 * from the stored march's curTime and targetTime. While enabled, the row listens for two server
 * events: a march change re-runs the same setup for a matching marchId, and an alliance rally list
 * is used only after PosAndTimeIcon has requested one.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;



public class MarchQueueMore : MonoBehaviour
{
    public UISlider queueSlider;//行军时间slider
    public UILabel labName;//行军标签
    public UILabel timeLab;//总时间Lab
    public UISprite SpeedUpBtn;// 加速btn
    public UILabel TargetPoint;
    public UILabel TargetLab;//目标Lab
    public UIButton ItemSpr;//item按钮
    /// <summary>
    /// Action key for the item button: QTimeMarchInfo sets it to "Normal", "Support" or
    /// "Reinforcing". ItemDeploy does nothing for any other value, including this initial empty
    /// string.
    /// </summary>
    private string _ItemSprType = string.Empty;
    /// <summary>
    /// "OnSpeed" opens the speed-up item window and "OnSpeedErr" pushes an error message.
    /// SpeedUPBtn ignores any other value, including this initial empty string.
    /// </summary>
    private string _SpeedType = string.Empty;
    /// <summary>
    /// Key handed in by the caller of InitQueueTimeMarchInfo; it is only stored here.
    /// </summary>
    private int MarchKey;
    private bool _block = true;
    /// <summary>
    /// Index handed in by the caller of InitQueueTimeMarchInfo, defaulting to 0; it is only stored
    /// here.
    /// </summary>
    private int _BtIndex;
    public UIButton BackBtn;
    public UIButton SpeedItemBtn;
    public string titleType;
    /// <summary>
    /// The march the row currently shows, assigned in QTimeMarchInfo. Update, the click handlers
    /// and the rally lookup all read it, so InitQueueTimeMarchInfo has to run before the first
    /// Update.
    /// </summary>
    private PBMarchInfo MarchInfo;
    /// <summary>
    /// Holds "OnRecall", "OnGoHome", "OnRallyCancel" or "OnRallyErr". BackBtnClick matches it by
    /// exact string equality, so any other spelling makes the back button do nothing.
    /// </summary>
    private string _BackBtnClickType;
    /// <summary>
    /// When true, the "OnRallyCancel" back action shows a confirmation first instead of sending the
    /// cancel at once. Only types 6 and 21 in state 7 set it.
    /// </summary>
    private bool _IsCancelReal;
    /// <summary>
    /// bol and bol1 are always assigned as a complementary pair from QTimeType; Update also clears
    /// bol once curTime reaches targetTime.
    /// </summary>
    private bool bol;
    private bool bol1;
    /// <summary>
    /// Category derived from the march state by ShowButtonState; it decides how the bol/bol1 pair
    /// is set.
    /// </summary>
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    /// <summary>
    /// Seconds of real time between flips of the state-5 label between the collected amount and the
    /// remaining time.
    /// </summary>
    private float TICKT_TIME = 3.0f;
    private bool IsIconMove = true;//按下图标或者info移动管理
    private bool IsInfoMove = true;//按下图标或者info移动管理
	private bool isBtnClick;
    private WorldLandData data;
    private bool ifShowData;
	/// <summary>
	/// Rally marches from the last alliance-marches reply that arrived while isBtnClick was set.
	/// </summary>
	private List<PBMarchInfo> RallyMarchesList = new List<PBMarchInfo>();
	/// <summary>
	/// Refers to the same march object as MarchInfo once QTimeMarchInfo has run. The change event
	/// uses it to match marchId, and the speed-up and formation windows read it.
	/// </summary>
	private PBMarchInfo info;
	/// <summary>
	/// Copied from the march's rallyTroopCapacity in InitQueueTimeMarchInfo.
	/// </summary>
	private int commandPower;
	/// <summary>
	/// Countdown that Update reduces by RealTime.deltaTime and reloads to one second whenever it
	/// reaches zero or below.
	/// </summary>
	private double refreshCountTime = 0;
	/// <summary>
	/// Formation passed at init, defaulting to null; the "Normal" item action shows it in
	/// DockFormationInfo.
	/// </summary>
	private S2CWarShipFormation shipFormation;
	/// <summary>
	/// Selects the text the state-5 label shows: false shows the collected amount, true the
	/// remaining time. It flips every TICKT_TIME seconds.
	/// </summary>
	private bool changebol=false;
	/// <summary>
	/// realtimeSinceStartup value after which changebol flips next. Because it starts at 0, the
	/// first Update flips it at once, so the remaining time is shown first.
	/// </summary>
	private float startNextFrame = 0;
	// Use this for initialization
	void Awake()
	{
        // Starts the bar at empty until Update computes the elapsed fraction.
        queueSlider.value = 0;
	}
    void Start()
    {
        
    }
    void OnEnable()
    {
        // Paired with the removals in OnDisable, so each enable adds exactly one handler. Without
        // the removals, disable/enable cycles would stack handlers and one event would update the
        // row several times.
        Game.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
        Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        
    }

    void OnDisable()
    {
        Game.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
        Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
    }

    /// <summary>
    /// Applies a server update only to the march this row shows. A matching marchId replaces the
    /// stored march, then the buttons and target label are rebuilt from it. Updates for other
    /// marches, or ones arriving before InitQueueTimeMarchInfo, are ignored because this.info is
    /// still null.
    /// </summary>
    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        if(this.info != null && info != null && this.info.marchId == info.marchId)
        {
            this.info = info;
            QTimeMarchInfo(info);
            SetTargetLabel(info);
        }
    }

	


	public void MarchReturn()
	{
	}

	public void MarchRunning()
	{
	}

	public void MarchSupport()
	{
	}

	/// <summary>
	/// Receives the alliance rally list that PosAndTimeIcon requested. isBtnClick gates it, so
	/// replies not triggered by this row's click are ignored. The first rally with the same rallyId
	/// opens HallOfWarRally with its remaining seconds, e.g. targetTime 600 minus curTime 450 gives
	/// 150, and clears the flag.
	/// </summary>
	void Instance_HallWarAllianceMarches(S2CAllianceMarches Marches)
	{
		if (isBtnClick)
		{
			// Closes the loading overlay opened by PosAndTimeIcon as soon as a reply arrives, even
			// if no rally below matches.
			LittleLoading.Close();
			RallyMarchesList = new List<PBMarchInfo>();
			RallyMarchesList = Marches.rally_marches;
            // Always 0 here; it is passed through as InitRallyInfo's second argument.
            int BolChoose = 0;
			foreach (PBMarchInfo A in RallyMarchesList)
			{
				// Null entries in the server list are skipped rather than compared.
				if (A != null)
				{
					if (A.rallyId.Equals(MarchInfo.rallyId))
					{
						GameObject child = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/HallOfWar/HallOfWarRally");
                        // If the panel cannot be opened, the handler returns with isBtnClick still
                        // true, so the next rally reply is examined again.
                        if (child == null) return;
						HallOfWarRally hallOfWarRally = child.GetComponent<HallOfWarRally>();
						hallOfWarRally.InitRallyInfo(A, BolChoose, A.targetTime - A.curTime, Marches.rally_troops);
						// Cleared only on a match, and the loop stops, so one click opens at most
						// one rally panel.
						isBtnClick = false;
						break;
					}
				}
			}
		}
	}

    /// <summary>
    /// Closes every UI panel and leaves the current scene view, then moves to the march target. It
    /// uses the same land-to-unit conversion as SetTargetLabel and GOTOTagetPoint.
    /// </summary>
    private void GotoWorld()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.Instance.OnSceneChange(null);
        WorldUnit unit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
	}
    //赋值信息
	public void InitQueueTimeMarchInfo(int key, PBMarchInfo info, int BtIndex = 0, S2CWarShipFormation shipFormation = null)
	{
		// Entry point for the row: it stores the march and the optional formation, then fills the
		// target label and the button layout. BtIndex defaults to 0 and shipFormation to null.
		_BtIndex = BtIndex;
		this.info = info;
		this.shipFormation = shipFormation;
        this.commandPower = info.rallyTroopCapacity;
        MarchKey = key;
        // Both calls read only from info, so running the target label before the buttons does not
        // change either result.
        SetTargetLabel(info);
        QTimeMarchInfo(info);
    }

    /// <summary>
    /// Writes the coordinates and a target name chosen by marchType. Coordinates go land → unit →
    /// view unit before being printed, e.g. "X:120 Y:45". Types without a case, such as 13 or 14,
    /// leave TargetLab's previous text, as do the early returns when land data is missing.
    /// </summary>
    private void SetTargetLabel(PBMarchInfo info)
    {
        WorldUnit target = World.TransformLandToUnit(info.target.x, info.target.y);
        WorldUnit viewTarget = World.TransformUnitToViewUnit(target.x, target.y);
        TargetPoint.text = "X:" + viewTarget.x + " Y:" + viewTarget.y;
        switch (info.marchType)
        {
            // Types 3, 6, 7, 10, 11, 12 and 15 below, and type 22 in state 1, show a player
            // target. It is the role name alone when the alliance tag is null or empty, otherwise
            // "(TAG)" prefixed, e.g. tag "ABC" gives "(ABC)" followed by the name.
            case 1:
                WorldUnit unit = World.TransformLandToUnit(info.target.x, info.target.y);
                WorldLandData WLdata = World.Instance.GetWorldLandData(unit.x, unit.y);
                if (WLdata == null) return;
                // A land without Data falls back to land type 1 for the name lookup.
                int BlankType = 1;
                if (WLdata.Data != null)
                    BlankType = WLdata.Data.landType;
                // Scans every WorldLand row and overwrites on each match, so if several rows share
                // the land type, the last row's translated name wins.
                for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
                {
                    ExlRow WorldLandRow = ExlDataMgr.WorldLand.GetRowByIndex(i);
                    if ((int)WorldLandRow.GetRowField(ExlField_WorldLand.LandType) == BlankType)
                    {
                        TargetLab.text = ExlDataMgr.GetTranslation(WorldLandRow.GetRowField(ExlField_WorldLand.LandName).ToString());
                    }
                }
                break;
        case 2:
                // Building name for the resource type, a space, text entry 2000051, then the level
                // appended as a number, e.g. level 3 ends the label with "3".
                TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(info.targetRssType) + " "
                               + ExlDataMgr.GetText(2000051) + info.targetRssLevel;
                break;
        case 3:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
                }
                else
                {
                    TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                }
                break;
        case 4:
                // In state 4 a type-4 march names the land it sits on. Unlike case 1, a land
                // without Data leaves the label unchanged instead of falling back to type 1.
                if (info.state == 4)
                {
                    unit = World.TransformLandToUnit(info.target.x, info.target.y);
                    WLdata = World.Instance.GetWorldLandData(unit.x, unit.y);
                    if (WLdata == null) return;
                    for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
                    {
                        ExlRow WorldLandRow = ExlDataMgr.WorldLand.GetRowByIndex(i);
                        if (WLdata.Data != null && (int)WorldLandRow.GetRowField(ExlField_WorldLand.LandType) == WLdata.Data.landType)
                        {
                            TargetLab.text = ExlDataMgr.GetTranslation(WorldLandRow.GetRowField(ExlField_WorldLand.LandName).ToString());
                        }
                    }
                }
                else
                {
                    if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                    {
                        TargetLab.text = info.targetRoleName;
                    }
                    else
                    {
                        TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                    }
                }
                break;
        case 5:
                TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(info.targetRssType)
                               + " " + ExlDataMgr.GetText(2000051)
                               + info.targetRssLevel;
                break;
        case 6:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
                }
                else
                {
                    TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                }
                break;
        case 7:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
                }
                else
                {
                    TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                }
                break;
        case 8:
                // Fixed text entry 7002, independent of the target.
                TargetLab.text = ExlDataMgr.GetText(7002);
                break;
        case 9:
                // Building name looked up for building type 100; case 23 uses the same lookup.
                TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(100);
                break;
        case 10:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
        }
        else
        {
            TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
        }
                break;
        case 11:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
                }
                else
                {
                    TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                }
                break;
        case 12:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
                }
                else
                {
                    TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                }
                break;
        case 15:
                if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                {
                    TargetLab.text = info.targetRoleName;
                }
                else
                {
                    TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                }
                break;
        case 21:
                // The pirate faction name is shown only for a positive pirateId; otherwise the
                // label keeps its previous text.
                if (info.pirateId > 0)
                    TargetLab.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(info.pirateId));
                break;
        case 20:
                if (info.pirateId > 0)
                    TargetLab.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(info.pirateId));
                break;
            case 22:
                // Type 22 shows a player target only in state 1; in every other state it shows the
                // pirate faction.
                if (info.state == 1)
                {
                    if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
                    {
                        TargetLab.text = info.targetRoleName;
                    }
                    else
                    {
                        TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
                    }
                }
                else
                {
                    if (info.pirateId > 0)
                        TargetLab.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(info.pirateId));
                }
                break;
            case 23:
                TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(100);
                break;
       case 25:
                // GetMinMiracleName can return null, which then becomes the label's text.
                TargetLab.text = GetMinMiracleName(info.target.x, info.target.y);
                break;
        }
    }

    private string GetMinMiracleName(int x, int y)
    {
        string str = null;
        // An id of 0 from MiracleMgr means no building at (x, y). The method then returns null
        // instead of a name.
        int bid = Game.MiracleMgr.PointGetMinId(x, y);
        if (bid != 0)
            str = ExlField_WorldBuilding.GetBuildingNameById(bid);
        return str;
    }

    /// <summary>
    /// Maps the state to QTimeType: 1–3 become QUEUE_MARING, 5 QUEUE_RESOURCE, 6 QUEUE_RETURNING,
    /// and 7 or 11 QUEUE_WAR. Other states leave QTimeType as it was. bol1 is then true only for
    /// the resource category, and bol is true for every other category.
    /// </summary>
    private void ShowButtonState(PBMarchInfo MarchInfo)//显示状态
    {
        if (MarchInfo.state == 1
             || MarchInfo.state == 2
             || MarchInfo.state == 3)
        {
            QTimeType = QueueTimeType.QUEUE_MARING;
        }
        else if (MarchInfo.state == 5)
        {
            QTimeType = QueueTimeType.QUEUE_RESOURCE;
        }
        else if (MarchInfo.state == 6)
        {
            QTimeType = QueueTimeType.QUEUE_RETURNING;
        }
        else if (MarchInfo.state == 7
                    || MarchInfo.state == 11)//战斗
        {
            QTimeType = QueueTimeType.QUEUE_WAR;
        }
        if (QTimeType == QueueTimeType.QUEUE_RESOURCE)
        {
            bol = false;
            bol1 = true;
        }
        else
        {
            bol = true;
            bol1 = false;
        }
    }

    private void OnRallyCancel()
    {
        // Sends the rally cancel for this march. BackBtnClick calls it directly or, when
        // confirmation is required, through ClickCancelRecall.
        GameSendMsg.C2SRallyCancel(MarchInfo.marchId);//c2s_rally_cancel
    }

	// 召回英雄
    private void OnRecall()
    {
        // Opens the single-item window in recall mode for this march. If the window cannot be
        // opened, nothing else happens.
        ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
        if (obj == null) return;
        ItemSingle _itemSingle = (ItemSingle)obj;
        _itemSingle.InitItemSingleByRecall(108, null, MarchInfo, null, "Use Item", 0, "Target");
    }

	// 回城
    private void OnGoHome()
    {
        // Asks the server to send this march home; no local state changes here.
        GameSendMsg.C2SMarchGoHome(MarchInfo.marchId);
    }

    private void QTimeMarchInfo(PBMarchInfo info)
    {
        // Also assigned here, so a change event that calls this method directly keeps MarchInfo
        // current.
        MarchInfo = info;
        // Both move flags are reset to true on every call, and only stationary states below clear
        // them. Clearing them hides timeLab further down and switches PosAndTimeIcon from
        // highlighting the march line to its jump or rally branch.
        IsIconMove = true;
        IsInfoMove = true;
        // All three buttons are hidden first, so each call starts from none. The helper methods
        // below only switch buttons on.
        SpeedItemBtn.gameObject.SetActive(false);
        BackBtn.gameObject.SetActive(false);
        ItemSpr.gameObject.SetActive(false);
        // Each type block sets default action keys, then at most one of its state checks runs,
        // since they test distinct states. Example: type 1 in state 1 shows speed and back,
        // switches back to OnRecall and uses text 6039. Type 1 in state 4 shows back and item and
        // keeps OnGoHome.
        if (MarchInfo.marchType == 1)
        {
            _ItemSprType = "Normal";
            _SpeedType = "OnSpeed";
            _BackBtnClickType = "OnGoHome";
            // While outbound in state 1, the back button opens the recall item window instead of
            // sending the go-home request.
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                labName.text = ExlDataMgr.GetText(6040);
                Speed();
            }
            if (MarchInfo.state == 4)
            {
                InfoAndRetrun();
                labName.text = ExlDataMgr.GetText(6041);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 2)
        {
            _ItemSprType = "Normal";
            _BackBtnClickType = "OnGoHome";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 5)
            {
                labName.text = ExlDataMgr.GetText(6042);
                InfoAndRetrun();
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 3)
        {
            _ItemSprType = "Normal";
            _BackBtnClickType = "OnGoHome";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 4)
        {
            _ItemSprType = "Normal";
            _BackBtnClickType = "OnGoHome";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                BackBtn.gameObject.SetActive(false);
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 4)
            {
                InfoAndRetrun();
                labName.text = ExlDataMgr.GetText(6041);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 5)
        {
            _ItemSprType = "Normal";
            _BackBtnClickType = "OnGoHome";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 5)
            {
                labName.text = ExlDataMgr.GetText(6042);
                InfoAndRetrun();
                IsIconMove = false;
                IsInfoMove = false;
            }
        }

        if (MarchInfo.marchType == 9)
        {
            _ItemSprType = "Normal";
            _BackBtnClickType = "OnGoHome";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(1026);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 12)
            {
                labName.text = ExlDataMgr.GetText(2126);
                InfoAndRetrun();
                // InfoAndRetrun has just switched the item button on, so this check always hides
                // it again. State 12 therefore shows only the back button.
                if (ItemSpr.gameObject.activeSelf) ItemSpr.gameObject.SetActive(false);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 6)
        {
            // Reset on every type-6 call, so only state 7 asks for confirmation before cancelling.
            _IsCancelReal = false;
            _ItemSprType = "Normal";
            _BackBtnClickType = "OnGoHome";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
            }
            if (MarchInfo.state == 7)
            {
                InfoAndRetrun();
                _IsCancelReal = true;
                _BackBtnClickType = "OnRallyCancel";
                labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 7)
        {
            // Types 7, 22 and 999 default to error actions: back pushes message -19405 and
            // speed-up pushes -19406. For types 7 and 22, only states 1 and 6 override speed-up to
            // OnSpeed; back stays an error in every state.
            _ItemSprType = "Support";
            _BackBtnClickType = "OnRallyErr";
            _SpeedType = "OnSpeedErr";
            if (MarchInfo.state == 1)
            {
                Speed();
                _SpeedType = "OnSpeed";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                _SpeedType = "OnSpeed";
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                InfoAndRetrun();
                labName.text = ExlDataMgr.GetText(6043);
            }
            if (MarchInfo.state == 7)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
            }
            // State 11 keeps both move flags true, so a click highlights the march line and
            // timeLab stays visible.
            if (MarchInfo.state == 11)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6039);
                IsIconMove = true;
                IsInfoMove = true;
            }
        }
        if (MarchInfo.marchType == 8)
        {
            _BackBtnClickType = "OnGoHome";
            _ItemSprType = "Normal";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                InfoAndRetrun();
                _BackBtnClickType = "OnGoHome";
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 7)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 10)
            {
                InfoAndRetrun();
                labName.text = ExlDataMgr.GetText(6045);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 999)
        {
            _BackBtnClickType = "OnRallyErr";
            _ItemSprType = "Support";
            _SpeedType = "OnSpeedErr";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _SpeedType = "OnSpeed";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6043);
            }
            if (MarchInfo.state == 7)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 10)
            {
                InfoAndRetrun();
                labName.text = ExlDataMgr.GetText(6045);
            }
        }
        if (MarchInfo.marchType == 10)
        {
            // Types 10, 11, 12, 15 and 23 default the back button to OnRecall rather than going
            // home.
            _BackBtnClickType = "OnRecall";
            _ItemSprType = "Reinforcing";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(1028);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
        }
        if (MarchInfo.marchType == 11)
        {
            _BackBtnClickType = "OnRecall";
            _SpeedType = "OnSpeed";
            // Type 11's outbound state is 2, not 1 as for the other types.
            if (MarchInfo.state == 2)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(1027);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
        }
        if (MarchInfo.marchType == 12)
        {
            _BackBtnClickType = "OnRecall";
            _ItemSprType = "Support";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 8)
            {
                // A type-12 march in state 8 shows back and item, with back sending the march
                // home.
                InfoAndRetrun();
                _BackBtnClickType = "OnGoHome";
                labName.text = ExlDataMgr.GetText(120);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 15)
        {
            _BackBtnClickType = "OnRecall";
            _ItemSprType = "Support";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 8)
            {
                InfoAndRetrun();
                _BackBtnClickType = "OnGoHome";
                labName.text = ExlDataMgr.GetText(120);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        if (MarchInfo.marchType == 20)
        {
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";

			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			if (MarchInfo.state == 9)
			{
				ItemSprs();
                IsIconMove = false;
                IsInfoMove = false;
				labName.text = ExlDataMgr.GetText(6043);
			}
        }
        if (MarchInfo.marchType == 21)
        {
			_IsCancelReal = false;
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
			}
			if (MarchInfo.state == 7)
			{
                // In state 7, type 21 shows speed and back, whereas type 6 shows back and item. In
                // both, back confirms before cancelling the rally.
                SpeedAndRetrun();
				_IsCancelReal = true;
				_BackBtnClickType = "OnRallyCancel";
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
        }
        if (MarchInfo.marchType == 22)
        {
			_ItemSprType = "Support";
			_BackBtnClickType = "OnRallyErr";
			_SpeedType = "OnSpeedErr";
			if (MarchInfo.state == 1)
			{
				Speed();
				_SpeedType = "OnSpeed";
				labName.text = ExlDataMgr.GetText(6039);
			}
			if (MarchInfo.state == 6)
			{
				_SpeedType = "OnSpeed";
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			if (MarchInfo.state == 11)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6039);
                IsIconMove = true;
                IsInfoMove = true;
            }
        }
        if(MarchInfo.marchType == 23)
        {
            _BackBtnClickType = "OnRecall";
            _ItemSprType = "Support";
            _SpeedType = "OnSpeed";
            if(MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                labName.text = ExlDataMgr.GetText(1026);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            // State 13 only changes the label; every button stays hidden.
            if (MarchInfo.state == 13)
            {
                labName.text = ExlDataMgr.GetText(1028);
            }
        }

        if (MarchInfo.marchType == 25)
        {
            _BackBtnClickType = "OnGoHome";
            _ItemSprType = "Normal";
            _SpeedType = "OnSpeed";
            if (MarchInfo.state == 1)
            {
                SpeedAndRetrun();
                _BackBtnClickType = "OnRecall";
                labName.text = ExlDataMgr.GetText(6039);
            }
            if (MarchInfo.state == 6)
            {
                Speed();
                labName.text = ExlDataMgr.GetText(6040);
            }
            if (MarchInfo.state == 9)
            {
                InfoAndRetrun();
                _BackBtnClickType = "OnGoHome";
                labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 7)
            {
                ItemSprs();
                labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
            }
            if (MarchInfo.state == 10)
            {
                InfoAndRetrun();
                labName.text = ExlDataMgr.GetText(6045);
                IsIconMove = false;
                IsInfoMove = false;
            }
        }
        // timeLab is hidden when a stationary state cleared a move flag, except states 5, 7 and
        // 12, which still show it. E.g. type 1 in state 4 hides it, while type 2 in state 5 keeps
        // it for the collected amount.
        if ((!IsIconMove || !IsInfoMove) &&
            MarchInfo.state != 5 &&
            MarchInfo.state != 7 &&
            MarchInfo.state != 12)
        {
            if (timeLab.gameObject.activeSelf) timeLab.gameObject.SetActive(false);
        }
        else
        {
            if (!timeLab.gameObject.activeSelf) timeLab.gameObject.SetActive(true);
        }
        // Recomputes the bol pair from QTimeType. This method never changes QTimeType, so the pair
        // follows the value left by ShowButtonState or the initial QUEUE_NULL.
        if (QTimeType == QueueTimeType.QUEUE_RESOURCE)
        {
            bol = false;
            bol1 = true;
        }
        else
        {
            bol = true;
            bol1 = false;
        }

    }



    // Update is called once per frame
    void Update()
    {
		// Runs every frame and takes all values from MarchInfo's fields. State 5 alternates
		// between the prorated collected amount and the remaining time; every other state always
		// shows the remaining time.
		if (MarchInfo.state == 5)
		{
			// Prorates the total by elapsed time. E.g. getCount 1000, targetTime 200 and curTime
			// 50 give 1000 / 200 * 50 = 250, shown against 1000.
			float currNum = MarchInfo.getCount / MarchInfo.targetTime * MarchInfo.curTime;
			if (Time.realtimeSinceStartup > startNextFrame)
			{
				// Schedules the next flip TICKT_TIME seconds ahead, so each text stays up for
				// about three seconds of real time.
				startNextFrame = Time.realtimeSinceStartup + TICKT_TIME;
				if (changebol==false)
				{
					changebol = true;
				}
				else
				{
					changebol = false;
				}
			}
			if (!changebol)
			{
				// The format string comes from slots entry 604. It receives the amount truncated
				// to an int and the total.
				timeLab.text = string.Format(ExlField_SlotsType.GetSlotsShowInfo(604), (int)currNum, MarchInfo.getCount);
			}
			else
			{
				// Remaining time is truncated to whole seconds before formatting, e.g. 150.7
				// becomes 150.
				timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
			}
		}
		else
		{
			timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
		}
        // Elapsed fraction of the march, e.g. curTime 50 of targetTime 200 gives 0.25.
        queueSlider.value = (MarchInfo.curTime / MarchInfo.targetTime);

        // Once the march time has run out, bol is cleared every frame regardless of its category
        // value.
        if (MarchInfo.curTime >= MarchInfo.targetTime)
        {
            bol = false;
        }
        if (refreshCountTime > 0)
        {
            refreshCountTime -= RealTime.deltaTime;
        }
        else
        {
            // Reloaded to one second whenever the countdown reaches zero or below.
            refreshCountTime = 1;
        }
    }

    // Close Btn
    public void BtnClose()
    {
        // Only a waiting rally (state 7) is cancelled on close; the other states send nothing.
        if (MarchInfo.state == 7)
        {
            //c2s_rally_cancel
            GameSendMsg.C2SRallyCancel(MarchInfo.marchId);
        }
    }

	// 跳转至行军目标点
	public void GOTOTagetPoint()
	{
        // Converts the target's land coordinates to a world unit, moves there using the 0.3
        // argument, and blinks the tile only if its land object exists.
        WorldUnit target = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        World.Instance.GotoPositionByUnit(target.x, target.y,false,false,0.3f);
        WorldLandData wdata = World.Instance.GetWorldLandData(target.x, target.y);
        if (wdata != null && wdata.worldLandObj != null)
        {
            wdata.worldLandObj.SetBlinkEffect(target.x, target.y);
        }
	}

    //显示行军时间及回退按钮
    private void SpeedAndRetrun()
    {
        // The activeSelf checks skip SetActive when the button is already shown. Hiding is done
        // only at the start of QTimeMarchInfo.
        if (!SpeedItemBtn.gameObject.activeSelf) SpeedItemBtn.gameObject.SetActive(true);
        if (!BackBtn.gameObject.activeSelf) BackBtn.gameObject.SetActive(true);
    }

    private void InfoAndRetrun()
    {
        if (!BackBtn.gameObject.activeSelf) BackBtn.gameObject.SetActive(true);
        if (!ItemSpr.gameObject.activeSelf) ItemSpr.gameObject.SetActive(true);
    }

    //显示行军时间
    private void Speed()
    {
        if (!SpeedItemBtn.gameObject.activeSelf) SpeedItemBtn.gameObject.SetActive(true);
    }

    //显示item按钮
    private void ItemSprs()
    {
        if (!ItemSpr.gameObject.activeSelf) ItemSpr.gameObject.SetActive(true);
    }


    //点击图标和时间
    public void PosAndTimeIcon()
    {
        // With the move flags set, the click highlights the march line: the line is found by
        // marchId, and it is either animated itself or triggers the line found by rallyId. If no
        // line exists for marchId, the click does nothing.
        if (IsIconMove)
        {
            WorldMarchMgr worldMarchMgr = World.Instance.GetWorldMarchMgr(MarchInfo.marchId);
            if (worldMarchMgr != null)
            {//自己行军线
                if (worldMarchMgr.HaveAnimation())
                {//采矿的行军线
                    worldMarchMgr.ClickAnimation();
                }
                else
                {//采矿的撤回或支援行军线，点击撤回或支援图标，就会显示自己的行军线
                    WorldMarchMgr rallyMarchMgr = World.Instance.GetWorldMarchMgrByRallyID(MarchInfo.rallyId);
                    if (rallyMarchMgr != null)
                    {
                        rallyMarchMgr.ClickAnimation();
                    }
                }
            }
        }
        else
        {
            // A waiting rally of type 22 or 7 asks the server for the rally instead of moving. The
            // reply arrives in Instance_HallWarAllianceMarches.
            if ((MarchInfo.marchType == 22 ||
                MarchInfo.marchType == 7)
                && MarchInfo.state == 7)
            {
                // Set before sending, so the reply handler accepts the answer. The loading overlay
                // times out after 3 seconds if no reply closes it.
                isBtnClick = true;
                GameSendMsg.SendGetRallyPoint(MarchInfo.rallyId);
                LittleLoading.Open(3f);
            }
            else if (MarchInfo.state == 5
                || MarchInfo.state == 4
                || MarchInfo.state == 12
                || MarchInfo.state == 9
                || MarchInfo.state == 8)
            {
                // Stationary states jump to the target tile; any other state with cleared flags
                // returns to the player's own position.
                TroopAndPosInfo();
            }
            else
            {
                GoToHome();
            }
        }
    }
    //跳转及显示详细信息
    public void TroopAndPosInfo()
    {
        // Closes the land info circle before moving, so it does not stay open over the previous
        // location.
        World.Instance.CloseLandInfoCircle();
        GOTOTagetPoint();
    }

    //跳转到基地
    public void GoToHome()
    {
        World.Instance.GotoMyPosition();
    }


    /// <summary>
    /// 返回按钮
    /// </summary>
    public void BackBtnClick()
    {
        // Dispatches on the key chosen by QTimeMarchInfo; an unset or unmatched key does nothing.
        if (_BackBtnClickType == "OnRecall")
        {
            OnRecall();
        }
        else if (_BackBtnClickType == "OnGoHome")
        {
            OnGoHome();
        }
        else if (_BackBtnClickType == "OnRallyCancel")
        {
            if (_IsCancelReal)
            {
                // Shows confirmation text 6051 and passes ClickCancelRecall as the callback that
                // sends the cancel.
                MessageCase mCase = new MessageCase();
                mCase.Show(ExlDataMgr.GetText(6051), WorldUIMain.Instance.CenterCityUI, ClickCancelRecall);
            }
            else
            {
                OnRallyCancel();
            }
        }
        else if (_BackBtnClickType == "OnRallyErr")
        {
            // Pushes message -19405 instead of acting, for types whose back action is disabled.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19405, false);
        }
    }

    //点击取消
    private void ClickCancelRecall(System.Object objs)
    {
       // Ignores the callback argument and sends the cancel for the stored march.
       OnRallyCancel();
    }

    // 加速按钮
    public void SpeedUPBtn()
    {
        if (_SpeedType == "OnSpeed")
        {
            // Opens the common item window with 7, the speed-up process and this march's id; info
            // refers to the same march as MarchInfo.
            ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (obj == null) return;
            ItemCommon _ItemCommon = (ItemCommon)obj;
            _ItemCommon.InitItemCommon(7, WorldUIMain.Instance.MarchSpeenUpProcess, info.marchId);
        }
		else if (_SpeedType == "OnSpeedErr")
		{
			// Pushes message -19406 for types whose speed-up is disabled.
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19406, false);
		}
	}

    // Item按钮 --120资源详情
    public void ItemDeploy()
    {
        // Chooses the detail window by the item key: "Reinforcing" opens resource support,
        // "Support" opens army support, and "Normal" opens the ship formation.
        if (_ItemSprType == "Reinforcing")
        {
            ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportRes");
            if (obj == null) return;
            WorldSupportRes worldSupportRes = (WorldSupportRes)obj;
            worldSupportRes.InitSupportRes(MarchInfo);
        }
        else if (_ItemSprType == "Support")
        {
            ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmy");
            if (obj == null) return;
            WorldSupportArmy worldSupportArmy = (WorldSupportArmy)obj;
            worldSupportArmy.InitSupportArmy(MarchInfo);
        }
        else if (_ItemSprType == "Normal")
        {
            // Shows the formation given to InitQueueTimeMarchInfo with its buttons switched off
            // and the march's speed.
            ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", false);
            DockFormationInfo dockFormationInfo = (DockFormationInfo)obj;
            dockFormationInfo.InitFormationInfo(shipFormation, shipFormation.formationId, false, false);
            dockFormationInfo.SetBtnsFalse();
            dockFormationInfo.setSpeedNum(info.speed);

        }
    }
}
