using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// The world map: its coordinate systems, its tiles and the camera over them.
///
/// Four coordinate systems are used:
/// - land: the server's points (PBPoint). Rows are numbered downward and every other row is shifted
///   by half a tile, so a land column is two unit columns wide.
/// - unit: the client's cells, x 0..1024 and y 0..2048. Same rows as land; x counts half tiles, so
///   x = 2 * land x + (1 on odd rows). Tiles are the cells whose x and y have the same parity, and
///   the diamond neighbours of (x, y) are (x +- 1, y +- 1). WorldLandData.xIndex/yIndex are units.
/// - view unit: what the player reads and types (bookmarks, search, mail): the unit cell itself.
/// - pixel: local position under the map root, 128 pixels per unit column and 64 per row, rows
///   growing upward: pixel (x * 128, (2048 - y) * 64). The map is 131072 pixels each way, and the
///   wonder at unit (513, 1025) lies at pixel (65664, 65472).
/// </summary>
public class World : MonoBehaviour
{
    public const int UnitWidth = 1024;
    public const int UnitHeight = 2048;
    public const int PixelPerUnitX = 128;
    public const int PixelPerUnitY = 64;

    private static World _Instance = null;

    public static World Instance
    {
        get
        {
            return _Instance;
        }
    }

    /// <summary>
    /// Unit cell of the great wonder.
    /// </summary>
    public static WorldUnit QijiPositionUnit = new WorldUnit(WorldMarchMgr.XX, WorldMarchMgr.YY);

    /// <summary>
    /// Map root. It is moved opposite to the camera target, so its negated local position is the
    /// pixel at the screen centre.
    /// </summary>
    public GameObject ColliderObj = null;

    /// <summary>
    /// Parent of the tiles' land objects.
    /// </summary>
    public GameObject LandParent = null;

    /// <summary>
    /// Parent of the name plates of the tiles and of the popups placed on the map.
    /// </summary>
    public GameObject WorldNameParent = null;

    /// <summary>
    /// Parents of the march lines and of the march animations.
    /// </summary>
    public GameObject LineParent = null;
    public GameObject AnimationParent = null;

    public Camera WorldCamera = null;

    public AudioClip MarchSound = null;
    public AudioClip MarchBackSound = null;

    /// <summary>
    /// Half size of the block of tiles laid out around the screen centre, in unit columns and rows.
    /// </summary>
    public int DisplayRangeX = 8;
    public int DisplayRangeY = 16;

    public float ScaleRange = 1f;

    /// <summary>
    /// Tile the info popup is open on.
    /// </summary>
    public WorldLandData data = null;

    public int ServerId = 0;

    public long KingRoleId = 0;

    private Dictionary<int, WorldLandData> _LandDatas = new Dictionary<int, WorldLandData>();
    private List<WorldLandObj> _FreeLandObjs = new List<WorldLandObj>();
    private List<WorldLandData> _DisplayLands = new List<WorldLandData>();
    private List<WorldLandName> _LandNames = new List<WorldLandName>();
    private Dictionary<int, WorldMarchMgr> _MarchMgrs = new Dictionary<int, WorldMarchMgr>();

    private WorldResInfo _WorldResInfo = null;
    private UIDragMove _UIDragMove = null;

    private int _DisplayCenterX = -1;
    private int _DisplayCenterY = -1;
    private int _RequestX = -10000;
    private int _RequestY = -10000;

    private bool _Moving = false;
    private Vector3 _MoveFrom;
    private Vector3 _MoveTo;
    private float _MoveTime = 0f;
    private float _MoveTotalTime = 0f;
    private WorldUnit _EffectUnit = null;
    private bool _SendToGetRes = false;

    private float _CameraScale = 0f;
    private bool _ViewBigger = false;
    private float _CountDown = 0f;
    private float _CountDownRange = 0.5f;

    #region 坐标转换

    public static WorldUnit TransformLandToUnit(int x, int y)
    {
        int ux = x * 2 + (y & 1);
        int uy = y;
        return new WorldUnit(ux, uy, x, y, ux * PixelPerUnitX, (UnitHeight - uy) * PixelPerUnitY, ux, uy);
    }

    public static WorldUnit TransformUnitToLand(int x, int y)
    {
        int lx = (x - (y & 1)) / 2;
        int ly = y;
        return new WorldUnit(lx, ly, lx, ly, x * PixelPerUnitX, (UnitHeight - y) * PixelPerUnitY, x, y);
    }

    public static WorldUnit TransformUnitToPixel(int x, int y)
    {
        WorldUnit land = TransformUnitToLand(x, y);
        return new WorldUnit(land.Pixelx, land.Pixely, land.Landx, land.Landy, land.Pixelx, land.Pixely, x, y);
    }

    /// <summary>
    /// Snaps a pixel to the nearest tile: the position is turned onto the two diagonals of the tile
    /// grid, rounded, and turned back.
    /// </summary>
    public static WorldUnit TransfromPixelToUnit(float x, float y)
    {
        float xx = x / (PixelPerUnitX * 2f);
        float yy = y / (PixelPerUnitY * 2f);
        int sum = Mathf.RoundToInt(xx + yy);
        int cut = Mathf.RoundToInt(xx - yy);
        int ux = sum + cut;
        int uy = UnitHeight - (sum - cut);
        WorldUnit land = TransformUnitToLand(ux, uy);
        return new WorldUnit(ux, uy, land.Landx, land.Landy, land.Pixelx, land.Pixely, ux, uy);
    }

    public static WorldUnit TransformLandToPixel(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        return new WorldUnit(unit.Pixelx, unit.Pixely, x, y, unit.Pixelx, unit.Pixely, unit.x, unit.y);
    }

    public static WorldUnit TransformPixelToLand(int x, int y)
    {
        WorldUnit unit = TransfromPixelToUnit(x, y);
        return new WorldUnit(unit.Landx, unit.Landy, unit.Landx, unit.Landy, unit.Pixelx, unit.Pixely, unit.x, unit.y);
    }

    public static WorldUnit TransformUnitToViewUnit(int x, int y)
    {
        WorldUnit land = TransformUnitToLand(x, y);
        return new WorldUnit(x, y, land.Landx, land.Landy, land.Pixelx, land.Pixely, x, y);
    }

    public static WorldUnit TransformViewUnitToUnit(int x, int y)
    {
        WorldUnit land = TransformUnitToLand(x, y);
        return new WorldUnit(x, y, land.Landx, land.Landy, land.Pixelx, land.Pixely, x, y);
    }

    public static WorldUnit TransformLandToViewUnit(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        return TransformUnitToViewUnit(unit.x, unit.y);
    }

    /// <summary>
    /// Straight-line distance, truncated, in the units of the points given (units or pixels).
    /// </summary>
    public static int GetDistance(int x1, int y1, int x2, int y2)
    {
        float dx = x1 - x2;
        float dy = y1 - y2;
        return (int)Mathf.Sqrt(dx * dx + dy * dy);
    }

    #endregion

    void Awake()
    {
        _Instance = this;
        ServerId = Game.Instance._ServerID;
        if (ColliderObj == null)
        {
            ColliderObj = gameObject;
        }
        if (WorldCamera != null)
        {
            _CameraScale = WorldCamera.orthographicSize;
        }
    }

    void Start()
    {
        // the pirate bases' levels are drawn for the city's carrier base (PirateRnd)
        Game.PirateMgr.InitStrongHoldLevel();
        // the first entry into the world shows the player's city, where GotoMyPosition takes the map
        PBPoint city = Singleton<Game>.Instance.ClientRoleInfo.point;
        WorldUnit pixel = TransformLandToPixel(city.x, city.y);
        ColliderObj.transform.localPosition = new Vector3(-pixel.x, -pixel.y, ColliderObj.transform.localPosition.z);
        Game.Instance.S2CWorldKingIDEvt += OnWorldKingID;
        Game.Instance.S2CPlayerMarchChangeEvt += OnPlayerMarchChange;
        Game.Instance.S2CWorldLandResDataEvt += OnLandResChange;
        Game.Instance.S2CWorldLandResInfoEvt += SetLandRss;
        Game.Instance.S2CLandResChangeEvt += SetLandRss;
    }

    void OnDestroy()
    {
        Game.Instance.S2CWorldKingIDEvt -= OnWorldKingID;
        Game.Instance.S2CPlayerMarchChangeEvt -= OnPlayerMarchChange;
        Game.Instance.S2CWorldLandResDataEvt -= OnLandResChange;
        Game.Instance.S2CWorldLandResInfoEvt -= SetLandRss;
        Game.Instance.S2CLandResChangeEvt -= SetLandRss;
        if (_Instance == this)
        {
            _Instance = null;
        }
    }

    void OnWorldKingID(long KingID)
    {
        KingRoleId = KingID;
    }

    void Update()
    {
        if (_Moving)
        {
            _MoveTime += RealTime.deltaTime;
            float t = _MoveTotalTime <= 0f ? 1f : Mathf.Clamp01(_MoveTime / _MoveTotalTime);
            ColliderObj.transform.localPosition = Vector3.Lerp(_MoveFrom, _MoveTo, t);
            if (t >= 1f)
            {
                _Moving = false;
                OnMoveEnd();
            }
        }

        if (WorldCamera != null && _CountDown > 0)
        {
            _CountDown -= RealTime.deltaTime;
            if (_ViewBigger)
            {
                if (WorldCamera.orthographicSize > _CameraScale)
                {
                    WorldCamera.orthographicSize = WorldCamera.orthographicSize - ScaleRange * RealTime.deltaTime;
                }
            }
            else if (WorldCamera.orthographicSize < _CameraScale + _CountDownRange * ScaleRange)
            {
                WorldCamera.orthographicSize = WorldCamera.orthographicSize + ScaleRange * RealTime.deltaTime;
            }
            if (_CountDown <= 0 && _ViewBigger)
            {
                WorldCamera.orthographicSize = _CameraScale;
            }
        }

        if (WorldUIMain.Instance != null && !WorldUIMain.Instance.isInWorld)
        {
            // Out of the world (C2SQuitWorld) what was asked for goes stale: entering it again asks anew.
            _RequestX = -10000;
            _RequestY = -10000;
        }
        else if (gameObject.activeInHierarchy && (GetCurrentUnitX() != _DisplayCenterX || GetCurrentUnitY() != _DisplayCenterY))
        {
            DisplayWorld();
        }
    }

    #region 地块

    static int LandKey(int x, int y)
    {
        return x * (UnitHeight + 1) + y;
    }

    /// <summary>
    /// The tile at a unit cell, made on first use from the loaded land layout; null off the map.
    /// </summary>
    public WorldLandData GetWorldLandData(int x, int y)
    {
        if (x < 0 || y < 0 || x > UnitWidth || y > UnitHeight)
        {
            return null;
        }
        WorldLandData land = null;
        if (!_LandDatas.TryGetValue(LandKey(x, y), out land))
        {
            land = new WorldLandData();
            land.xIndex = x;
            land.yIndex = y;
            land.Data = Singleton<WorldLandDataLoad>.Instance.GetData(x, y);
            _LandDatas.Add(LandKey(x, y), land);
        }
        return land;
    }

    /// <summary>
    /// The server's resources and buildings around the camera: each one is put on its tile, which
    /// is drawn again if it is in view.
    /// </summary>
    void OnLandResChange(S2CRsses reses)
    {
        foreach (PBRss rss in reses.rsses)
        {
            SetLandRss(rss);
        }
    }

    void SetLandRss(PBRss rss)
    {
        if (rss == null || rss.point == null)
        {
            return;
        }
        WorldUnit unit = TransformLandToUnit(rss.point.x, rss.point.y);
        WorldLandData land = GetWorldLandData(unit.x, unit.y);
        if (land == null)
        {
            return;
        }
        land.res = rss.type == 0 ? null : rss;
        if (land.worldLandObj != null)
        {
            land.worldLandObj.SetTexture(land);
            // a tile still blinking (it was gone to before the server told what stands there)
            // opens the circle of what does
            if (land.xIndex == WorldLandObj.BlinkX && land.yIndex == WorldLandObj.BlinkY)
            {
                land.worldLandObj.PlayBlinkEffect();
            }
        }
    }

    /// <summary>
    /// True when the land point lies on forest.
    /// </summary>
    public bool IsMyWorldLandInSenLin(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        WorldLandData land = GetWorldLandData(unit.x, unit.y);
        return land != null && land.Data != null && land.Data.landType == (int)WorldLandTypeId.FOREST;
    }

    /// <summary>
    /// A city covers its own tile and the three above it (left, right and straight up); their own
    /// art is hidden while the city is shown there, and shown again otherwise.
    /// </summary>
    public void DetailOtherLands(WorldUnit pos, bool show)
    {
        int[,] others = new int[,] { { -1, -1 }, { 1, -1 }, { 0, -2 } };
        for (int i = 0; i < others.GetLength(0); i++)
        {
            WorldLandData land = GetWorldLandData(pos.x + others[i, 0], pos.y + others[i, 1]);
            if (land != null && land.worldLandObj != null)
            {
                if (show)
                {
                    land.worldLandObj.ShowTexture();
                }
                else
                {
                    land.worldLandObj.HideTexture();
                }
            }
        }
    }

    /// <summary>
    /// Lays the tiles out around the screen centre: tiles that left the block give their land object
    /// back, new ones take one, and the server is asked for what stands on the block.
    /// </summary>
    public void DisplayWorld()
    {
        int cx = GetCurrentUnitX();
        int cy = GetCurrentUnitY();
        _DisplayCenterX = cx;
        _DisplayCenterY = cy;

        for (int i = _DisplayLands.Count - 1; i >= 0; i--)
        {
            WorldLandData land = _DisplayLands[i];
            if (Mathf.Abs(land.xIndex - cx) > DisplayRangeX || Mathf.Abs(land.yIndex - cy) > DisplayRangeY)
            {
                if (land.worldLandObj != null)
                {
                    land.worldLandObj.Reset();
                    land.worldLandObj.transform.parent.gameObject.SetActive(false);
                    _FreeLandObjs.Add(land.worldLandObj);
                    land.worldLandObj = null;
                }
                _DisplayLands.RemoveAt(i);
            }
        }

        for (int y = cy - DisplayRangeY; y <= cy + DisplayRangeY; y++)
        {
            for (int x = cx - DisplayRangeX; x <= cx + DisplayRangeX; x++)
            {
                // Only cells whose x and y share parity are tiles.
                if (((x ^ y) & 1) != 0)
                {
                    continue;
                }
                WorldLandData land = GetWorldLandData(x, y);
                if (land == null || land.worldLandObj != null)
                {
                    continue;
                }
                WorldLandObj obj = GetFreeLandObj();
                if (obj == null)
                {
                    continue;
                }
                WorldUnit pixel = TransformUnitToPixel(x, y);
                obj.transform.parent.localPosition = new Vector3(pixel.x, pixel.y, obj.transform.parent.localPosition.z);
                obj.SetBasePosition(pixel.x, pixel.y);
                land.worldLandObj = obj;
                _DisplayLands.Add(land);
                obj.SetTexture(land);
            }
        }

        // The server is asked again once the centre has moved half a block from the last request.
        if (Mathf.Abs(cx - _RequestX) * 2 > DisplayRangeX || Mathf.Abs(cy - _RequestY) * 2 > DisplayRangeY)
        {
            _RequestX = cx;
            _RequestY = cy;
            WorldUnit center = TransformUnitToLand(cx, cy);
            GameSendMsg.GetWorldBuildLandData(center.x, center.y, DisplayRangeX / 2 + 1, DisplayRangeY, ServerId);
        }
    }

    WorldLandObj GetFreeLandObj()
    {
        WorldLandObj obj = null;
        if (_FreeLandObjs.Count > 0)
        {
            obj = _FreeLandObjs[_FreeLandObjs.Count - 1];
            _FreeLandObjs.RemoveAt(_FreeLandObjs.Count - 1);
            obj.transform.parent.gameObject.SetActive(true);
            return obj;
        }
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/World/WorldLandPrefab", false, true, true) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        GameObject go = NGUITools.AddChild(LandParent != null ? LandParent : ColliderObj, prefab);
        obj = go.GetComponentInChildren<WorldLandObj>();
        return obj;
    }

    /// <summary>
    /// A name plate from the pool, or a new one when all are in use.
    /// </summary>
    public WorldLandName GetCacheWorldLandName()
    {
        for (int i = 0; i < _LandNames.Count; i++)
        {
            if (_LandNames[i] != null && !_LandNames[i].gameObject.activeSelf)
            {
                _LandNames[i].gameObject.SetActive(true);
                return _LandNames[i];
            }
        }
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/World/WorldLandName", false, true, true) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        GameObject go = NGUITools.AddChild(WorldNameParent != null ? WorldNameParent : ColliderObj, prefab);
        WorldLandName landName = go.GetComponent<WorldLandName>();
        if (landName == null)
        {
            landName = go.AddComponent<WorldLandName>();
        }
        _LandNames.Add(landName);
        return landName;
    }

    #endregion

    #region 信息弹框

    WorldResInfo GetWorldResInfo(Vector3 position)
    {
        if (_WorldResInfo == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldResInfo", false, true, true) as GameObject;
            if (prefab == null)
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(WorldNameParent != null ? WorldNameParent : ColliderObj, prefab);
            _WorldResInfo = go.GetComponent<WorldResInfo>();
            if (_WorldResInfo == null)
            {
                return null;
            }
        }
        _WorldResInfo.gameObject.SetActive(true);
        _WorldResInfo.transform.localPosition = new Vector3(position.x, position.y, -400f);
        return _WorldResInfo;
    }

    /// <summary>
    /// Opens the info circle on a tile for the resource or building on it.
    /// </summary>
    public void AddWorldRseInfoObj(WorldLandData land, PBRss res)
    {
        data = land;
        WorldUnit pixel = TransformUnitToPixel(land.xIndex, land.yIndex);
        WorldResInfo info = GetWorldResInfo(new Vector3(pixel.x, pixel.y, 0));
        if (info != null)
        {
            info.InitResInfo(land, res);
        }
        // the wonder's buttons come with its info (WorldUIMain.InitWonder)
        if (res != null && res.type == (int)RssType.QIJI)
        {
            GameSendMsg.C2SShowWonderInfo();
        }
    }

    /// <summary>
    /// Opens the info circle on a wonder tile.
    /// </summary>
    public void AddWorldRseInfoObj(WorldLandData land, PBRss res, S2CWonderInfo wonder)
    {
        data = land;
        WorldUnit pixel = TransformUnitToPixel(land.xIndex, land.yIndex);
        WorldResInfo info = GetWorldResInfo(new Vector3(pixel.x, pixel.y, 0));
        if (info != null)
        {
            info.InitWonder(wonder);
        }
    }

    /// <summary>
    /// Opens the info circle on a moving march.
    /// </summary>
    public void AddMarchInfoObj(GameObject obj, PBMarchInfo march)
    {
        WorldResInfo info = GetWorldResInfo(obj.transform.localPosition);
        if (info != null)
        {
            info.StartInitMarch(march);
        }
    }

    /// <summary>
    /// Opens the info circle on a pirate attack.
    /// </summary>
    public void AddPVEAttackInfo(GameObject obj, S2CPirate PVEInfo)
    {
        WorldResInfo info = GetWorldResInfo(obj.transform.localPosition);
        if (info != null)
        {
            info.StartInitPVEAttack(PVEInfo);
        }
    }

    public void CloseLandInfoCircle()
    {
        if (_WorldResInfo != null && _WorldResInfo.gameObject.activeSelf)
        {
            _WorldResInfo.CloseWorldResAndFalse();
        }
    }

    /// <summary>
    /// Turns the buttons of the info circle on or off (the guide turns them off while it points).
    /// </summary>
    public void SetWorldRseInfoObjBtn(bool enable)
    {
        if (_WorldResInfo == null)
        {
            return;
        }
        foreach (Collider box in _WorldResInfo.GetComponentsInChildren<Collider>(true))
        {
            box.enabled = enable;
        }
    }

    #endregion

    #region 行军

    /// <summary>
    /// Draws a march on the map, or updates its drawing, as the server reports it.
    /// </summary>
    void OnPlayerMarchChange(PBMarchInfo march)
    {
        WorldMarchMgr mgr = null;
        if (march.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH)
        {
            // the march is over: its line and fleet leave the map
            if (_MarchMgrs.TryGetValue(march.marchId, out mgr))
            {
                mgr.WolrdMarchStop();
                _MarchMgrs.Remove(march.marchId);
            }
            return;
        }
        if (!_MarchMgrs.TryGetValue(march.marchId, out mgr))
        {
            mgr = new WorldMarchMgr();
            _MarchMgrs.Add(march.marchId, mgr);
        }
        mgr.WorldMarchExecute(LineParent, AnimationParent, march);
    }

    public WorldMarchMgr GetWorldMarchMgr(int marchId)
    {
        WorldMarchMgr mgr = null;
        _MarchMgrs.TryGetValue(marchId, out mgr);
        return mgr;
    }

    public WorldMarchMgr GetWorldMarchMgrByRallyID(int rallyId)
    {
        foreach (WorldMarchMgr mgr in _MarchMgrs.Values)
        {
            if (mgr.myMarch != null && mgr.myMarch.rallyId == rallyId)
            {
                return mgr;
            }
        }
        return null;
    }

    public PBMarchInfo GetCachedMarchByID(int marchId)
    {
        WorldMarchMgr mgr = GetWorldMarchMgr(marchId);
        return mgr != null ? mgr.myMarch : null;
    }

    /// <summary>
    /// A march whose target is the land point; with a state other than 0, only one in that state.
    /// </summary>
    public PBMarchInfo GetCachedMarchByIndex(int x, int y, int state = 0)
    {
        foreach (WorldMarchMgr mgr in _MarchMgrs.Values)
        {
            PBMarchInfo march = mgr.myMarch;
            if (march != null && march.target != null && march.target.x == x && march.target.y == y)
            {
                if (state == 0 || march.state == state)
                {
                    return march;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A march item has played its whole route: the march is drawn again in its next state.
    /// </summary>
    public void PlayOverMarchMgr(WorldMarchItem item)
    {
        if (item.myMarch == null)
        {
            return;
        }
        WorldMarchMgr mgr = GetWorldMarchMgr(item.myMarch.marchId);
        if (mgr != null)
        {
            mgr.PlayBattleAnimation();
        }
    }

    /// <summary>
    /// Own marches green, the king gold, alliance marches and marches toward a friend blue, others
    /// red.
    /// </summary>
    public Color GetWorldMarchLineColor(long roleId, bool isKing, bool isFriend)
    {
        if (roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return new Color(0f, 1f, 0f, 1f);
        }
        if (isKing || (roleId > 0 && roleId == KingRoleId))
        {
            return new Color(1f, 200f / 255f, 0f, 1f);
        }
        if (isFriend || IsAllianceMember(roleId))
        {
            return new Color(142f / 255f, 232f / 255f, 1f, 1f);
        }
        return new Color(1f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Name colour of a role on the map: own green, alliance blue, others white.
    /// </summary>
    public Color GetWorldColor(long roleId)
    {
        if (roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return new Color(0f, 1f, 0f, 1f);
        }
        if (IsAllianceMember(roleId))
        {
            return new Color(142f / 255f, 232f / 255f, 1f, 1f);
        }
        return Color.white;
    }

    bool IsAllianceMember(long roleId)
    {
        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo.members == null)
        {
            return false;
        }
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == roleId)
            {
                return true;
            }
        }
        return false;
    }

    public void PlayMarchSound(WorldMarchEnum type)
    {
        if (MarchSound != null && BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(MarchSound);
        }
    }

    public void PlayMarchBackSound()
    {
        if (MarchBackSound != null && BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(MarchBackSound);
        }
    }

    #endregion

    #region 镜头

    public int GetCurrentUnitX()
    {
        Vector3 pos = ColliderObj.transform.localPosition;
        return TransfromPixelToUnit(-(int)pos.x, -(int)pos.y).x;
    }

    public int GetCurrentUnitY()
    {
        Vector3 pos = ColliderObj.transform.localPosition;
        return TransfromPixelToUnit(-(int)pos.x, -(int)pos.y).y;
    }

    /// <summary>
    /// Brings a pixel to the screen centre. With move the map glides there in time seconds, otherwise
    /// it jumps.
    /// </summary>
    public void GotoPixelPosition(float x, float y, bool move = false, bool blink = false, bool showInfo = false, bool effect = false, float time = 0.3f)
    {
        Vector3 to = new Vector3(-x, -y, ColliderObj.transform.localPosition.z);
        if (move && time > 0f)
        {
            _MoveFrom = ColliderObj.transform.localPosition;
            _MoveTo = to;
            _MoveTime = 0f;
            _MoveTotalTime = time;
            _Moving = true;
        }
        else
        {
            // A jump shows its tiles at once and ends on the next frame, after its caller has set
            // the blink of the tile gone to (WorldLandObj.SetBlinkEffect).
            _MoveFrom = to;
            _MoveTo = to;
            _MoveTotalTime = 0f;
            _Moving = true;
            ColliderObj.transform.localPosition = to;
            DisplayWorld();
        }
    }

    public void GotoPositionByUnit(int x, int y, bool move = false, bool blink = false, float time = 0.3f)
    {
        WorldUnit pixel = TransformUnitToPixel(x, y);
        GotoPixelPosition(pixel.x, pixel.y, move, blink, false, false, time);
        if (blink)
        {
            WorldLandData land = GetWorldLandData(x, y);
            if (land != null && land.worldLandObj != null)
            {
                land.worldLandObj.SetBlinkEffect(x, y);
            }
        }
    }

    public void GotoPositionByLand(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        GotoPositionByUnit(unit.x, unit.y);
    }

    public void GotoMyPosition()
    {
        GotoPositionByLand(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
    }

    public void OnGotoQiji()
    {
        GotoPositionByUnit(QijiPositionUnit.x, QijiPositionUnit.y);
    }

    /// <summary>
    /// The next camera move that ends asks the server for the resources around it.
    /// </summary>
    public void SetSendToGetRes()
    {
        _SendToGetRes = true;
    }

    /// <summary>
    /// The tile blinks once the camera move in progress ends.
    /// </summary>
    public void ShowEffectWhenMoveEnd(WorldUnit unit)
    {
        _EffectUnit = unit;
        if (!_Moving)
        {
            OnMoveEnd();
        }
    }

    void OnMoveEnd()
    {
        DisplayWorld();
        if (_SendToGetRes)
        {
            _SendToGetRes = false;
            _RequestX = GetCurrentUnitX();
            _RequestY = GetCurrentUnitY();
            WorldUnit center = TransformUnitToLand(_RequestX, _RequestY);
            GameSendMsg.GetWorldBuildLandData(center.x, center.y, DisplayRangeX / 2 + 1, DisplayRangeY, ServerId);
        }
        // the tile gone to blinks: the wanted list's, or the one whose blink the mover set
        if (_EffectUnit == null && WorldLandObj.BlinkX == GetCurrentUnitX() && WorldLandObj.BlinkY == GetCurrentUnitY())
        {
            _EffectUnit = new WorldUnit(WorldLandObj.BlinkX, WorldLandObj.BlinkY);
        }
        if (_EffectUnit != null)
        {
            WorldLandData land = GetWorldLandData(_EffectUnit.x, _EffectUnit.y);
            _EffectUnit = null;
            if (land != null && land.worldLandObj != null)
            {
                land.worldLandObj.PlayBlinkEffect();
            }
        }
    }

    /// <summary>
    /// Whether the distance to the own city is worth showing: only while the city is off screen.
    /// </summary>
    public bool ifShowDis()
    {
        WorldUnit city = TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        Vector3 pos = ColliderObj.transform.localPosition;
        float halfHeight = WorldCamera != null ? WorldCamera.orthographicSize : Screen.height / 2f;
        float halfWidth = halfHeight * Screen.width / Mathf.Max(1f, Screen.height);
        return Mathf.Abs(city.x + pos.x) > halfWidth || Mathf.Abs(city.y + pos.y) > halfHeight;
    }

    public void SetDragMove(bool enable)
    {
        if (_UIDragMove == null)
        {
            _UIDragMove = ColliderObj.GetComponent<UIDragMove>();
        }
        if (_UIDragMove != null && _UIDragMove.enabled != enable)
        {
            _UIDragMove.enabled = enable;
        }
    }

    public void ScaleBigger()
    {
        _CountDown = _CountDownRange;
        _ViewBigger = true;
    }

    public void ScaleSmaller()
    {
        if (WorldCamera != null)
        {
            _CameraScale = WorldCamera.orthographicSize;
        }
        _CountDown = _CountDownRange;
        _ViewBigger = false;
    }

    public void SetCameraSize()
    {
        if (WorldCamera != null)
        {
            WorldCamera.orthographicSize = _CameraScale;
        }
    }

    /// <summary>
    /// The guide shows the map zoomed out by the full zoom step.
    /// </summary>
    public void SetCameraSizeForGuide()
    {
        if (WorldCamera != null)
        {
            WorldCamera.orthographicSize = _CameraScale + _CountDownRange * ScaleRange;
        }
    }

    #endregion
}
