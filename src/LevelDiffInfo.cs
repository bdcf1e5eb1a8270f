/*
 * Fills one of six label groups in a radar watch detail window and drives that group's countdown
 * slider. A caller first passes either a normal watch message or a pirate animation record to
 * SetDataStrctLevelDiffInfo, then calls levelDiffInfoInit, which turns that data into cached
 * strings, a font color and a map position. A Show method then hides every other group, writes the
 * cached strings into its own labels and, when allowed, picks the slider and time label that
 * Update refreshes every frame. When the countdown runs out, the code asks WorldUIMain to close
 * window 0. The button handlers open the tracking item window, send the add-tracking request, or
 * move the map to the cached position.
 */
using UnityEngine;
using net_pb;

public class LevelDiffInfo : MonoBehaviour
{
    //1级和4级基础信息
    public GameObject fiveInfo;
    /// <summary>
    /// These are NGUI labels set in the Inspector. Each group hangs under its GameObject root, and
    /// the Show and Close methods toggle that root rather than the labels.
    /// </summary>
    public UILabel fiveTitleInfo;
    public UILabel fiveAimInfo;
    public UILabel fiveAimName;
    public UILabel fiveAimNameInfo;


    //11级 基础信息
    public GameObject elevenInfo;
    public UILabel elevenTitleInfo;
    public UILabel elevenAimInfo;
    public UILabel elevenAimName;
    public UILabel elevenAimNameInfo;
    public UILabel elevenAllianceName;
    public UILabel elevenAllianceNameInfo;
    public UILabel elevenPlayerTitle;
    public UILabel elevenPlayerName;

    public UILabel elevenBasePos;
    public UILabel elevenBasePosInfo;


    public UISlider elevenTimeSlider;
    public UILabel elevenTimeInfo;

    //15级 攻击信息
    public GameObject fifteenAttackInfo;
    public UILabel fifteenAttackTitleInfo;
    public UILabel fifteenAttackAimInfo;
    public UILabel fifteenAttackAimName;
    public UILabel fifteenAttackAimNameInfo;
    public UILabel fifteenAttackAllianceName;
    public UILabel fifteenAttackAllianceNameInfo;
    public UILabel fifteenAttackPlayerTitle;
    public UILabel fifteenAttackPlayerName;

    public UILabel fifteenAttackBasePos;
    public UILabel fifteenAttackBasePosInfo;


    public UISlider fifteenAttackTimeSlider;
    public UILabel fifteenAttackTimeInfo;

    public UILabel fifteenAttackCvNameInfo;
    public UISlider fifteenAttackCvHpSlider;



    //11级 部队信息
    public GameObject elevenTroopInfo;
    public UILabel elevenTroopTitleInfo;
    public UILabel elevenTroopAimInfo;
    public UILabel elevenTroopAimName;
    public UILabel elevenTroopAimNameInfo;
    public UILabel elevenTroopAllianceName;
    public UILabel elevenTroopAllianceNameInfo;
    public UILabel elevenTroopPlayerTitle;
    public UILabel elevenTroopPlayerName;

    public UILabel elevenTroopBasePos;
    public UILabel elevenTroopBasePosInfo;


    public UISlider elevenTroopTimeSlider;
    public UILabel elevenTroopTimeInfo;

    //11级 资源运输
    public GameObject elevenResourceSupppInfo;
    public UILabel elevenResourceSupppTitleInfo;
    public UILabel elevenResourceSupppAimInfo;
    public UILabel elevenResourceSupppAimName;
    public UILabel elevenResourceSupppAimNameInfo;
    public UILabel elevenResourceSupppAllianceName;
    public UILabel elevenResourceSupppAllianceNameInfo;
    public UILabel elevenResourceSupppPlayerTitle;
    public UILabel elevenResourceSupppPlayerName;
    public UILabel elevenResourceSupppBasePos;
    public UILabel elevenResourceSupppBasePosInfo;

    public UILabel elevenResourceSupppOilNameInfo;
    public UILabel elevenResourceSupppElecNameInfo;
    public UILabel elevenResourceSupppUranNameInfo;

    public UISlider elevenResourceSupppTimeSlider;
    public UILabel elevenResourceSupppTimeInfo;

    //追踪时间 tracktime
    public GameObject addTraceTimeInfo;
    public UILabel addTraceTimeTitleInfo;
    public UILabel addTraceTimeAimInfo;
    public UILabel addTraceTimeAimName;
    public UILabel addTraceTimeAimNameInfo;
    public UILabel addTraceTimePlayerTitle;
    public UILabel addTraceTimePlayerName;
    public UILabel addTraceTimeBasePos;
    public UILabel addTraceTimeBasePosInfo;
    public UISlider addTraceTimeTimeSlider;
    public UILabel addTraceTimeTimeInfo;

    /// <summary>
    /// levelDiffInfoInit converts the land point into a world unit and stores it here. GoToPos
    /// reads it, so init must run before the position button is used.
    /// </summary>
    private WorldUnit _unit;

    //数据结构属性
    private string _titleInfo;
    private string _aimInfo;
    private string _playeName;
    private string _aimNameInfo;
    private string _basePosInfo;

    private string _AllianceNameInfo;
    private string _cvNameInfo;

    /// <summary>
    /// Neither setter clears the other field, so once a pirate record has been set,
    /// levelDiffInfoInit and SetTrackProgressBar take the pirate path even after a later normal
    /// watch.
    /// </summary>
    private PirateAnimationData _Piratewatch = null;
    private S2CWatchInfo _Normwatch = null;

    /// <summary>
    /// _cityType makes SetTrackProgressBar read the track section for type 5 and the hint section
    /// otherwise, matching the branch levelDiffInfoInit took.
    /// </summary>
    private int _cityType;
    private int _RaderLevel;

    private WorldUnit viewUnit;
    /// <summary>
    /// go and timeLable are the slider and label that SetTrackProgressBar updates. They stay null
    /// until a Show method assigns them, which keeps the per-frame update idle.
    /// </summary>
    private UISlider go;
    private UILabel timeLable; 
    /// <summary>
    /// The font color stays white unless levelDiffInfoInit receives a type from 1 to 5.
    /// </summary>
    private Color fontColor = Color.white;

    //是否是正常的首页Npc(反之为海盗)
    private bool isNormal = true;

    private float normTrackTime;
    private float normHintTime;



    /// <summary>
    /// This setter selects the normal path: it stores the server watch message and sets isNormal,
    /// which lets type 1 read the alliance name from the hint.
    /// </summary>
    public void SetDataStrctLevelDiffInfo(S2CWatchInfo watch)
    {
        isNormal = true;
        _Normwatch = watch;
    }
    /// <summary>
    /// This setter selects the pirate path, so levelDiffInfoInit reads position and name from
    /// PVEInfo instead of the server watch.
    /// </summary>
    public void SetDataStrctLevelDiffInfo(PirateAnimationData watch)
    {
        isNormal = false;
        _Piratewatch = watch;
    }

    /// <summary>
    /// This must run after one of the setters, because every branch dereferences the stored watch.
    /// Type 5 reads the track section of the normal watch and any other type reads the hint
    /// section. The switch then picks the title text and font color, and a type outside 1 to 5
    /// leaves both as they were.
    /// </summary>
    public void levelDiffInfoInit(int type, int level,string aimInfo)
    {
        _aimInfo = aimInfo;
        _cityType = type;
        _RaderLevel = level;

        if (_Piratewatch != null)
        {
            // Land coordinates are converted to world units, which GoToPos keeps using, and then
            // to view units. The view units are shown to the player inside NGUI underline tags.
            _unit = World.TransformLandToUnit(_Piratewatch.PVEInfo.origin.x, _Piratewatch.PVEInfo.origin.y);
            viewUnit = World.TransformUnitToViewUnit(_unit.x, _unit.y);
            _basePosInfo = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
            // The name ID is level + num * 21, so level 3 with num 2 looks up ID 45.
            _playeName = ExlField_PirateData.GetPirateNameByID(_Piratewatch.PVEInfo.level + _Piratewatch.PVEInfo.num * 21);
        }
        else if (type == 5)
        {
            if (_Normwatch.track.allianceTag.Length == 0)
            {
                _playeName = _Normwatch.track.name;
            }
            else
            {
                _playeName = "(" + _Normwatch.track.allianceTag + ")" + _Normwatch.track.name;
            }
            _unit = World.TransformLandToUnit(_Normwatch.track.point.x, _Normwatch.track.point.y);
            viewUnit = World.TransformUnitToViewUnit(_unit.x, _unit.y);
            _basePosInfo = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";

            _playeName = _Normwatch.track.name;
        }
        else
        {
            // The bare march owner is used when the troop has no alliance and the radar level is
            // above 5; a hint watch carries no track data.
            if (_Normwatch.hint.troop.alliance_name == null && _RaderLevel > 5)
            {
                _playeName = _Normwatch.hint.march.owner;
            }
            else
            {
                _playeName = "(" + _Normwatch.hint.troop.alliance_name + ")" + _Normwatch.hint.march.owner;
            }
            _unit = World.TransformLandToUnit(_Normwatch.hint.march.point.x, _Normwatch.hint.march.point.y);
            viewUnit = World.TransformUnitToViewUnit(_unit.x, _unit.y);
            _basePosInfo = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
            _playeName = _Normwatch.hint.march.owner;
        }

        switch (type)
        {
            case 1:
                        // Components are written on a 0 to 255 scale and divided by 255 to fit
                        // Unity's 0 to 1 range, so 83 / 255 gives about 0.325. Types 1, 3 and 5
                        // share this color, and types 2 and 4 share the other one.
                        fontColor = new Color((float)255 / 255, (float)83 / 255, (float)83 / 255, 1);
                        _titleInfo = ExlDataMgr.GetText(1000);
                        // The alliance name is filled only for type 1 with a radar level above 15
                        // and a normal watch. Otherwise it keeps any earlier value, which
                        // ShowFifteenAttackInfo still writes to its label.
                        if (_RaderLevel > 15 && isNormal)
                        {
                            _AllianceNameInfo = _Normwatch.hint.troop.alliance_name;
                        }
                break;
            case 2:
                        fontColor = new Color((float)155 / 255, (float)1, (float)124 / 255, 1);
                        _titleInfo = ExlDataMgr.GetText(1004);
                break;
            case 3:
                        fontColor = new Color((float)255 / 255, (float)83 / 255, (float)83 / 255, 1);
                        _titleInfo = ExlDataMgr.GetText(1002);
                break;
            case 4:
                        fontColor = new Color((float)155 / 255, (float)1, (float)124 / 255, 1);
                        _titleInfo = ExlDataMgr.GetText(1006);
                break;
            case 5:
                        fontColor = new Color((float)255 / 255, (float)83 / 255, (float)83 / 255, 1);
                        _titleInfo = ExlDataMgr.GetText(1008);
                        break;
        }
    }

    //1级信息 和 4级信息
    public void ShowFiveInfo()
    {
        // Every Show method first hides the other five groups, so at most one group is visible.
        // The Close helpers call SetActive only when the state would actually change.
        CloseelevenInfo();
        ColseFifteenAttackInfo();
        ColoseElevenTroopSuppInfo();
        ColseelevenResourceSupppInfo();
        CloseAddTraceTime();
        if (!fiveInfo.gameObject.activeSelf)
        {
            fiveInfo.gameObject.SetActive(true);
        }
        // This group assigns no slider, so SetTrackProgressBar keeps whatever go already held,
        // which is null if no other Show method has run.
        fiveTitleInfo.text = _titleInfo;
        fiveAimInfo.text = _aimInfo;
        fiveAimInfo.color = fontColor;

        fiveAimNameInfo.text = _titleInfo;
        fiveAimNameInfo.color = fontColor;
    }
    private void CloseFiveInfo()
    {
        if (fiveInfo.gameObject.activeSelf)
        {
            fiveInfo.gameObject.SetActive(false);
        }
    }

    //11级信息
    public void ShowelevenInfo()
    {
        CloseFiveInfo();
        ColseFifteenAttackInfo();
        ColoseElevenTroopSuppInfo();
        ColseelevenResourceSupppInfo();
        CloseAddTraceTime();
        if (!elevenInfo.gameObject.activeSelf)
        {
            elevenInfo.gameObject.SetActive(true);
        }

        elevenTitleInfo.text = _titleInfo;

        elevenTitleInfo.text = _titleInfo;
        fiveTitleInfo.color = fontColor;

        elevenAimInfo.text = _aimInfo;
        elevenAimInfo.color = fontColor;
        elevenAimNameInfo.text = _titleInfo;
        elevenAimNameInfo.color = fontColor;
        
        elevenPlayerName.text = _playeName;
        elevenPlayerName.color = fontColor;
        elevenBasePosInfo.text = _basePosInfo;
        // The countdown is wired up only when the radar level is above 5. At 5 or below, go is
        // left as it was, and this group's time bar is not refreshed.
        if (_RaderLevel > 5)
        {
            go = elevenTimeSlider;
            timeLable = elevenTimeInfo;
        }
    }
    private void CloseelevenInfo()
    {
        if (elevenInfo.gameObject.activeSelf)
        {
            elevenInfo.gameObject.SetActive(false);
        }
    }

    //15级信息
    public void ShowFifteenAttackInfo()
    {
        CloseFiveInfo();
        CloseelevenInfo();
        ColoseElevenTroopSuppInfo();
        ColseelevenResourceSupppInfo();
        CloseAddTraceTime();

        if (!fifteenAttackInfo.gameObject.activeSelf)
        {
            fifteenAttackInfo.gameObject.SetActive(true);
        }

        fifteenAttackTitleInfo.text = _titleInfo;
        fifteenAttackTitleInfo.text = _titleInfo;

        
        fifteenAttackAimInfo.text = _aimInfo;
        fifteenAttackAimInfo.color = fontColor;
        fifteenAttackAimNameInfo.text = _titleInfo;
        fifteenAttackAimNameInfo.color = fontColor;

        fifteenAttackPlayerName.text = _playeName;
        fifteenAttackPlayerName.color = fontColor;
        fifteenAttackBasePosInfo.text = _basePosInfo;
        fifteenAttackBasePosInfo.color = fontColor;

        // This holds a value only if levelDiffInfoInit took the type 1, level above 15 branch, or
        // an earlier call did.
        fifteenAttackAllianceNameInfo.text = _AllianceNameInfo;
        // This uses the same radar level gate as ShowelevenInfo.
        if (_RaderLevel > 5)
        {
            go = fifteenAttackTimeSlider;
            timeLable = fifteenAttackTimeInfo;
        }
    }
    private void ColseFifteenAttackInfo()
    {
        if (fifteenAttackInfo.gameObject.activeSelf)
        {
            fifteenAttackInfo.gameObject.SetActive(false);
        }
    }


    //11级部队增援
    public void ShowElevenTroopSuppInfo()
    {
        CloseFiveInfo();
        CloseelevenInfo();
        ColseFifteenAttackInfo();

        ColseelevenResourceSupppInfo();
        CloseAddTraceTime();
        if (!elevenTroopInfo.gameObject.activeSelf)
        {
            elevenTroopInfo.gameObject.SetActive(true);
        }
        elevenTroopTitleInfo.text = _titleInfo;
       
        elevenTroopAimInfo.text = _aimInfo;
        elevenTroopAimInfo.color = fontColor;
        elevenTroopAimNameInfo.text = _titleInfo;
        elevenTroopAimNameInfo.color = fontColor;

        elevenTroopPlayerName.text = _playeName;
        elevenTroopPlayerName.color = fontColor;

        elevenTroopBasePosInfo.text = _basePosInfo;
        elevenTroopBasePosInfo.color = fontColor;
        // This uses the same radar level gate as ShowelevenInfo.
        if (_RaderLevel > 5)
        {
            go = elevenTroopTimeSlider;
            timeLable = elevenTroopTimeInfo;
        }
    }
    public void ColoseElevenTroopSuppInfo()
    {
        if (elevenTroopInfo.gameObject.activeSelf)
        {
            elevenTroopInfo.gameObject.SetActive(false);
        }
    }

    //11级资源运输
    public void ShowelevenResourceSupppInfo()
    {
        CloseFiveInfo();
        CloseelevenInfo();
        ColseFifteenAttackInfo();
        ColoseElevenTroopSuppInfo();
        CloseAddTraceTime();
        if (!elevenResourceSupppInfo.gameObject.activeSelf)
        {
            elevenResourceSupppInfo.gameObject.SetActive(true);
        }

        elevenResourceSupppTitleInfo.text = _titleInfo;
        elevenResourceSupppTitleInfo.text = _titleInfo;
        elevenResourceSupppTitleInfo.color = fontColor;

        elevenResourceSupppAimInfo.text = _aimInfo;
        elevenResourceSupppAimInfo.color = fontColor;
        elevenResourceSupppAimNameInfo.text = _titleInfo;
        elevenResourceSupppAimNameInfo.color = fontColor;

        elevenResourceSupppPlayerName.text = _playeName;
        elevenResourceSupppPlayerName.color = fontColor;

        elevenResourceSupppBasePosInfo.text = _basePosInfo;
        elevenResourceSupppBasePosInfo.color = fontColor;

        // Each resource label defaults to 0 and is overwritten only when the march carries an
        // entry with that label's key.
        elevenResourceSupppOilNameInfo.text = 0.ToString();
        elevenResourceSupppElecNameInfo.text = 0.ToString();
        elevenResourceSupppUranNameInfo.text = 0.ToString();
        if (_Normwatch.hint.march.rss.Count > 0)
        {
            // Keys 4, 3 and 2 feed the oil, elec and uran labels, and any other key is ignored. If
            // a key appears twice, the last entry wins, shown as "+" followed by the GameCoinUtil
            // formatting of its value.
            for (int i = 0; i < _Normwatch.hint.march.rss.Count; i++)
            {
                if (_Normwatch.hint.march.rss[i].key == 4)
                {
                    elevenResourceSupppOilNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[i].value);
                }
                else if (_Normwatch.hint.march.rss[i].key == 3)
                {
                    elevenResourceSupppElecNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString( _Normwatch.hint.march.rss[i].value );
                }
                else if (_Normwatch.hint.march.rss[i].key == 2)
                {
                    elevenResourceSupppUranNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[i].value );
                }
            }
        }

        // This uses the same radar level gate as ShowelevenInfo.
        if (_RaderLevel > 5)
        {
            go = elevenResourceSupppTimeSlider;
            timeLable = elevenResourceSupppTimeInfo;
        }
    }
    private void ColseelevenResourceSupppInfo()
    {
        if (elevenResourceSupppInfo.gameObject.activeSelf)
        {
            elevenResourceSupppInfo.gameObject.SetActive(false);
        }
    }

    public void ShowAddTraceTime()
    {
        CloseFiveInfo();
        CloseelevenInfo();
        ColseFifteenAttackInfo();
        ColoseElevenTroopSuppInfo();
        ColseelevenResourceSupppInfo();

        if (!addTraceTimeInfo.gameObject.activeSelf)
        {
            addTraceTimeInfo.gameObject.SetActive(true);
        }
        addTraceTimeTitleInfo.text = _titleInfo;

        addTraceTimeAimInfo.text = _aimInfo;
        addTraceTimeAimInfo.color = fontColor;

        addTraceTimeAimNameInfo.text = _titleInfo;
        addTraceTimeAimNameInfo.color = fontColor;

        addTraceTimePlayerName.text = _playeName;
        addTraceTimePlayerName.color = fontColor;

        addTraceTimeBasePosInfo.text = _basePosInfo;
        addTraceTimeBasePosInfo.color = fontColor;

        // Unlike the other groups, this one assigns the slider whatever the radar level is.
        go = addTraceTimeTimeSlider;
        timeLable = addTraceTimeTimeInfo;
    }
    private void CloseAddTraceTime()
    {
        if (addTraceTimeInfo.gameObject.activeSelf)
        {
            addTraceTimeInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Update runs every frame while the component is enabled and hands all of the progress work to
    /// SetTrackProgressBar.
    /// </summary>
    private void Update()
    {
        SetTrackProgressBar();
    }


    /// <summary>
    /// The data source is chosen in the same order as in levelDiffInfoInit: pirate record first,
    /// then the type 5 track, then the march hint. In each case a remaining time of zero or less
    /// closes window 0 and returns before the slider is touched.
    /// </summary>
    private void SetTrackProgressBar()
    {
        if (go == null)
            return;

        if (_Piratewatch != null)
        {
            // GetCountDown is taken as the time left, and the total length is endTime minus
            // startTime.
            double smartTimeUTCNow = _Piratewatch.GetCountDown();

            if (smartTimeUTCNow <= 0)
            {
                WorldUIMain.Instance.CloseUIWindow(0);
                return;
            }

            double smartTimecountDown = (double)(_Piratewatch.PVEInfo.endTime - _Piratewatch.PVEInfo.startTime);
            // The slider shows the fraction elapsed: with a length of 600 and 150 left, (600 -
            // 150) / 600 sets it to 0.75.
            float total = (float)((smartTimecountDown - smartTimeUTCNow) / smartTimecountDown);

            go.value = total;

            // This reduces to the remaining time, so in the example above the label shows 150
            // formatted.
            float time = (float)(smartTimecountDown - (smartTimecountDown - smartTimeUTCNow));
            timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)time);
        }
        else if (_cityType == 5)
        {
            // A null track skips the update and leaves the slider and label unchanged.
            if (_Normwatch.track != null)
            {
                float countDown = (float)(_Normwatch.track.totalTime - _Normwatch.track.time);

                if (countDown <= 0)
                {
                    WorldUIMain.Instance.CloseUIWindow(0);
                    return;
                }

                // The slider shows time divided by totalTime, while the label shows totalTime
                // minus time.
                float total = (float)(_Normwatch.track.time / _Normwatch.track.totalTime);
                go.value = total;

                timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)countDown);
            }
        }
        else
        {
            // This follows the same scheme as the track case, using the march's currTime against
            // its targetTime.
            if (_Normwatch.hint.march != null)
            {
                float countDown = _Normwatch.hint.march.targetTime - _Normwatch.hint.march.currTime;

                if (countDown <= 0)
                {
                    WorldUIMain.Instance.CloseUIWindow(0);
                    return;
                }

                float total = _Normwatch.hint.march.currTime / _Normwatch.hint.march.targetTime;
                go.value = total;

                timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)countDown);
            }
        }
    }


    /// <summary>
    /// This opens the ItemSingle window and hands it OnAddTracking as the callback. The caption is
    /// text 1082 followed by the tracked name, prefixed with (tag) when an alliance tag is present.
    /// If the window cannot be opened, the click does nothing.
    /// </summary>
    public void OnAddTimeBtnClick()
    {
        ComponentBase itemComponentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);

        if (itemComponentBase == null)
        {
            return;
        }

        ItemSingle itemSingle = (ItemSingle)itemComponentBase;
        if (_Normwatch.track.allianceTag == string.Empty || _Normwatch.track == null)
        {
            itemSingle.InitItemSingle(150, OnAddTracking, null, ExlDataMgr.GetText(1082) + ":" + _Normwatch.track.name, 0, "Target");
        }
        else
        {
            itemSingle.InitItemSingle(150, OnAddTracking, null, ExlDataMgr.GetText(1082) + ":(" + _Normwatch.track.allianceTag + ")" + _Normwatch.track.name, 0, "Target");
        }
    }

    /// <summary>
    /// The item window calls this back. It sends the tracked role's id, point, name, country and
    /// alliance data with C2SAddTracking, then closes window 0.
    /// </summary>
    private void OnAddTracking(object data)
    {
        GameSendMsg.C2SAddTracking(_Normwatch.track.trackRoleId,_Normwatch.track.point,_Normwatch.track.name,_Normwatch.track.countryId,_Normwatch.track.allianceName,_Normwatch.track.allianceTag);

        WorldUIMain.Instance.CloseUIWindow(0);
    }

    /// <summary>
    /// This closes every UI panel, not just this window.
    /// </summary>
    public void OnColse()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }
	
    /// <summary>
    /// This moves the map to the cached _unit position. Outside the world view it first closes all
    /// panels, switches scene through OnSceneChange, jumps to the position and closes BackPanel.
    /// Inside the world view it only closes the panels and jumps.
    /// </summary>
    public void GoToPos()
    {
        if (WorldUIMain.Instance.isInWorld == false)  //非大世界状态
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OnSceneChange(null,true);

            WorldLandData data = World.Instance.GetWorldLandData(_unit.x, _unit.y);
            WorldUIMain.Instance.GotoPositionByUnit(_unit.x, _unit.y);
            BackPanel.Close();

            return;
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.Instance.GotoPositionByUnit(_unit.x, _unit.y);
    }
}
