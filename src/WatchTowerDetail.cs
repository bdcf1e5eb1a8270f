/*
 * Builds a scrollable detail panel for one watch-tower entry: a server S2CWatchInfo whose type is
 * 1 (hint, a march with an intent) or 2 (track), or a PirateAnimationData. Each Init overload
 * clears Grid, reloads the row prefabs and calls SetCommonPara to derive the panel type, colour
 * scheme, texts and map unit. It then appends title, player-info, troop, resource or add-time rows
 * and has the UITable lay them out. Every frame Update refreshes the progress bar and countdown
 * label that the info row handed over, and about once a second it closes the window when the
 * remaining time truncates to zero. Start subscribes to the game's watch-tower update event so a
 * matching entry rebuilds the panel, and clicks come back by name to OnGoto and OnAddTimeBtnClick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

//探头详情页
public class WatchTowerDetail : MonoBehaviour
{
    public UIScrollView view;
    /// <summary>
    /// Parent of every row this panel creates; it is emptied on each Init and must carry a UITable,
    /// which OnEnable and both Init overloads reposition.
    /// </summary>
    public GameObject Grid;
    public UILabel AddTimeBtnLabel;
    public UISprite contrlBg;
    //公共提供的UI元素
    private const string ItemName = "DetailItem";
    /// <summary>
    /// Suffix for row names, so the first row is DetailItem100, the next DetailItem101; both Init
    /// overloads reset it to 100.
    /// </summary>
    private int index = 100;

    //窗口类型
    private int type = -1;

    /// <summary>
    /// Entry currently shown; Update swaps in the manager's latest copy with the same id and type,
    /// and the pirate branches elsewhere run only while this is null.
    /// </summary>
    private net_pb.S2CWatchInfo watch;

    /// <summary>
    /// Set by Init(PirateAnimationData); SetCommonPara, SetTrackProgressBar and AddTroopInfo test
    /// it before looking at watch, so once set it takes priority in those methods.
    /// </summary>
    private PirateAnimationData pirate;

    //这里定义公共数据
    private GameObject titlePrefab;
    /// <summary>
    /// Every prefab handle is reloaded from Prefabs/Radar on each Init, and labelPrefab and
    /// progressPrefab are set back to null when Init ends.
    /// </summary>
    private GameObject supprotPrefab;
    private GameObject labelPrefab;
    private GameObject lv5Prefab;
    private GameObject progressPrefab;
    private GameObject lv6Prefab;
    private GameObject marchTypePrefab;
    private GameObject positionPrefab;
    private GameObject addTimePrefab;
    private GameObject keyOnePrefab;
    private GameObject keyTwoPrefab;
    private GameObject valOnePrefab;
    private GameObject valTwoPrefab;
    private GameObject valTwoPrefab1;
    private GameObject atkTroopPrefab;
    private GameObject helpTroopPrefab;

    /// <summary>
    /// Watch-tower level read in Init; it picks rows: below 5 the Lv5 info row, above 5 the Lv6
    /// row, above 10 the resource row, 11 or more the troop row, and 6 or more enables countdown
    /// refresh for non-track entries.
    /// </summary>
    int level;
    /// <summary>
    /// Taken from the info row by SetTrackProgressBar or setPlayinfo; Update writes to it only when
    /// it is not null.
    /// </summary>
    private UIProgressBar bar;
    /// <summary>
    /// Title label created by AddTitle; JoinAlliance rewrites its text.
    /// </summary>
    private UILabel barLabel;
    /// <summary>
    /// Countdown label, set from the info row's ShowTime in setPlayinfo and SetTrackProgressBar and
    /// rewritten by Update.
    /// </summary>
    UILabel TimeLabel;

    private UITable test;

    /// <summary>
    /// Display strings filled by SetCommonPara before any row is built; the row builders only read
    /// them.
    /// </summary>
    private String _MarchingType;
    private String _AttackPurp;
    private String _PosName;
    private String _PosInfo;
    private String _PlayerName;
    private String _AllianceName;
    private String _OnlyPlayName;
    private String _OnlyAllianceName;

    /// <summary>
    /// Also picks the tints used by AddTitle, setPlayinfo and SetLableColor.
    /// </summary>
    private int _playInfoColor = 1;//1:red 2:green
    private String _linshiziduan;

    /// <summary>
    /// Set only by Init(S2CWatchInfo) and read by JoinAlliance; Update refreshes watch but not this
    /// field.
    /// </summary>
    private net_pb.S2CWatchInfo _watch;
    /// <summary>
    /// Map unit coordinates derived in SetCommonPara; OnGoto moves the view to them.
    /// </summary>
    WorldUnit unit;

    /// <summary>
    /// Set true by each Init and false after the auto-close, so the per-second close check runs at
    /// most once per Init.
    /// </summary>
    private bool isUpdate = false;
    private float nextUpdateTime = 0f;
    /// <summary>
    /// Seconds between close checks; nextUpdateTime is pushed forward by this amount after each
    /// check.
    /// </summary>
    private float delayUpdateTime = 1f;
    /// <summary>
    /// Remaining seconds as an int, cast at the last close check; the window closes when it equals
    /// 0.
    /// </summary>
    private int timecolseOpen = -1;

    /// <summary>
    /// Info-row component from the latest setPlayinfo call; JoinAlliance writes the player name
    /// into it.
    /// </summary>
    private WatchTowerDetailMarchTypeItem wat;

    /// <summary>
    /// Position button on the info row; its target and functionName make a click call OnGoto on
    /// this object.
    /// </summary>
    private UIButtonMessage _PosClick;

    /// <summary>
    /// Rebuilds only when both id and type match the shown entry, so updates for other entries are
    /// ignored; in pirate mode watch is null and nothing is rebuilt.
    /// </summary>
    void OnWatchTowerUpdate(net_pb.S2CWatchInfo watch)
    {
        if (this.watch != null && this.watch.id == watch.id && this.watch.type == watch.type)
        {
            Init(watch);
        }
    }

    private void OnEnable()
    {
        // Lays the rows out again when the panel is re-enabled, using the UITable on Grid.
        Grid.GetComponent<UITable>().RepositionLate();

    }

    void Start()
    {
        // Paired with the removal in OnDestroy; C# delegate removal matches on target and method,
        // so the new delegate built there removes this one.
        Game.Instance.OnUpdateWatchTowerInfoListEvt +=
            new Game.OnUpdateWatchTowerInfoListDel(OnWatchTowerUpdate);
    }

    /// <summary>
    /// Recomputes the shared strings and rewrites the player name on the info row and title; it
    /// dereferences wat and barLabel, so an Init must have built those rows first.
    /// </summary>
    void JoinAlliance()
    {
        if (_watch != null)
        {
            SetCommonPara();
            wat.playerName.text = _PlayerName;
            barLabel.text = _PlayerName;
        }
        else if (pirate != null)
        {
            SetCommonPara();
            wat.playerName.text = _PlayerName;
            barLabel.text = _PlayerName;
        }
    }

    void OnDestroy()
    {
        Game.Instance.OnUpdateWatchTowerInfoListEvt -=
            new Game.OnUpdateWatchTowerInfoListDel(OnWatchTowerUpdate);
    }

    /// <summary>
    /// Order matters here: watch must be set before SetCommonPara reads it, level must be read
    /// before SetCommonPara chooses texts by level, and SetCommonPara must run before the type
    /// checks because it sets type.
    /// </summary>
    public void Init(net_pb.S2CWatchInfo watch)
    {
        this._watch = watch;
        // Removes the rows of any earlier Init, so a rebuild from OnWatchTowerUpdate does not
        // stack duplicate rows.
        NGUITools.ClearChildren(Grid.transform);
        index = 100;
        this.watch = watch;
        isUpdate = true;
        level = Game.CityMgr.GetWatchTowerLevel();
        lv5Prefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5");
        lv6Prefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv6");
        labelPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5");
        progressPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailProgressBarItem");
        titlePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTitleItem");
        marchTypePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5");
        positionPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailPositionItem");
        supprotPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTitleItemSupport");
        keyOnePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailKeyOne");
        keyTwoPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailKeyTwo");
        valOnePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailValOne");
        valTwoPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailValTwo");
        valTwoPrefab1 = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailValTwo1");
        atkTroopPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTroopsAtk");
        helpTroopPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTroopsHelp");
        SetCommonPara();
        // Rows per type: ATK gets title, info and troops; RES gets title, info and, above level
        // 10, resources; HELP gets title and info; PRO gets title, info and troops; TRACK gets
        // title, info and the add-time button. A type matching none of these builds no rows.
        if (type == (int)WatchTowerMain.TITLE_TYPE.ATK_TYPE)
        {
            AddTitle(type);
            AddPlayInfo();
            AddTroopInfo();
        }
        else if (type == (int)WatchTowerMain.TITLE_TYPE.RES_TYPE)
        {
            AddTitle(type);
            AddPlayInfo();
            if (level > 10)
            {
                AddSupport();
            }
        }
        else if (type == (int)WatchTowerMain.TITLE_TYPE.HELP_TYPE)
        {
            AddTitle(type);
            AddPlayInfo();
        }
        else if (type == (int)WatchTowerMain.TITLE_TYPE.PRO_TYPE)
        {
            AddTitle(type);
            AddPlayInfo();
            AddTroopInfo();
        }
        else if (type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            AddTitle(type);
            AddPlayInfo();
            AddAddTimeBtn();
        }
        // Lays out the rows just added; they are created without explicit positions.
        Grid.GetComponent<UITable>().RepositionLate();
        labelPrefab = null;
        progressPrefab = null;
    }

    /// <summary>
    /// Always builds an ATK-style panel: title, info row and, from level 11, troops. It does not
    /// set watch or type, so the pirate branches apply only while watch is still null.
    /// </summary>
    public void Init(PirateAnimationData watch)
    {
        this.pirate = watch;
        NGUITools.ClearChildren(Grid.transform);
        index = 100;
        isUpdate = true;
        level = Game.CityMgr.GetWatchTowerLevel();
        lv5Prefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5");
        lv6Prefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv6");
        labelPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5");
        progressPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailProgressBarItem");
        titlePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTitleItem");
        marchTypePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5");
        positionPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailPositionItem");
        supprotPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTitleItemSupport");
        keyOnePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailKeyOne");
        keyTwoPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailKeyTwo");
        valOnePrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailValOne");
        valTwoPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailValTwo");
        valTwoPrefab1 = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailValTwo1");
        atkTroopPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTroopsAtk");
        helpTroopPrefab = GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailTroopsHelp");
        SetCommonPara();
        AddTitle((int)WatchTowerMain.TITLE_TYPE.ATK_TYPE);
        AddPlayInfo();
        AddTroopInfo();
        Grid.GetComponent<UITable>().RepositionLate();

        labelPrefab = null;
        progressPrefab = null;
    }

    /// <summary>
    /// Reads elapsed and total time from whichever source is shown, updates the bar and countdown,
    /// then runs the throttled close check.
    /// </summary>
    void Update()
    {
        double time = 0;
        double totalTime = 0;

        if (watch == null && pirate != null)
        {
            // Here time is the countdown still left, so progress is (total - left) / total: a
            // 600-second span with 150 left gives 0.75 and the label shows 150 seconds.
            time = pirate.GetCountDown();
            totalTime = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;
            if (time < totalTime)
            {
                float shajin = (float) ((totalTime - time)/totalTime);
                if (bar != null)
                {
                    bar.value = shajin;
                }

                float SetTime = (float) (time);
                TimeLabel.text = ExlDataMgr.GetText(1036) + string.Empty +
                                 DateTimeExtend.ToSmartTimeFormatString((int) SetTime);
            }
            // Returns before the close check, so Update never closes a pirate panel.
            return;
        }
        // Neither a hint nor a track means no time data, so nothing is refreshed or checked.
        if (watch.hint == null && watch.track == null)
        {
            return;
        }
        // Takes the manager's freshest copy each frame and keeps the current one if the lookup
        // returns null.
        var wti = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType(watch.id, watch.type);
        if (wti != null)
        {
            watch = wti;
        }
        // For type 1 the times come from the hint's march, otherwise from the track; in both, time
        // is elapsed, so 45 of 60 gives bar 0.75 and 15 seconds left.
        if (watch.type == 1)
        {
            time = watch.hint.march.currTime;
            totalTime = watch.hint.march.targetTime;
        }
        else
        {
            time = watch.track.time;
            totalTime = watch.track.totalTime;
        }

        // Non-track entries refresh the countdown only from level 6, matching the level at which
        // the Lv6 row with a timer is built; track entries always refresh.
        if (type != (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            if (level >= 6 && time < totalTime)
            {
                float shajin = (float) (time/totalTime);
                if (bar != null)
                {
                    bar.value = shajin;
                }

                float SetTime = (float) (totalTime - time);
                TimeLabel.text = ExlDataMgr.GetText(1036) + string.Empty +
                                 DateTimeExtend.ToSmartTimeFormatString((int) SetTime);
            }
        }
        else
        {
            if (time < totalTime)
            {
                float shajin = (float) (time/totalTime);
                if (bar != null)
                {
                    bar.value = shajin;
                }

                float SetTime = (float) (totalTime - time);
                TimeLabel.text = ExlDataMgr.GetText(1036) + " " +
                                 DateTimeExtend.ToSmartTimeFormatString((int) SetTime);
            }
        }

        // Stopping here keeps a closed panel from calling CloseWindow again.
        if (!isUpdate)
        {
            return;
        }
        // Runs at most about once per second of real time, independent of Time.timeScale.
        if (Time.realtimeSinceStartup > nextUpdateTime)
        {
            nextUpdateTime = Time.realtimeSinceStartup + delayUpdateTime;
            // The int cast truncates, so 0.7 seconds left becomes 0 and closes the window, while a
            // negative remainder (time past total) does not close it.
            timecolseOpen = (int) (totalTime - time);
            if (timecolseOpen == 0)
            {
                CloseWindow();
                isUpdate = false;
            }
        }
    }

    //绑定名称
    void SetUIDragObjectAndObjName(GameObject obj)
    {
        // Each call names a row and advances the counter, so rows are named in creation order.
        obj.name = WatchTowerDetail.ItemName + index;
        index++;
    }


    //添加标题
    void AddTitle(int type)
    {
        // Pirate title: scheme 1 tint and the pirate name looked up by id level + num * 21 (level
        // 3, num 2 gives 45), the same id used throughout this file.
        if (watch == null && pirate != null)
        {
            var obj = NGUITools.AddChild(Grid, titlePrefab);
            string titleText = WatchTowerMain.GetTitleText(type);
            var titleColor = obj.GetComponent<RadarChengColor>();
            titleColor.init(1);
            barLabel = obj.GetComponentInChildren<UILabel>();
            Color c = new Color(1f, 227f/255f, 194f/255f, 1f);
            barLabel.color = c;
            barLabel.text = ExlField_PirateData.GetPirateNameByID(pirate.PVEInfo.level + pirate.PVEInfo.num * 21);
            SetUIDragObjectAndObjName(obj);
            return;
        }
        // For server entries the title tint follows _playInfoColor and the text is _OnlyPlayName
        // for every type.
        var obj1 = NGUITools.AddChild(Grid, titlePrefab);
        string titleText1 = WatchTowerMain.GetTitleText(type);
        var titleColor1 = obj1.GetComponent<RadarChengColor>();
        titleColor1.init(_playInfoColor);
        barLabel = obj1.GetComponentInChildren<UILabel>();
        Color c1 = _playInfoColor == 1
            ? new Color(1f, 227f/255f, 194f/255f, 1f)
            : new Color(223f/255f, 1f, 194f/255f, 1f);
        barLabel.color = c1;
        if (type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            barLabel.text = _OnlyPlayName;
        }
        else
        {
            barLabel.text = _OnlyPlayName;
        }
        SetUIDragObjectAndObjName(obj1);
    }

    //测试
    private int TestInt;

    /// <summary>
    /// Finds the row's progress bar and takes the given label as TimeLabel; only the pirate branch
    /// sets the bar value at once, otherwise Update fills it on the next frame.
    /// </summary>
    void SetTrackProgressBar(GameObject go, UILabel timeLable)
    {
        if (pirate != null)
        {
            double time = pirate.GetCountDown();
            double totalTime = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;
            float shajin = (float) ((totalTime - time)/totalTime);
            bar = go.GetComponentInChildren<UIProgressBar>();
            bar.value = shajin;
            this.TimeLabel = timeLable;
            return;
        }
        // A track row is wired only when the track is present, and a time label only when one is
        // given.
        if (type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            if (watch.track != null)
            {
                bar = go.GetComponentInChildren<UIProgressBar>();
                if (timeLable != null)
                {
                    this.TimeLabel = timeLable;
                }
            }
        }
        else if (watch.hint.march != null)
        {
            bar = go.GetComponentInChildren<UIProgressBar>();
            double currentTime = watch.hint.march.targetTime - watch.hint.march.currTime;
            this.TimeLabel = timeLable;
        }
    }

    //添加玩家信息

    void AddPlayInfo()
    {
        // Pirate rows: below level 5 the Lv5 row, above 5 the Lv6 row; exactly level 5 adds no
        // info row.
        if (watch == null && pirate != null)
        {
            if (level < 5)
            {
                var obj1 = NGUITools.AddChild(Grid, lv5Prefab);
                setPlayinfo(obj1);
                SetUIDragObjectAndObjName(obj1);
            }
            else if (level > 5)
            {
                var obj2 = NGUITools.AddChild(Grid, lv6Prefab);
                setPlayinfo(obj2);
                SetUIDragObjectAndObjName(obj2);
            }
            return;
        }
        // For server entries the track type is checked first in effect: tracks always get the Lv6
        // row, others follow the same 5/6 split, so level 5 non-track entries get no info row.
        if (level < 5 && type != (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            var obj1 = NGUITools.AddChild(Grid, lv5Prefab);
            setPlayinfo(obj1);
            SetUIDragObjectAndObjName(obj1);
        }
        else if (level > 5 && type != (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            var obj2 = NGUITools.AddChild(Grid, lv6Prefab);
            setPlayinfo(obj2);
            SetUIDragObjectAndObjName(obj2);
        }
        else if (type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            //			2.8活动  点击坐标跳转到 追踪对象坐标
            var obj3 = NGUITools.AddChild(Grid, lv6Prefab);
            setPlayinfo(obj3);
            // Points the position button at this object so a click calls OnGoto by name.
            _PosClick = obj3.GetComponentInChildren<UIButtonMessage>();
            _PosClick.target = gameObject;
            _PosClick.functionName = "OnGoto";


            SetUIDragObjectAndObjName(obj3);
        }
    }

    private WatchTowerDetailMarchTypeItem _marchTypeItem;

    //添加资源
    void AddSupport()
    {
        // Fills the three resource labels from hint.march.rss by key 2, 3 and 4; any other key is
        // ignored and a missing key leaves that label as the prefab has it.
        var obj1 = NGUITools.AddChild(Grid, supprotPrefab);
        var support = obj1.GetComponentInChildren<WatchTowerDetailTitleItemSupport>();
        foreach (var rss in watch.hint.march.rss)
        {
            if (rss.key == 2)
            {
                support.URANIUM.text = "+" + rss.value.ToQianFenHaoString();
            }
            else if (rss.key == 3)
            {
                support.ELECTRIC.text = "+" + rss.value.ToQianFenHaoString();
            }
            else if (rss.key == 4)
            {
                support.OIL.text = "+" + rss.value.ToQianFenHaoString();
            }
        }
    }

    //设置玩家信息
    void setPlayinfo(GameObject go)
    {
        // Fills an info row: type and purpose texts, the countdown label, colour tints and, for
        // Lv6 or track rows, position text and progress bar; labels and sprites are reached by
        // index, so the prefab's child order must match.
        if (watch == null && pirate != null)
        {
            wat = go.GetComponent<WatchTowerDetailMarchTypeItem>();
            UILabel[] pirateLabels = go.GetComponentsInChildren<UILabel>();
            wat.marchingType.text = ExlDataMgr.GetText(1015) + ":";
            wat.attackPurp.text = ExlDataMgr.GetText(1000);
            wat.playerName.text = _PlayerName;
            TimeLabel = wat.ShowTime;
            UITexture pirateTexture = go.GetComponentInChildren<UITexture>();
            if (level < 6)
            {
                UISprite[] pirateSprites = go.GetComponentsInChildren<UISprite>();
                if (pirateSprites != null)
                {
                    Color c = new Color(1f, 6f/255f, 6f/255f, 1f);
                    // Tints only the first sprite found under the row, in GetComponentsInChildren
                    // order.
                    pirateSprites[0].color = c;
                }
            }
            _PosClick = go.GetComponentInChildren<UIButtonMessage>();
            _PosClick.target = gameObject;
            _PosClick.functionName = "OnGoto";
            wat.playerName.gameObject.SetActive(false);
            // && binds tighter than ||, so this runs for level above 5 or for the track type;
            // either way the row needs at least seven UILabels so index 6 exists.
            if (level > 5 && pirateLabels[6] != null || type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
            {
                pirateLabels[6].gameObject.SetActive(true);
                SetTrackPos(wat.posLable);
                SetTrackProgressBar(go, wat.ShowTime);
            }
            SetLableColor(pirateLabels, wat);
            return;
        }
        wat = go.GetComponent<WatchTowerDetailMarchTypeItem>();
        UILabel[] labels = go.GetComponentsInChildren<UILabel>();
        wat.marchingType.text = _MarchingType + ":";
        wat.attackPurp.text = _AttackPurp;
        TimeLabel = wat.ShowTime;
        UITexture texture = go.GetComponentInChildren<UITexture>();
        // Below level 6 on a non-track row the first sprite takes the red or green scheme;
        // otherwise the sixth sprite does and the position button is wired to OnGoto.
        if (level < 6 && type != (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            UISprite[] sprites = go.GetComponentsInChildren<UISprite>();
            if (sprites != null)
            {
                Color c1 = _playInfoColor == 1
                    ? new Color(1f, 6f/255f, 6f/255f, 1f)
                    : new Color(6f/255f, 1f, 18f/255f, 1f);
                sprites[0].color = c1;
            }
        }
        else
        {
            UISprite[] sprites1 = go.GetComponentsInChildren<UISprite>();
            if (sprites1 != null)
            {
                Color c2 = _playInfoColor == 1
                    ? new Color(1f, 6f/255f, 6f/255f, 1f)
                    : new Color(6f/255f, 1f, 18f/255f, 1f);
                if (type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
                {
                    if (watch.track != null)
                    {
                        float trackProgress = (float) watch.track.time/(float) watch.track.totalTime;
                        bar = go.GetComponent<UIProgressBar>();
                    }
                }
                else if (watch.hint.march != null)
                {
                    float marchProgress = watch.hint.march.currTime/watch.hint.march.targetTime;
                    bar = go.GetComponent<UIProgressBar>();
                }
                _PosClick = go.GetComponentInChildren<UIButtonMessage>();
                _PosClick.target = gameObject;
                _PosClick.functionName = "OnGoto";
                sprites1[5].color = c2;
            }
        }
        // The player name shows from level 6 or on a track row; otherwise it is hidden when the
        // row has more than two labels.
        if (level > 5 || type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            wat.playerName.text = _PlayerName;
        }
        else if (labels.Length > 2)
        {
            wat.playerName.gameObject.SetActive(false);
        }
        // As above, && binds first, so a track row always reaches labels[6], the position text and
        // the progress bar.
        if (level > 5 && labels[6] != null || type == (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE)
        {
            labels[6].gameObject.SetActive(true);
            SetTrackPos(wat.posLable);
            SetTrackProgressBar(go, wat.ShowTime);
        }
        // Runs last because it only tints labels that are active, so the SetActive calls above
        // decide which labels get coloured.
        SetLableColor(labels, wat);
    }

    //坐标跳转
    void OnGoto()
    {
        // Closes open world panels and both red-light alerts before moving, then centres the view
        // on unit from SetCommonPara.
        WorldUIMain.Instance.CloseAllUIPanel();
        DockRedLightAlert.CloseRedLight();
        DockRedLightTip.CloseRedLight();

        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
        //追踪跳转
        BackPanel.Close();
    }

    //设置高亮
    void SetLableColor(UILabel[] Labs, WatchTowerDetailMarchTypeItem wat)
    {
        // Tints every active label with the scheme colour, then the position label, underline and
        // time label get fixed colours; these come after the loop so they override it.
        Color c = _playInfoColor == 1
            ? new Color(1f, 227f/255f, 194f/255f, 1f)
            : new Color(223f/255f, 1f, 194f/255f, 1f);
        for (int i = 0; i < Labs.Length; i++)
        {
            if (Labs[i].gameObject.activeSelf)
            {
                Labs[i].color = c;
            }
        }
        if (wat.posLable != null)
        {
            wat.posLable.color = new Color(96f/255f, 236f/255f, 228f/255f, 1f);
        }
        if (wat.xiaHuaxian != null)
        {
            wat.xiaHuaxian.color = new Color(96f/255f, 236f/255f, 228f/255f, 1f);
        }
        if (wat.ShowTime != null)
        {
            wat.ShowTime.color = new Color(1, 1, 1, 1f);
        }
    }


    //设置追踪的位置
    void SetTrackPos(UILabel setPos)
    {
        // Shows the position string built by SetCommonPara, such as X:12 Y:34.
        setPos.text = _PosInfo;
    }

    /// <summary>
    /// Sums the counts of all entries; an empty list gives 0.
    /// </summary>
    int GetTroopCount(List<S2CWatchTroopInfo> troop)
    {
        int count = 0;
        foreach (S2CWatchTroopInfo t in troop)
        {
            count += t.count;
        }
        return count;
    }

    /// <summary>
    /// Same sum for typed troops; an empty list gives 0.
    /// </summary>
    int GetTroopsCount(List<S2CTypeTroop> troops)
    {
        int count = 0;
        foreach (S2CTypeTroop t in troops)
        {
            count += t.count;
        }
        return count;
    }

    /// <summary>
    /// Derives type, colour scheme, texts and unit from the pirate, a hint or a track; the row
    /// builders run after it and read only these fields.
    /// </summary>
    void SetCommonPara()
    {
        if (pirate != null)
        {
            _playInfoColor = 1;
            _AttackPurp = ExlDataMgr.GetText(1000);
            // Below level 6 the fixed text is used; above 5 the pirate name is formatted into it.
            if (level < 6)
            {
                _OnlyPlayName = ExlDataMgr.GetText(4304);
                    //distanceText(4304)!="攻击目标为XXX" : ExlDataMgr.GetText(4305)!="攻击目标为XXX城市"
            }
            else if (level > 5)
            {
                _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305), ExlField_PirateData.GetPirateNameByID(pirate.PVEInfo.level + pirate.PVEInfo.num * 21));
            }
            unit = World.TransformLandToUnit(pirate.PVEInfo.origin.x, pirate.PVEInfo.origin.y);
            var realPos = World.TransformUnitToViewUnit(unit.x, unit.y);
            _MarchingType = ExlDataMgr.GetText(1015);
            _PosName = ExlDataMgr.GetText(1014);
            _PosInfo = "X:" + realPos.x + " Y:" + realPos.y;
            _OnlyAllianceName = String.Empty;
            _PlayerName = ExlDataMgr.GetText(2201) + ExlField_PirateData.GetPirateNameByID(pirate.PVEInfo.level + pirate.PVEInfo.num * 21);
            return;
        }
        // With neither a pirate nor a watch all derived fields keep their earlier values.
        if (watch == null)
        {
            return;
        }
        if (watch.type == 1)
        {
            // The hint's target intent becomes the panel type that drives both the switch below
            // and the rows Init builds.
            type = watch.hint.target.intent;
            if (watch.hint != null)
            {
                //レデイアイコンタイトル等の設定
                switch (type)
                {
                    // Each intent sets a scheme (1 for attack, help and track, 2 for resources and
                    // garrison), a purpose text and, by level, a plain or owner-formatted title
                    // text.
                    case (int)WatchTowerMain.TITLE_TYPE.ATK_TYPE:
                        _playInfoColor = 1;
                        _AttackPurp = ExlDataMgr.GetText(1000);
                        if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4304); //distanceText(4304)!="攻击目标为XXX" : ExlDataMgr.GetText(4305)!="攻击目标为XXX城市"
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305), watch.hint.march.owner);
                        }
                        break;
                    case (int)WatchTowerMain.TITLE_TYPE.RES_TYPE:
                        _playInfoColor = 2;
                        _AttackPurp = ExlDataMgr.GetText(1004);
                        if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4308); //distanceText(4308)!="运送资源到XXX" :ExlDataMgr.GetText(4309)!="运送资源到XXX城市"
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4309), watch.hint.march.owner);
                        }
                        break;
                    case (int)WatchTowerMain.TITLE_TYPE.HELP_TYPE:
                        _playInfoColor = 1;
                        _AttackPurp = ExlDataMgr.GetText(1002);
                        if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4302); //distanceText(4302)!="援助XXX" : ExlDataMgr.GetText(4303)!="援助XXX城市"
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4303), watch.hint.march.owner);
                        }
                        break;
                    case (int)WatchTowerMain.TITLE_TYPE.PRO_TYPE:
                        _playInfoColor = 2;
                        _AttackPurp = ExlDataMgr.GetText(1006);
                        if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4306); //distanceText(4306)!="派遣驻守到XXX" : ExlDataMgr.GetText(4307)!="派遣驻守到XXX城市"
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4307), watch.hint.march.owner);
                        }
                        break;
                    case (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE:
                        _playInfoColor = 1;
                        _AttackPurp = ExlDataMgr.GetText(1015);
                        break;
                }
                // The march point is turned from land to unit coordinates, kept in unit for
                // OnGoto, then to view coordinates for display.
                unit = World.TransformLandToUnit(watch.hint.march.point.x, watch.hint.march.point.y);
                var realPos = World.TransformUnitToViewUnit(unit.x, unit.y);
                _MarchingType = ExlDataMgr.GetText(1015);
                _PosName = ExlDataMgr.GetText(1014);
                _PosInfo = "X:" + realPos.x + " Y:" + realPos.y;
                _OnlyAllianceName = watch.hint.troop.alliance_name;
                // Player name text is prefix text 2201 followed by the march owner.
                _PlayerName = ExlDataMgr.GetText(2201) + watch.hint.march.owner;
            }
        }
        else if (watch.type == 2)
        {
            // Track entries always use the track panel type, whatever the server sent in other
            // fields.
            type = (int)WatchTowerMain.TITLE_TYPE.TRACK_TYPE;
            unit = World.TransformLandToUnit(watch.track.point.x, watch.track.point.y);
            TestInt = unit.x;
            var realPos = World.TransformUnitToViewUnit(unit.x, unit.y);

            _MarchingType = ExlDataMgr.GetText(1015);
            _AttackPurp = ExlDataMgr.GetText(1009);
            _PosName = ExlDataMgr.GetText(1014);
            _PosInfo = "X:" + realPos.x + " Y:" + realPos.y;
            //2.8 活动  若联盟为空，则获取自己追踪对象的名字
            if (watch.track.allianceTag.Length == 0)
            {
                _OnlyPlayName = ExlDataMgr.GetText(4310) + watch.track.name;
                _PlayerName = ExlDataMgr.GetText(2201) + watch.track.name;
            }
            else
            {
                _OnlyPlayName = ExlDataMgr.GetText(2201) + "(" + watch.track.allianceTag + ")" + watch.track.name;
                _PlayerName = ExlDataMgr.GetText(2201) + "(" + watch.track.allianceTag + ")" + watch.track.name;
            }
            _OnlyAllianceName = watch.track.allianceTag;
        }
    }

    //添加兵种信息
    void AddTroopInfo()
    {//攻击
        // Pirates get a troop row only from level 11, with carrier id, level, HP and ships all
        // looked up by the same pirate id.
        if (pirate != null)
        {
            if (level >= 11)
            {
                S2CAirCraftCarrierMini airInfo = new S2CAirCraftCarrierMini();
                airInfo.infoId = ExlField_PirateData.GetCVIdByPirateId(pirate.PVEInfo.level + pirate.PVEInfo.num * 21);
                airInfo.level = ExlField_PirateData.GetCVLvByPirateId(pirate.PVEInfo.level + pirate.PVEInfo.num * 21);
                airInfo.currentHp = ExlField_PirateData.GetCVHp(pirate.PVEInfo.level + pirate.PVEInfo.num * 21);


                List<S2CGridWarShip> troopList = ExlField_PirateData.GetCVTroopList(
                    pirate.PVEInfo.level + pirate.PVEInfo.num*21);
                var obj1 = NGUITools.AddChild(Grid, atkTroopPrefab);
                obj1.GetComponent<WatchTowerDetailTroop>().Init((int) WatchTowerMain.TITLE_TYPE.ATK_TYPE, level,
                    airInfo, troopList);
                SetUIDragObjectAndObjName(obj1);
            }
            return;
        }
        // Server entries need level 11 or more and troop info; ATK uses the attack prefab, PRO the
        // help prefab, and other types add nothing.
        if (level >= 11 && watch.hint.troopInfo != null)
        {
            if (type == (int)WatchTowerMain.TITLE_TYPE.ATK_TYPE)
            {
                var obj1 = NGUITools.AddChild(Grid, atkTroopPrefab);
                obj1.GetComponent<WatchTowerDetailTroop>().Init(type, level, watch.hint.troopInfo.airCraft,
                    watch.hint.troopInfo.typeTroop);
                SetUIDragObjectAndObjName(obj1);
            }
            else if (type == (int) WatchTowerMain.TITLE_TYPE.PRO_TYPE)
            {
                var obj1 = NGUITools.AddChild(Grid, helpTroopPrefab);
                obj1.GetComponent<WatchTowerDetailTroop>().Init(type, level, watch.hint.troopInfo.airCraft,
                    watch.hint.troopInfo.typeTroop);
                SetUIDragObjectAndObjName(obj1);
            }
        }
    }

    //关闭窗口
    public void CloseWindow()
    {
        // Closes window slot 0, the slot OnAddTimeBtnClick also opens into.
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    //根据兵种类型确定兵种类型名称
    string GetTroopTypeNameByType(int type)
    {
        // Linear scan of the troop table returning the translated name of the first row whose type
        // matches, or null when none does.
        for (int i = 0; i < ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow unitType = ExlDataMgr.Troop.GetRowByIndex(i);
            int unitInt = (int) unitType.GetRowField(ExlField_Troop.TroopType);
            if (unitInt == type)
            {
                string name =
                    ExlDataMgr.GetTranslation(unitType.GetRowField(ExlField_Troop.TroopTypeName)
                        .ToString());
                return name;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the add-time row, labels it with text 4300 when the prefab has a label, and makes its
    /// button call OnAddTimeBtnClick by name.
    /// </summary>
    private void AddAddTimeBtn()
    {
        GameObject btnPrefab =
            GameAssetCache.LoadPrefab<GameObject>("Prefabs/Radar/WatchTowerDetailBtnItem");
        GameObject btn = NGUITools.AddChild(Grid, btnPrefab);



        UILabel lb = btn.GetComponentInChildren<UILabel>();
        if (lb != null)
            lb.text = ExlDataMgr.GetText(4300);



        UIButtonMessage bm = btn.GetComponentInChildren<UIButtonMessage>();
        bm.target = gameObject;
        bm.functionName = "OnAddTimeBtnClick";

        SetUIDragObjectAndObjName(btn);
    }
    //追踪延长
    void OnAddTimeBtnClick()
    {
        // Opens the item window for item 150 with OnAddTracking as the callback; a null result
        // means no window opened, so nothing else happens.
        var comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
        if (comp == null)
        {
            return;
        }
            
        var ins = (ItemSingle) comp;
        // Shows the track name alone when the alliance tag is empty, otherwise "(tag)name".
        if (watch.track.allianceTag == string.Empty||watch.track == null)
        {
            ins.InitItemSingle(150, OnAddTracking, null,
            ExlDataMgr.GetText(1082) + ":" + watch.track.name, 0, "Target");
        }
        else
        {
            ins.InitItemSingle(150, OnAddTracking, null,
                ExlDataMgr.GetText(1082) + ":(" + watch.track.allianceTag + ")" + watch.track.name, 0, "Target");
        }
    }

    /// <summary>
    /// Sends the current track's role id, point, name, country and alliance data back to the server
    /// to extend tracking.
    /// </summary>
    void OnAddTracking(System.Object data)
    {
        GameSendMsg.C2SAddTracking(watch.track.trackRoleId, watch.track.point, watch.track.name,
            watch.track.countryId, watch.track.allianceName, watch.track.allianceTag);
    }
}
