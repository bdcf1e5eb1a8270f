/*
 * Shows one march in the queue list by choosing which of three MarchQueueMore child views is
 * active and handing it the march data. InitQueueTimeMarchInfo stores the march, key, button index
 * and ship formation, then calls derailMarchState. derailMarchState picks a child from the march's
 * state and type, hides the other two and tells the chosen one to draw itself. OnEnable subscribes
 * to the alliance-marches and language-change events and redraws at once; OnDisable removes both
 * handlers. While isBtnClick is set, an incoming alliance-marches message opens the rally panel
 * for the rally that matches this march.
 */
using UnityEngine;
using System;
using net_pb;
using System.Collections.Generic;

public class MarchQueueTimeList : MonoBehaviour
{
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UIButton SpeedUpBtn;
    public UILabel TargetPoint;
    public UILabel TargetLab;
    public UISprite ItemSpr;
    private PBMarchInfo MarchInfo = new PBMarchInfo();
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    private int MarchKey;
    private float TICKT_TIME = 3.0f;
    private int _BtIndex = 0;
    public GameObject BackBtn;
    public GameObject SpeedItemBtn;
    public string titleType;

    public MarchQueueMore marchQueueRunning;
    public MarchQueueMore marchQueueReturn;
    public MarchQueueMore marchQueueSupport;
    private List<PBMarchInfo> RallyMarchesList = new List<PBMarchInfo>();
    void Start()
    {

    }
    bool bol;
    bool bol1;

    bool isBtnClick;

    WorldLandData data;
    bool ifShowData;
    net_pb.S2CWarShipFormation shipFormation = null;
    net_pb.PBMarchInfo info;
    void OnEnable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
        Singleton<Game>.Instance.ChangeLanguageEvt += derailMarchState;
        derailMarchState();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
        Singleton<Game>.Instance.ChangeLanguageEvt -= derailMarchState;
    }

    /// <summary>
    /// Acts only while isBtnClick is true. It closes the loading indicator, re-enables SpeedUpBtn
    /// and keeps the server's rally list. It then opens the rally panel for the first non-null
    /// entry whose rallyId equals this march's, passing targetTime minus curTime as the remaining
    /// time, so 600 and 450 give 150. isBtnClick is cleared only after the panel opens; if the
    /// panel fails to open, the method returns with the flag still set.
    /// </summary>
    private void Instance_HallWarAllianceMarches(net_pb.S2CAllianceMarches Marches)
    {
        if (isBtnClick)
        {
            LittleLoading.Close();
            SpeedUpBtn.isEnabled = true;
            RallyMarchesList = new List<PBMarchInfo>();
            RallyMarchesList = Marches.rally_marches;
            foreach (PBMarchInfo item in RallyMarchesList)
            {
                if (item != null)
                {
                    if (item.rallyId.Equals(MarchInfo.rallyId))
                    {
                        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/HallOfWar/HallOfWarRally",0);
                        if (go == null)
                        {
                            return;
                        }
                        HallOfWarRally hallofwarrally = go.GetComponent<HallOfWarRally>();
                        hallofwarrally.InitRallyInfo(item, 0, item.targetTime - item.curTime,Marches.rally_troops);
                        isBtnClick = false;
                        break;
                    }
                }
            }
        }
    }

    public void InitQueueTimeMarchInfo(int key, net_pb.PBMarchInfo info, QueueTimeBattleButtonUI.QueueType queueType,int BtIndex = 0, net_pb.S2CWarShipFormation shipFormation = null)
    {
        // The battle button's timer is updated only when a ship formation is given and the battle
        // UI exists. The button is picked by the order that formation maps to.
        if(shipFormation != null && QueueTimeBattleUI.Instance != null)
        {
            QueueTimeBattleUI.Instance.BattleButtonUIList[QueueTimeBattleUI.GetOrderByShipFormation(shipFormation)].SetTime(info, queueType);
        }
        this.MarchInfo = info;
        _BtIndex = BtIndex;
        this.info = info;
        this.shipFormation = shipFormation;
        MarchKey = key;
        derailMarchState();
    }
    /// <summary>
    /// Branches are checked in order, so the return view wins: a march in state 5 with marchType 7
    /// shows the return view. If the state and type match none of the listed values, no child is
    /// toggled and whichever one was active stays as it was.
    /// </summary>
    private void derailMarchState()
    {
        //行军返程中
        if (MarchInfo.state == 6 || MarchInfo.marchType == 7 || MarchInfo.marchType == 22)
        {
            marchQueueRunning.gameObject.SetActive(false);
            marchQueueSupport.gameObject.SetActive(false);
            marchQueueReturn.gameObject.SetActive(true);
            marchQueueReturn.InitQueueTimeMarchInfo(MarchKey, info, _BtIndex, shipFormation);
            marchQueueReturn.MarchReturn();
        }
        //行军状态
        else if (MarchInfo.state == 5 || MarchInfo.state == 2 || MarchInfo.state == 1||MarchInfo.state == 7 || MarchInfo.state == 12)
        {
            marchQueueRunning.gameObject.SetActive(true);
            marchQueueSupport.gameObject.SetActive(false);
            marchQueueReturn.gameObject.SetActive(false);
            marchQueueRunning.InitQueueTimeMarchInfo(MarchKey, info, _BtIndex, shipFormation);
            marchQueueRunning.MarchRunning();
        }
        //驻扎 驻防 镇守
        else if (MarchInfo.state == 4 || MarchInfo.state == 9 || MarchInfo.state == 10 || MarchInfo.state == 8)
        {
            marchQueueRunning.gameObject.SetActive(false);
            marchQueueSupport.gameObject.SetActive(true);
            marchQueueReturn.gameObject.SetActive(false);
            marchQueueSupport.InitQueueTimeMarchInfo(MarchKey, info, _BtIndex, shipFormation);
            marchQueueSupport.MarchSupport();
        }
    }

    int commandPower;
}
