/*
 * One row of the march queue tips, filled through InitQueueTimeMarchInfo. That call stores the
 * march, turns its state into a queue type, and chooses how the row updates. Update then runs
 * either the countdown with a 3-second label switch (bol) or a once-per-second refresh for
 * resource marches (bol1). For resource marches the row deactivates itself once curTime passes
 * targetTime. ClickQueueSpeedUp branches on the state: it opens an item window, or flags a map
 * jump that Update carries out through ShowLoadRes, or asks the server for alliance marches. The
 * reply to that request opens the rally panel for the rally whose id matches this march.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//行军队列tips类
public class QueueTimeMarchInfo : MonoBehaviour
{
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UIButton SpeedUpBtn;
    private int MarchKey;
    private bool bol;
    private bool bol1;
    private bool isBtnClick;
    /// <summary>
    /// data and ifShowData pass a jump request from ClickQueueSpeedUp to the next Update.
    /// </summary>
    private WorldLandData data;
    private bool ifShowData;
    /// <summary>
    /// Starts at 0, so the first Update runs the resource refresh at once.
    /// </summary>
    private double refreshCountTime;
    /// <summary>
    /// Starts at 3, so the first label switch comes 3 seconds after QTimeMarchInfo has already set
    /// the type text.
    /// </summary>
    private float TICKT_TIME = 3f;
    private bool changebol;
    private net_pb.PBMarchInfo MarchInfo = new net_pb.PBMarchInfo();
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    private List<net_pb.PBMarchInfo> RallyMarchesList = new List<net_pb.PBMarchInfo>();

    void Awake()
    {
        queueSlider.value = 0;
    }

    void Start()
    {

    }

    void OnEnable()
    {
        Game.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
    }

    void OnDisable()
    {
        Game.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
    }

    /// <summary>
    /// Acts only while isBtnClick is set, that is, after this row sent the request. The flag is
    /// cleared only when a rally id matches. If nothing matches, or the panel fails to open, a
    /// later reply is still handled.
    /// </summary>
    void Instance_HallWarAllianceMarches(net_pb.S2CAllianceMarches Marches)
    {
        if (isBtnClick)
        {
            LittleLoading.Close();
            SpeedUpBtn.isEnabled = true;
            RallyMarchesList = new List<net_pb.PBMarchInfo>();
            RallyMarchesList = Marches.rally_marches;
            foreach (net_pb.PBMarchInfo item in RallyMarchesList)
            {
                if (item != null)
                {
                    if (item.rallyId.Equals(MarchInfo.rallyId))
                    {
                        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/HallOfWar/HallOfWarRally");
                        if (go == null)
                        {
                            return;
                        }
                        HallOfWarRally rally = go.GetComponent<HallOfWarRally>();
                        // The rally panel gets the remaining time, targetTime minus curTime, and
                        // the rally troops from the same reply.
                        rally.InitRallyInfo(item, 0, item.targetTime - item.curTime, Marches.rally_troops);
                        isBtnClick = false;
                        break;
                    }
                }
            }
        }
    }

    void ClickQueueSpeedUp()
    {
        // Any state other than 5, 7 or 11 opens the item window with 7 as its first argument, the
        // march-speed-up handler and this march id.
        if (MarchInfo.state != 7 && MarchInfo.state != 5 && MarchInfo.state != 11)
        {
            ComponentBase comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (comp == null)
            {
                return;
            }
            (comp as ItemCommon).InitItemCommon(7, new ItemCommon.ItemUseFunction(WorldUIMain.Instance.MarchSpeenUpProcess), MarchInfo.marchId);
        }
        else if (MarchInfo.state == 5)
        {
            //在世界地图找到目标的位置定位
            WorldUnit unit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
            // If no land data is found at the target, no jump is flagged.
            data = World.Instance.GetWorldLandData(unit.x, unit.y);
            if (data != null)
            {
                ifShowData = true;
            }
        }
        else if (MarchInfo.state.Equals(11))
        {
            // Rally states with march type 7 or 9 open the world marches UI and send no request.
            if (MarchInfo.marchType.Equals(7) || MarchInfo.marchType.Equals(9))
            {
                WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/WorldUI/WorldMarchsUI");
            }
            else
            {
                LittleLoading.Open(10f);
                GameSendMsg.HallOfWarAllianceMarches();
                SpeedUpBtn.isEnabled = false;
                isBtnClick = true;
            }
        }
        else
        {
            // The button stays disabled until the reply handler enables it again. The loading
            // overlay is opened with 10 seconds.
            LittleLoading.Open(10f);
            GameSendMsg.HallOfWarAllianceMarches();
            SpeedUpBtn.isEnabled = false;
            isBtnClick = true;
        }

    }

    void ShowLoadRes()
    {
        // Resource land types 7 to 10 also open the resource info view. Both paths clear
        // ifShowData, so the camera jump runs once.
        if (data.res == null ||
            (data.res.type != 7 && data.res.type != 8 && data.res.type != 9 && data.res.type != 10))
        {
            // Inside the world the camera moves to the march's goto position, and the position and
            // water helpers are refreshed to match. Outside it, GotoWorld is called instead.
            if (WorldUIMain.Instance.isInWorld)
            {
                //移动到出兵目标点。
                Vector3 v = World.Instance.GetWorldMarchMgr(MarchInfo.marchId).MarchGotoPosition;
                World.Instance.GotoPixelPosition(v.x, v.y, true);
                WorldUnit unit = World.TransfromPixelToUnit(v.x, v.y);
                WorldUnit unitq = World.TransformUnitToLand(unit.x, unit.y);
                WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
                WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();

            }
            else
            {
                GotoWorld();
            }
            ifShowData = false;
        }
        else if (data.res.type >= 7 && data.res.type <= 10)
        {
            if (!WorldUIMain.Instance.isInWorld)
            {
                GotoWorld();
            }
            else
            {
                Vector3 v = World.Instance.GetWorldMarchMgr(MarchInfo.marchId).MarchGotoPosition;
                World.Instance.GotoPixelPosition(v.x, v.y, true);
                WorldUnit unit = World.TransfromPixelToUnit(v.x, v.y);
                WorldUnit unitq = World.TransformUnitToLand(unit.x, unit.y);
                WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
                WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
            }
            // This runs even when GotoWorld was called instead of moving the camera.
            WorldUIMain.Instance.WorldResInfoLocal(data);
            ifShowData = false;
        }
    }

    /// <summary>
    /// Closes every UI panel and stores this march id in the static WorldMarchMgr.CurrentMarchID.
    /// MoveCloud is called twice only when not already in the world.
    /// </summary>
    public void GotoWorld()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldMarchMgr.CurrentMarchID = MarchInfo.marchId;
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
            WorldUIMain.Instance.MoveCloud();
        }
    }

    //刷新行军队列
    public void InitQueueTimeMarchInfo(int key, net_pb.PBMarchInfo info)
    {
        MarchKey = key;
        // The button name carries the key, so key 2 gives "marchTime2".
        SpeedUpBtn.name = "marchTime" + key;
        QTimeMarchInfo(info);
    }
    /// <summary>
    /// Removes the first watch-tower entry of type 1 whose hint target point equals (x, y), then
    /// hides the red frame and red light. The break right after Remove is required, because
    /// continuing a foreach over a List after removing from it throws InvalidOperationException. A
    /// type-1 entry with no target point also ends that pass. The outer loop repeats the scan,
    /// re-reading Count after each removal.
    /// </summary>
    private void FindTargetPoint(int x, int y)
    {
        for (int i = 0; i < Game.MyMarchListMgr.WatchTowerInfoList.Count; i++)
        {
            foreach (net_pb.S2CWatchInfo _item in Game.MyMarchListMgr.WatchTowerInfoList)
            {
                if (_item.type == 1)
                {
                    if (_item.hint.target == null || _item.hint.target.point == null)
                    {
                        break;
                    }
                    if (x == _item.hint.target.point.x && _item.hint.target.point.y == y)
                    {
                        Game.MyMarchListMgr.WatchTowerInfoList.Remove(_item);
                        if (WorldUIMain.Instance.RedKuang.gameObject.activeSelf)
                            WorldUIMain.Instance.RedKuang.gameObject.SetActive(false);
                        WorldUIMain.Instance.SetRedLight(false);
                        break;
                    }
                }
            }
        }
    }
    void QTimeMarchInfo(net_pb.PBMarchInfo info)
    {
        MarchInfo = info;
        // The button is shown by default and hidden for states 5, 7, 11 and 12. Those branches
        // also turn its label black.
        SpeedUpBtn.gameObject.SetActive(true);
        if (MarchInfo.state == 1 || MarchInfo.state == 2 || MarchInfo.state == 3)
        {
            QTimeType = QueueTimeType.QUEUE_MARING;
        }
        else if (MarchInfo.state == 5)
        {
            SpeedUpBtn.gameObject.SetActive(false);
            QTimeType = QueueTimeType.QUEUE_RESOURCE;
            if(SpeedUpBtn.GetComponentInChildren<UILabel>()!=null)
            {
                SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }
        }
        else if (MarchInfo.state == 6)
        {
            QTimeType = QueueTimeType.QUEUE_RETURNING;
            // Only returning marches clear a matching watch-tower warning, using the march target.
            FindTargetPoint(info.target.x, info.target.y);
        }
        else if (MarchInfo.state == 7 || MarchInfo.state == 11)
        {
            QTimeType = QueueTimeType.QUEUE_WAR;
            SpeedUpBtn.gameObject.SetActive(false);
            if (SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
            {
                SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }
        }else if(MarchInfo.state == 12) {
            QTimeType = QueueTimeType.QUEUE_ALLIANCEREPAIR;
            SpeedUpBtn.gameObject.SetActive(false);
            if (SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
            {
                SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }
        }
        string icon = ExlField_SlotsType.GetSlotsIcon((int)QTimeType);
        string back = ExlField_SlotsType.GetBackground((int)QTimeType);
        InitShowTypeInfo();
        // Resource marches use the bol1 refresh in Update. Every other type uses the bol
        // countdown.
        if (QTimeType != QueueTimeType.QUEUE_RESOURCE)
        {
            bol = true;
            bol1 = false;
        }
        else
        {
            bol = false;
            bol1 = true;
        }
    }
    void SetText(string temp)
    {
        // Returns without change when the button has no child UILabel.
        if (SpeedUpBtn.GetComponentInChildren<UILabel>() == null)
        {
            return;
        }
        SpeedUpBtn.GetComponentInChildren<UILabel>().text = temp;
    }

    //显示条信息
    void InitShowInfo()
    {
        string temp = ExlField_SlotsType.GetSlotsShowInfo((int)QTimeType);
        string tempString = string.Empty;
        WorldUnit unit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        // State 6 shows the origin instead of the target. State 11 maps to the war type but
        // matches no branch here, so the label is set empty.
        if (MarchInfo.state == 6)
        {
            unit = World.TransformLandToUnit(MarchInfo.origin.x, MarchInfo.origin.y);
        }

        WorldUnit unitview = World.TransformUnitToViewUnit(unit.x, unit.y);
        if (MarchInfo.state == 1 || MarchInfo.state == 2 || MarchInfo.state == 3)
        {
            tempString = string.Format(temp, unitview.x, unitview.y);
        }
        else if (MarchInfo.state == 5)
        {
            tempString = string.Format(temp, 0, MarchInfo.getCount);
        }
        else if (MarchInfo.state == 6)
        {
            tempString = string.Format(temp, unitview.x, unitview.y);
        }
        else if (MarchInfo.state == 7 || MarchInfo.state == 12)
        {
            tempString = temp;
        }

        labName.text = tempString;
    }
    void InitShowTypeInfo()
    {
        labName.text = ExlField_SlotsType.GetSlotsShowType((int)QTimeType);
    }

    void Update()
    {
        if (ifShowData)
        {
            // Runs each frame while the flag is set. Both branches of ShowLoadRes clear it.
            ShowLoadRes();
        }
        if (bol)
        {
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
            queueSlider.value = MarchInfo.curTime / MarchInfo.targetTime;
            // Reaching the target only stops the countdown here. No window is closed.
            if (MarchInfo.curTime >= MarchInfo.targetTime)
            {
                bol = false;
            }

            TICKT_TIME -= RealTime.deltaTime;
            if (TICKT_TIME <= 0)
            {
                if (changebol)
                {
                    InitShowInfo();
                    TICKT_TIME = 3f;
                    changebol = false;
                }
                else
                {
                    InitShowTypeInfo();
                    TICKT_TIME = 3f;
                    changebol = true;
                }
            }
        }
        // The countdown resets to 1 on each refresh, so the resource branch runs about once per
        // second.
        if (refreshCountTime > 0)
        {
            refreshCountTime -= RealTime.deltaTime;
        }
        else
        {
            refreshCountTime = 1f;
            if (bol1)
            {
                // Once curTime goes past targetTime, the row deactivates itself and stops
                // refreshing.
                if (MarchInfo.curTime <= MarchInfo.targetTime)
                {
                    float getC = MarchInfo.getCount / MarchInfo.targetTime * MarchInfo.curTime;
                    timeLab.text = string.Empty;
                    string temp = ExlField_SlotsType.GetSlotsShowInfo((int)QTimeType);
                    labName.text = ExlDataMgr.GetText(1030);
                    // The name label shows text 1030, and timeLab and the slider show the
                    // remaining time and progress.
                    timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
                    queueSlider.value = MarchInfo.curTime / MarchInfo.targetTime;
                }
                else
                {
                    bol1 = false;
                    gameObject.SetActive(false);
                }
            }
        }

    }
}
