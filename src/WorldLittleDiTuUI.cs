/*
 * Shows a scaled-down world map with a pooled icon for each point of interest: the player's city,
 * bookmarks, tracked watch-tower targets, alliance members, the alliance tower, the wonder and
 * each smaller wonder building. World unit coordinates become pixels and then mini-map coordinates
 * through ToLittleDiTuVector, and ToWorldVector reverses this when a mark or the map is clicked so
 * the world camera can move there. Start opens a loading indicator; SetBiaoJiItems closes it and
 * rebuilds every mark, either at once or when a game event fires. Clicks and Close play tweens
 * whose finish callbacks are looked up by method name, and the panel then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldLittleDiTuUI : ComponentBase
{
    /// <summary>
    /// Moved by UpdatePosByWorldView between _WorldViewPos and _WorldNoViewPos.
    /// </summary>
    public GameObject _ParentAll;
    //标记的父节点
    public GameObject _BiaoJiParent;
    //自己的位置的父节点
    public GameObject _MousePosition;
    /// <summary>
    /// Parent for each Detail instance that ClickDetail creates.
    /// </summary>
    public GameObject _DetailParent;
    /// <summary>
    /// Kept active exactly when ShowResMap is false, in Awake and in ClickResMapBtn.
    /// </summary>
    public GameObject _Jinzhi;
    public GameObject _ResMap;

    /// <summary>
    /// Each fade is rewound and replayed every time PlayShowResMap shows the resource map.
    /// </summary>
    public TweenAlpha[] ResMapDetails;

    #region 深度
    //自己
    public const int YourselfDepth = 1400;
    public const string YourselfSprite = "XDT-home";
    //追踪
    public const int TrackDepth = 1300;
    public const string TrackSprite = "XDT-zhuizong";
    //敌对
    public const int HostileDepth = 1200;
    public const string HostileSprite = "XDT-diduide";
    //收藏
    public const int FavoriteDepth = 1100;
    public const string FavoriteSprite = "XDT-xiaide";
    //友好
    public const int FriendDepth = 1000;
    public const string FriendSprite = "XDT-youhaode";
    //联盟盟主
    public const int AllianceOwnerDepth = 900;
    public const string AllianceTower = "XDT-fangbaozhongxin";
    public const int AllianceTowerDepth = 800;
    public const string AllianceOwner = "XDT-leader";
    //联盟盟友
    public const int AllianceFriendDepth = 700;
    public const string AllianceFriend = "XDT-zhanyou";
    //碰撞体
    public const int YourselfColliderDepth = 600;

    public const string QijiSpr = "XDT-qiji";
    public const int Qijidepth = 500;

    public const string XiaoQijiSpr = "XDT-xiaoqiji";
    public const int XiaoQijidepth = 500;
    #endregion
    #region 其它

    private GameObject MarkIconGameObject;
    private GameObject Detail;
    private UICamera _UICamera;
    public UITexture _BackTexture;
    /// <summary>
    /// Applied to each mark sprite after MakePixelPerfect has reset its size.
    /// </summary>
    private Vector3 SmallerScale = new Vector3(0.7f, 0.7f, 0.7f);
    #endregion

    #region Data
    /// <summary>
    /// Pool of mark components that never shrinks; GetFreeMark reuses inactive entries before
    /// creating new ones.
    /// </summary>
    private List<WorldLittleData> _MarkList = new List<WorldLittleData>();

    private static Vector3 _WorldViewPos = new Vector3(0, 0, 0);
    private static Vector3 _WorldNoViewPos = new Vector3(0, 132, 0);
    /// <summary>
    /// Static, so the resource-map state survives the panel being destroyed and is restored by
    /// Awake and Start when it reopens.
    /// </summary>
    private static bool ShowResMap = false;
    public TweenAlpha TA;
    public TweenScale PanelTS;
    public TweenPosition PanelTP;

    /// <summary>
    /// Set in Awake and cleared in Destroy.
    /// </summary>
    public static WorldLittleDiTuUI Instance;

    /// <summary>
    /// True while the move-and-shrink tween runs, so ClickResMapBtn ignores clicks until
    /// PlayShowResMap clears it.
    /// </summary>
    private bool IsShowResMap;
    /// <summary>
    /// Mark most recently clicked through OnClickMark.
    /// </summary>
    private WorldLittleData data;
    #endregion
    #region unity
    void Awake()
    {
        Instance = this;
        // The detail prefab is loaded once here and instantiated on each ClickDetail.
        Detail = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuUIDetail") as GameObject; 
        _Jinzhi.SetActive(!ShowResMap);
    }
    void OnEnable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            // Close is pushed for the back button here and popped in OnDisable, so the two must
            // stay paired.
            Game.AndroidBackBtnMgr.PushUI(this, Close);
        }
        // Each handler below rebuilds the marks; they are removed in OnDisable so a disabled or
        // destroyed panel is not called.
        Singleton<Game>.Instance.BookMarkInfoEvt += UpdateMarkItems;
        Singleton<Game>.Instance.OnReloadWatchTowerEvt += SetBiaoJiItems;
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
    }

    void OnDisable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
        Singleton<Game>.Instance.BookMarkInfoEvt -= UpdateMarkItems;
        Singleton<Game>.Instance.OnReloadWatchTowerEvt -= SetBiaoJiItems;
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
    }
    /// <summary>
    /// The payload is ignored and every mark is rebuilt from the managers.
    /// </summary>
    void OnWatchTowerUpdate(net_pb.S2CWatchInfo watch)
    {
        SetBiaoJiItems();
    }
    void Start()
    {
        SetCurrentPosition();
        // Closed by SetBiaoJiItems, which runs either in this method or later when the bookmark
        // reply raises BookMarkInfoEvt.
        LittleLoading.Open(10);
        // Until bookmarks are initialised a request is sent and marks wait for UpdateMarkItems;
        // otherwise they are built now.
        if (Game.BookMarkMgr.hasInit == false)
            GameSendMsg.C2SBookMarkInfo();
        else
        {
            SetBiaoJiItems();
        }
        JudgeShowResMap();
    }

    private void JudgeShowResMap()
    {
        _ResMap.SetActive(ShowResMap);
    }

    /// <summary>
    /// With the default (0, 0) the marker goes to the player's current unit and the map is
    /// recentred; any other pair is taken as world pixels and only the marker moves, so a real
    /// pixel position of (0, 0) also takes the first branch.
    /// </summary>
    private void SetCurrentPosition(int x = 0, int y = 0)
    {
        if (x == 0 && y == 0)
        {
            WorldUnit unit = World.TransformUnitToPixel(World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());

            _MousePosition.transform.localPosition = ToLittleDiTuVector(new Vector3(unit.x, unit.y, 0));
            // Dragging is switched off while _BiaoJiParent is moved so the drag does not fight the
            // new position.
            UIDragMove uidm = _BiaoJiParent.GetComponent<UIDragMove>();
            if (uidm != null)
            {
                uidm.enabled = false;
                // The parent is set to the negated marker position to centre it, with y clamped: a
                // marker at (40, 250) puts the parent at (-40, -185), and one at (40, -220) puts
                // it at (-40, 197).
                if (_MousePosition.transform.localPosition.y > 185)
                {
                    _BiaoJiParent.transform.localPosition = new Vector3(-_MousePosition.transform.localPosition.x, -185, 0);
                }
                else if (_MousePosition.transform.localPosition.y < -197)
                {
                    _BiaoJiParent.transform.localPosition = new Vector3(-_MousePosition.transform.localPosition.x, 197, 0);
                }
                else
                    _BiaoJiParent.transform.localPosition = new Vector3(-_MousePosition.transform.localPosition.x, -_MousePosition.transform.localPosition.y, 0);
                uidm.enabled = true;
            }
        }

        else
        {
            // No recentring here, so the marker can end up outside the visible area.
            _MousePosition.transform.localPosition = ToLittleDiTuVector(new Vector3(x, y, 0));
        }

    }

    void Update()
    {


    }

    #endregion

    /// <summary>
    /// The list argument is ignored; SetBiaoJiItems reads Game.BookMarkMgr directly.
    /// </summary>
    void UpdateMarkItems(List<net_pb.S2CBookMarkInfo> bookMarkInfoList)
    {

        SetBiaoJiItems();

    }

    /// <summary>
    /// Hides every pooled mark, then reactivates one per item in this order: self, bookmarks, watch
    /// tracks, alliance members, alliance tower, the wonder and each smaller wonder building.
    /// </summary>
    private void SetBiaoJiItems()
    {
        LittleLoading.Close();
        SetMarkListVis(false);
        //Position
        WorldUnit currentUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        string currentName = Singleton<Game>.Instance.ClientRoleInfo.city_name;
        // Alliance members get an "(alliance name)" prefix on their city name.
        if (Game.AlliancesMgr.AllianceInfo.id > 0)
        {
            currentName = "(" + Game.AlliancesMgr.AllianceInfo.name + ")" + currentName;
        }
        string MarkIconSpriteName = Singleton<Game>.Instance.ClientRoleInfo.avatar;
        string MarkIconName = "Textures/HeadIcons/" + MarkIconSpriteName;

        CreateMark((int)BookType.ME, currentUnit.x, currentUnit.y, currentName, MarkIconName);

        //Book list
        if (Game.BookMarkMgr.bookMarkInfoList != null)
            foreach (net_pb.S2CBookMarkInfo info in Game.BookMarkMgr.bookMarkInfoList)
            {
                if (info == null)
                    continue;
                //Position
                string name = info.name;
                //Icon
                MarkIconName = string.Empty;
                // Types 1, 2 and 3 get an icon path and any other type gets an empty one; the type
                // itself goes to CreateMark, which drops type 0.
                if (info.type == 1)
                {
                    MarkIconName = "Textures/CommonIcons/Favorite";
                }
                else if (info.type == 2)
                {
                    MarkIconName = "Textures/CommonIcons/Friend";
                }
                else if (info.type == 3)
                {
                    MarkIconName = "Textures/CommonIcons/Enemy";
                }
                // The stored bookmark point is passed as it is, without the land-to-unit
                // conversion used for the other sources.
                CreateMark(info.type, info.point.x, info.point.y, name, MarkIconName);
            }


        //WatchTower
        if (Game.MyMarchListMgr.WatchTowerInfoList != null)
            foreach (net_pb.S2CWatchInfo info in Game.MyMarchListMgr.WatchTowerInfoList)
            {
                if (info == null)
                    continue;
                // Watch entries without a track have no position and are skipped.
                if (info.track == null)
                    continue;
                //Position
                currentUnit = World.TransformLandToUnit(info.track.point.x, info.track.point.y);
                string name = info.track.name;
                if (!string.IsNullOrEmpty(info.track.allianceName))
                {
                    name = "(" + info.track.allianceName + ")" + info.track.name;
                }
                CreateMark((int)BookType.WATCH, currentUnit.x, currentUnit.y, name, MarkIconName);
            }


        //Alliance
        if (Game.AlliancesMgr.AllianceState)
        {
            foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                // The player's own entry is skipped because the ME mark already covers it.
                if (member.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    continue;
                //Position
                currentUnit = World.TransformLandToUnit(member.point.x, member.point.y);
                string name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + member.role_name;
                // The leader rank gets a PEER mark and every other member an ALLY mark.
                if (member.rank == (int)ALLIANCEJOB.MENGZHU)
                {
                    CreateMark((int)BookType.PEER, currentUnit.x, currentUnit.y, name, MarkIconName);
                }
                else
                {
                    CreateMark((int)BookType.ALLY, currentUnit.x, currentUnit.y, name, MarkIconName);
                }
            }

            // The tower mark is added only when the alliance has a tower point.
            if (Game.AlliancesMgr.AllianceInfo.towerPoint != null)
            {
                currentUnit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
                string name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + ExlDataMgr.GetText(3965);
                CreateMark((int)BookType.TOWER, currentUnit.x, currentUnit.y, name, MarkIconName);
            }
        }

        //奇迹
        string currentNameQiji = ExlDataMgr.GetText(179);
        // World.QijiPositionUnit is already in unit coordinates, so no conversion is applied.
        CreateMark((int)BookType.QIJI, World.QijiPositionUnit.x, World.QijiPositionUnit.y, currentNameQiji, MarkIconName);

        //奇迹建筑
        int build_id = 0;
        for (int i = 0; i < Game.MiracleMgr.MinWoderList.Count; i++)
        {
            build_id = Game.MiracleMgr.MinWoderList[i].wonderId;
            var item = ExlDataMgr.WorldBuilding.GetRowById(build_id);
            // When no table row exists, the label keeps the previous value: the wonder text or the
            // last building name.
            if (item != null)
            {
                currentNameQiji = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString());
            }
            currentUnit = World.TransformLandToUnit(Game.MiracleMgr.MinWoderList[i].wonderPoint.x, Game.MiracleMgr.MinWoderList[i].wonderPoint.y);
            CreateMark((int)BookType.XIAO_QIJI, currentUnit.x, currentUnit.y, currentNameQiji, MarkIconName);
        }

    }



    /// <summary>
    /// Type 0 is dropped. Otherwise a pooled mark gets its label, icon path and integer point, is
    /// placed on the mini-map and routes clicks to OnClickMark. Its sprite and depths then depend
    /// on the type, and types outside the switch keep whatever the pooled object had.
    /// </summary>
    private void CreateMark(int type, float x, float y, string name, string icon)
    {
        if (type == 0)
        {
            return;
        }
        WorldLittleData data = GetFreeMark();
        if (data != null)
        {
            data.name = name;
            data.iconPath = icon;
            data.point = new net_pb.PBPoint();
            data.point.x = (int)x;
            data.point.y = (int)y;
        }
        SetGameObject((int)x, (int)y);
        WorldUnit point = World.TransformUnitToPixel((int)x, (int)y);
        // Units become pixels, and pixels become mini-map space by dividing by 128 and subtracting
        // 512: pixel (70400, 60928) becomes (38, -36).
        data.gameObject.transform.localPosition = ToLittleDiTuVector(new Vector3(point.x, point.y, 0));

        UIButtonMessage uibm = data.gameObject.GetComponent<UIButtonMessage>();
        // UIButtonMessage calls OnClickMark on this object by name, so renaming that method breaks
        // the click.
        uibm.target = gameObject;
        uibm.functionName = "OnClickMark";
        UISprite sprite = data.gameObject.GetComponentInChildren<UISprite>();
        UIWidget g = data.gameObject.GetComponent<UIWidget>();
        switch (type)
        {
            case (int)BookType.FAVORITE:
                sprite.spriteName = FavoriteSprite;
                sprite.depth = FavoriteDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = FavoriteDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.FRIEND:
                sprite.spriteName = FriendSprite;
                sprite.depth = FriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = FriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.ENEMY:
                sprite.spriteName = HostileSprite;
                sprite.depth = HostileDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = HostileDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.ME://自己
                sprite.spriteName = YourselfSprite;
                sprite.depth = YourselfDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                // The sprite uses YourselfDepth while the widget uses the lower
                // YourselfColliderDepth.
                g.depth = YourselfColliderDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.WATCH://追踪
                sprite.spriteName = TrackSprite;
                sprite.depth = TrackDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = TrackDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.PEER://联盟 盟主
                sprite.spriteName = AllianceOwner;
                sprite.depth = AllianceOwnerDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = AllianceOwnerDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.ALLY://联盟 盟友
                sprite.spriteName = AllianceFriend;
                sprite.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.TOWER://联盟  旗子
                sprite.spriteName = AllianceTower;
                // The tower shares the ally base depth rather than using AllianceTowerDepth.
                sprite.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.QIJI://奇迹迷宫入口
                sprite.spriteName = QijiSpr;
                sprite.depth = Qijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = Qijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
            case (int)BookType.XIAO_QIJI:
                sprite.spriteName = XiaoQijiSpr;
                // The smaller wonder uses Qijidepth, which has the same value as XiaoQijidepth.
                sprite.depth =  Qijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
                g.depth = Qijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);

                break;
        }
        GameDebug.Log(sprite.spriteName, "MyDebug=");
        // MakePixelPerfect sets the sprite to its native size before the 0.7 scale is applied.
        sprite.MakePixelPerfect();
        sprite.gameObject.transform.localScale = SmallerScale;


    }

    private void SetGameObject(int x, int y)
    {

    }

    #region 转换坐标
    /// <summary>
    /// Pixel 65536 maps to 0 and pixel 0 maps to -512; z is always zeroed.
    /// </summary>
    public Vector3 ToLittleDiTuVector(Vector3 vect)
    {
        vect.x = vect.x / 128f - 512f;
        vect.y = vect.y / 128f - 512f;
        vect.z = 0;
        return vect;
    }

    /// <summary>
    /// Exact inverse of ToLittleDiTuVector: local 0 maps back to pixel 65536.
    /// </summary>
    public Vector3 ToWorldVector(Vector3 vect)
    {
        vect.x = (vect.x + 512f) * 128f;
        vect.y = (vect.y + 512f) * 128f;
        vect.z = 0;
        return vect;
    }
    #endregion region

    private WorldLittleData GetFreeMark()
    {
        if (MarkIconGameObject == null)
        {
            // The mark prefab is loaded lazily on first use and kept afterwards.
            MarkIconGameObject = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuMarkSpriteUI") as GameObject;
        }
        // The first inactive entry is reactivated and returned; new marks are children of
        // _BiaoJiParent so they move when it is recentred or dragged.
        foreach (WorldLittleData data in _MarkList)
        {
            if (data != null && !data.gameObject.activeSelf)
            {
                data.gameObject.SetActive(true);
                return data;
            }
        }
        GameObject newobj = NGUITools.AddChild(_BiaoJiParent, MarkIconGameObject);
        // This relies on the prefab carrying a WorldLittleData component.
        WorldLittleData ne = newobj.GetComponent<WorldLittleData>();
        _MarkList.Add(ne);
        return ne;
    }

    private void SetMarkListVis(bool vis)
    {
        foreach (WorldLittleData data in _MarkList)
        {
            if (data != null)
            {
                // Only entries whose state differs are toggled.
                if (data.gameObject.activeSelf != vis)
                {
                    data.gameObject.SetActive(vis);
                }
            }
        }
    }

    public void UpdatePosByWorldView(bool worldView)
    {
        if (_ParentAll == null)
        {
            return;
        }
        if (worldView)
        {
            _ParentAll.transform.localPosition = _WorldViewPos;
        }
        else
        {
            _ParentAll.transform.localPosition = _WorldNoViewPos;
        }
    }

    private void OnClickClose()
    {
        // The queue timer is shown again only when it exists and the world UI view is active.
        if (WorldUIMain.Instance.Queuetime != null)
        {
            if (WorldUIMain.Instance.isWorldUIView == true)
            {
                WorldUIMain.Instance.Queuetime.gameObject.SetActive(true);
            }
            
        }
    }

    #region UI event
    public void ClickBigWorld()
    {
        Singleton<MessageTotalMgr>.Instance.PushMessage(-127014, false, new object[0]);
    }

    public void ClickDetail()
    {
        // Each click adds another detail instance, which closes itself.
        NGUITools.AddChild(_DetailParent, Detail);
    }

    public void ClickResMapBtn()
    {
        // Clicks are ignored while the show tween runs. Showing goes through a tween, while hiding
        // happens at once.
        if (IsShowResMap)
        {
            return;
        }
        ShowResMap = !ShowResMap;
        _Jinzhi.SetActive(!ShowResMap);
        if (ShowResMap)
        {
            PrepareForShowResMap();
        }
        else
        {
            _ResMap.SetActive(false);
        }
    }

    private void PrepareForShowResMap()
    {
        IsShowResMap = true;
        //移动+缩小
        PanelTP.from = PanelTP.gameObject.transform.localPosition;
        PanelTS.from = PanelTS.gameObject.transform.localScale;
        PanelTP.to = Vector3.zero;
        PanelTS.to = new Vector3(0.9f, 0.9f, 0.9f);
        PanelTP.ResetToBeginning();
        PanelTS.ResetToBeginning();
        // PlayShowResMap is called by name when the scale tween finishes, so its name must not
        // change.
        PanelTS.callWhenFinished = "PlayShowResMap";
        PanelTS.eventReceiver = gameObject;
        PanelTP.PlayForward();
        PanelTS.PlayForward();
    }

    private void PlayShowResMap()
    {
        // Clears the guard that ClickResMapBtn checks, then reveals the map and replays each fade
        // from its start.
        IsShowResMap = false;
        _ResMap.SetActive(true);
        for (int i = 0; i < ResMapDetails.Length; i++)
        {
            ResMapDetails[i].ResetToBeginning();
            ResMapDetails[i].PlayForward();
        }
    }

    public void Close()
    {

        // An enabled fade means a close is already running, so a second call returns.
        if (TA.enabled)
        {
            return;
        }
        World.Instance.ScaleBigger();
        TA.from = 1;
        TA.to = 0;
        // Destroy is called by name when the fade from 1 to 0 finishes.
        TA.callWhenFinished = "Destroy";
        TA.eventReceiver = gameObject;
        TA.ResetToBeginning();
        TA.PlayForward();
    }

    /// <summary>
    /// Clears the singleton and closes the back panel. The inner call has an argument, so it
    /// resolves to the inherited object-destroying Destroy and not to this method.
    /// </summary>
    public void Destroy()
    {
        Instance = null;
        BackPanel.Close();
        Destroy(gameObject);
    }

    /// <summary>
    /// The argument is expected to be the clicked mark object. A close is scheduled half a second
    /// after the back panel opens, even when the argument is not a GameObject.
    /// </summary>
    void OnClickMark(object param)
    {
        if (TA.enabled)
        {
            return;
        }
        BackPanel.Open();
        this.Invoke("Close", 0.5f);
        GameObject go = param as GameObject;
        if (go == null)
        {
            return;
        }
        data = go.GetComponent<WorldLittleData>();
        if (data == null)
        {
            // Objects without WorldLittleData are navigated by their mini-map position instead.
            OnClickMarkCallBack(go);
            return;
        }


        // The camera moves to the mark's unit, and the marker is set from that unit's pixel
        // position through the non-zero branch of SetCurrentPosition.
        World.Instance.GotoPositionByUnit(data.point.x, data.point.y, false, false, 0.3f);

        WorldUnit CurrentUnitPosition = World.TransformUnitToPixel(data.point.x, data.point.y);
        SetCurrentPosition(CurrentUnitPosition.x, CurrentUnitPosition.y);

        WorldLandData land = World.Instance.GetWorldLandData(data.point.x, data.point.y);
        // The blink is shown only when the land and its object are loaded.
        if (land != null && land.worldLandObj != null)
        {
            land.worldLandObj.SetBlinkEffect(data.point.x, data.point.y);
        }
        // Position-dependent world objects and the water are refreshed after the camera moves.
        WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
    }

    void OnClickMarkCallBack(object param)
    {
        GameObject go = param as GameObject;
        if (go == null)
        {
            return;
        }
        // The object's local mini-map position is converted back to world pixels for the camera
        // move.
        Vector3 pixelPos = ToWorldVector(go.transform.localPosition);
        World.Instance.GotoPixelPosition(pixelPos.x, pixelPos.y, true, false, false, false, 0.3f);
        WorldUnit unit = World.TransformPixelToLand((int)pixelPos.x, (int)pixelPos.y);
        WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
    }

    void OnClickTouch()
    {

        if (TA.enabled)
        {
            return;
        }
        BackPanel.Open();
        this.Invoke("Close", 0.5f);
        // The UI camera is looked up on the first click and cached.
        if (_UICamera == null)
        {
            _UICamera = UICamera.FindCameraForLayer(gameObject.layer);
        }
        Vector3 mouse = Input.mousePosition;
        mouse.z = 0;
        Vector3 clickPos = _UICamera.GetComponent<Camera>().ScreenToWorldPoint(mouse);
        // The marker is placed at the clicked point in world space, and its local position is then
        // converted with ToWorldVector into world pixels.
        _MousePosition.transform.position = clickPos;
        Vector3 pixelPos = ToWorldVector(_MousePosition.transform.localPosition);
        World.Instance.GotoPixelPosition(pixelPos.x, pixelPos.y, true, false, false, false, 0.3f);
        WorldUnit unit = World.TransformPixelToLand((int)pixelPos.x, (int)pixelPos.y);
        WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
    }

    #endregion
}
