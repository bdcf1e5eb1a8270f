/*
 * Draws one tile of the world map from a WorldLandData and handles taps on it. The public
 * SetTexture first clears the tile's previous look (base and deep-sea children, level and name
 * labels, water and land effects, wonder bubble), then takes a texture path, offset and effects
 * from the WorldBuilding or WorldLand table according to what stands on the tile or its land type;
 * the private SetTexture loads that path through the static LandTextures cache, moves the parent
 * transform and scales the mesh to the texture. Pirate strongholds get a level and count from
 * PirateMgr or PlayerPrefs, and a new pair is rolled by weight when none is valid for the day. The
 * blink state and the WorldQiji object are static and shared by every tile, and Awake must have
 * taken the materials before any texture is set. A language change re-runs SetTexture with the
 * stored data, and Update drives the wonder bubble's countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// One WorldLand table row as read by GetBaseLandStruct: the texture path, the X and Y offsets and
/// the Rotation value.
/// </summary>
public class WorldLandObjStruct
{
    public string res;
    public int x;
    public int y;    
    /// <summary>
    /// Rotation column as an int; elsewhere in this file a value of 1 turns the tile 180 degrees
    /// around z and anything else leaves z at 0.
    /// </summary>
    public int ro;
}

/// <summary>
/// Sits on a tile's mesh. Its parent transform carries the tile's position, which the private
/// SetTexture moves, and flashes, effects, bubbles and the water effect are added as further
/// children of that parent, so they sit beside the mesh rather than under it.
/// </summary>
public class WorldLandObj : MonoBehaviour
{   
    public bool isDisplay = false;

    /// <summary>
    /// The data last passed to SetTexture or LoadBaseWorldLandRes; OnClick, OpenCircle, Update,
    /// ShowTexture and RefrushName all read it, and Reset clears it.
    /// </summary>
    private WorldLandData worldLandData = null;
    private GameObject namePrefab = null;
    /// <summary>
    /// A label borrowed from World's label cache by DisplayName or DisplayPirateName; UnDisplayName
    /// hides it and drops the reference, so the next display asks World for one again.
    /// </summary>
    private WorldLandName landName = null;    
    public WorldCityNumUI numUI = null;
    /// <summary>
    /// UnDisplayLevel reads this without a null check, so it must be assigned before any SetTexture
    /// call.
    /// </summary>
    public GameObject NamePlanObj = null;
    /// <summary>
    /// Static, so one object serves every tile: it is created under the parent's parent the first
    /// time a Fortress, Wonder or Abyss tile needs it and is afterwards moved to whichever Fortress
    /// or Wonder tile is drawn.
    /// </summary>
    public static GameObject WorldQiji = null;
    /// <summary>
    /// Kept from the last SetTexture call that passed a non-null object, so RefrushName can hand it
    /// back.
    /// </summary>
    private GameObject CameraObj = null;
    /// <summary>
    /// The ifShow value of the last private SetTexture call; ShowTexture restores the renderer to
    /// it after HideTexture.
    /// </summary>
    private bool IfShow = false;
    
    /// <summary>
    /// The renderer's own material instance taken in Awake, so mainTexture and _Color changes
    /// affect only this tile.
    /// </summary>
    private Material mat;
    /// <summary>
    /// The texture now drawn; the click, blink and wonder overlays reuse it, and the name labels
    /// use its height to sit near the bottom edge.
    /// </summary>
    private Texture tx2d;

    public Texture Tx2d
    {
        get
        {
            return tx2d;
        }
    }


    /// <summary>
    /// Path of the texture last set; DisplayPirateName compares it with one stronghold texture to
    /// choose the label height.
    /// </summary>
    public string ResTexture = string.Empty;

    /// <summary>
    /// Must be assigned: Awake reads its material and DisBaseTexture hides it on every SetTexture.
    /// </summary>
    public GameObject BaseChild = null;
    Material baseMat;
    Texture baseTx2d = null;
    /// <summary>
    /// Set to false on every SetTexture and to true only when a city building's roleId equals the
    /// client's role_id.
    /// </summary>
    public bool isMyCity = false;    
    /// <summary>
    /// Must be assigned: Awake reads its material; SetDeepSeaTexture shows and places it, and
    /// DisDeepSeaTexture hides it.
    /// </summary>
    public GameObject DeepSeaChild = null;
    /// <summary>
    /// Static cache of loaded textures keyed by path, shared by every tile and by the deep-sea
    /// child. A load that returns null is stored too, so later lookups of that path get null from
    /// the cache without loading again.
    /// </summary>
    public static Dictionary<string, Texture> LandTextures = new Dictionary<string, Texture>();

    GameObject DeepSeaChild2 = null;
    /// <summary>
    /// Material instance of DeepSeaChild, taken in Awake.
    /// </summary>
    Material DeepSeaMat;
    Texture DeepSeaTx2d = null;

    /// <summary>
    /// Created by ShowWonderBubble and destroyed by HideWonderBubble; while both this and bubble
    /// are set, Update rewrites the bubble text every frame.
    /// </summary>
    GameObject WonderBubbleObj = null;
    WonderBubble bubble = null;

    /// <summary>
    /// Made once on first demand by SetWaterEffect and afterwards only switched on or off.
    /// </summary>
    GameObject WaterEffect = null;
    /// <summary>
    /// Made by SetLandEffect and kept while the same prefab is asked for again; a different prefab
    /// replaces it.
    /// </summary>
    GameObject LandEffect = null;

    /// <summary>
    /// The res of a MIN_MIRACLE tile, cached by the private SetTexture; the bubble text methods
    /// read its state, times and allianceId.
    /// </summary>
    net_pb.PBRss _MinMiracle = null;

    /// <summary>
    /// A tap on the tile flashes it; a pirate base (stronghold land with nothing standing on it)
    /// opens its window, any other tile is gone to with the blink, whose end opens its circle
    /// (OpenCircle).
    /// </summary>
    public void OnClick()
    {
        PlayClickEffect();
        // A pirate base is stronghold land with no res; that test is repeated in OpenCircle and
        // must stay the same in both places.
        if (worldLandData.res == null && worldLandData.Data != null && worldLandData.Data.landType == ExlField_WorldLand.Stronghold)
        {
            // The returned window is cast to PirateUI, so the prefab at this path has to carry
            // that component.
            ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateUI");
            (panel as PirateUI).InitPirate(worldLandData);
        }
        else
        {
            // Uses the tile's unit indices, not the land coordinates that SetTexture puts in the
            // GameObject's name.
            World.Instance.GotoPositionByUnit(worldLandData.xIndex, worldLandData.yIndex, true, true);
        }
    }

    /// <summary>
    /// Spawns the additive overlay beside the mesh and copies the tile's x and y, scale and
    /// rotation so the flash covers the tile exactly; it draws tx2d, so it has the tile's shape,
    /// and uses the fast speed.
    /// </summary>
    public void PlayClickEffect()
    {
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false, true, true) as GameObject;
        GameObject go = NGUITools.AddChild(transform.parent.gameObject, obj);
        // Only z differs from the tile, a small step of -0.01 that keeps the flash apart from the
        // tile plane.
        go.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -0.01f);
        go.transform.localScale = this.transform.localScale;
        go.transform.localRotation = this.transform.localRotation;

        go.GetComponent<WorldLightEffect>().InitTx(tx2d, true, WorldLightEffectSpeed.FAST);
    }

    /// <summary>
    /// The last blink overlay; SetTexture destroys it so a redrawn tile does not keep an old flash.
    /// </summary>
    public GameObject BlinkObj = null;
    /// <summary>
    /// BlinkX and BlinkY are static and shared by all tiles; -1 for both means no tile is set.
    /// </summary>
    public static int BlinkX = -1;
    public static int BlinkY = -1;
    /// <summary>
    /// Static count of blink passes on a bare tile, read and raised in OpenCircle and zeroed when
    /// the blink ends.
    /// </summary>
    public static int BlinkIndex = 0;

    /// <summary>
    /// Stores the target cell. Passing -1, -1 also zeroes BlinkIndex, so the next bare tile again
    /// gets two passes; other values leave the count as it is.
    /// </summary>
    public void SetBlinkEffect(int x = -1, int y = -1)
    {
        GameDebug.Log("设为闪光 " + x + " " + y, "MyDebug=");
        BlinkX = x;
        BlinkY = y;
        if(x == -1 && y == -1){
            BlinkIndex = 0;
        }
    
    }

    /// <summary>
    /// Ends the blink: Invoke calls only a method without parameters.
    /// </summary>
    public void SetBlinkEffect()
    {
        SetBlinkEffect(-1, -1);
    }
    
    /// <summary>
    /// Spawns the blink overlay like PlayClickEffect but at z -1 and with the blink speed, keeps it
    /// in BlinkObj, then lets OpenCircle decide when the blink ends.
    /// </summary>
    public void PlayBlinkEffect()
    {
        GameDebug.Log("播放闪光 ", "MyDebug=");
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false, true, true) as GameObject;
        BlinkObj = NGUITools.AddChild(transform.parent.gameObject, obj);
        BlinkObj.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -1f);
        BlinkObj.transform.localScale = this.transform.localScale;
        BlinkObj.transform.localRotation = this.transform.localRotation;
        BlinkObj.GetComponent<WorldLightEffect>().InitTx(tx2d, true, WorldLightEffectSpeed.BLINK);

        OpenCircle();
    }

    /// <summary>
    /// Pirate bases (stronghold land with nothing standing on it) end the blink at once. Tiles with
    /// a building end it after one pass. Bare tiles keep it for a second pass within a second
    /// (World plays it again when the server tells what stands there), then Invoke ends it.
    /// </summary>
    void OpenCircle()
    {
        if(worldLandData.res == null && worldLandData.Data != null && worldLandData.Data.landType == ExlField_WorldLand.Stronghold)
        {
            SetBlinkEffect(-1,-1);
        }
        else
        {
            // The info object is added when either the land type or the building type is not DIQI;
            // with both Data and res null nothing is added. For example, DIQI land with a CITY res
            // on it still gets one.
            if ((worldLandData.Data != null && worldLandData.Data.landType != (int)WorldLandTypeId.DIQI) ||
            (worldLandData.res != null && worldLandData.res.type != (int)WorldLandTypeId.DIQI))
            {
                World.Instance.AddWorldRseInfoObj(worldLandData, worldLandData.res);
            }            

            // A tile that already has a res is finished after this one pass.
            if (worldLandData.res != null)
            {
                SetBlinkEffect(-1, -1);
            }
            else
            {
                // BlinkIndex is static, so the count carries from one call to the next. First
                // pass: 0 becomes 1 and the reset is scheduled one second later; a second pass: 1
                // becomes 2 and the blink ends at once.
                BlinkIndex++;
                if(BlinkIndex >= 2)
                {
                    SetBlinkEffect(-1, -1);
                }
                else
                {
                    // If the second pass comes within the second, the blink ends there and this
                    // pending call later sets -1, -1 once more.
                    Invoke("SetBlinkEffect", 1f);
                }                
            }
        }
    }

    /// <summary>
    /// At most one wonder overlay per tile; the early return in SetWonderTextureEffect keeps a
    /// second from being made.
    /// </summary>
    GameObject WonderEffect = null;
    public void SetWonderTextureEffect()
    {
        if (WonderEffect != null) return;
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false, true, true) as GameObject;
        WonderEffect = NGUITools.AddChild(transform.parent.gameObject, obj);
        // A z of -0.001 keeps the overlay apart from the tile plane, and the copied scale and
        // rotation make it cover the tile.
        WonderEffect.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -0.001f);
        WonderEffect.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
        WonderEffect.transform.localRotation = this.transform.localRotation;

        // Draws a fixed wonder texture instead of tx2d and pulses at the slow speed.
        Texture qijidiejiaTx = GameAssetCache.LoadTexture("Textures/WroldLand/WonderTx/qijidiejia", true, true, true);
        WonderEffect.GetComponent<WorldLightEffect>().InitTx(qijidiejiaTx, false, WorldLightEffectSpeed.SLOW);
    }

    public void DestoryWonderEffect()
    {
        // Unity's == treats a destroyed object as null, so once the destroy is done
        // SetWonderTextureEffect can make a new overlay even though the field is not cleared.
        GameObject.Destroy(WonderEffect);
    }

    public void SetMainTxColor(Color c)
    {
        // Tints only this tile, since mat is the renderer's own instance; the shader needs a
        // _Color property.
        mat.SetColor("_Color", c);
    }


    void Awake()
    {
        // Reading .material makes each renderer's own copy, which is why the main, base and
        // deep-sea materials can take different textures per tile; BaseChild and DeepSeaChild must
        // already be assigned here.
        mat = GetComponent<MeshRenderer>().material;
        baseMat = BaseChild.GetComponent<MeshRenderer>().material;
        DeepSeaMat = DeepSeaChild.GetComponent<MeshRenderer>().material;
    }

    void Start()
    {
        // Subscribed here and removed in OnDestroy with a new delegate to the same method on the
        // same object, which equals the one added, so the removal matches.
        Game.Instance.ChangeLanguageEvt += new Game.OnChangeLanguage(RefrushName);
    }

    void OnDestroy()
    {
        Game.Instance.ChangeLanguageEvt -= new Game.OnChangeLanguage(RefrushName);
    }

    /// <summary>
    /// Drops the data so Update, ShowTexture and RefrushName skip this tile; whatever is drawn
    /// stays until the next SetTexture.
    /// </summary>
    public void Reset()
    {
        worldLandData = null;
    }

    /// <summary>
    /// 更新世界奇迹显示信息、逻辑
    /// </summary>
    void Update()
    {
        if (worldLandData != null)
        {
            // Lets the data advance its own per-frame state before the bubble is refreshed.
            worldLandData.Update();
        }

        if (WonderBubbleObj != null && bubble != null)
        {
            // The bubble text is rebuilt every frame so its countdown keeps moving.
            SetMinMiracleShowUpdate();
        }
    }

    /// <summary>
    /// 设置特效显示
    /// </summary>
    void SetWaterEffect(bool visable, float scale = -1f)
    {
        // Hiding keeps the object, so a later show only reactivates it; the scale argument is
        // ignored when hiding, so calls such as SetWaterEffect(false, WaterScale) only hide.
        if (!visable)
        {
            if (WaterEffect != null)
            {
                WaterEffect.SetActive(false);
            }
        }
        else
        {
            if (WaterEffect != null)
            {
                WaterEffect.SetActive(true);
            }
            else
            {
                GameObject waterEffectObj = GameAssetCache.LoadPrefab("Prefabs/World/WorldWaterEffect", false, true, true) as GameObject;
                // NGUITools.AddChild puts it at the origin of the parent, which carries the tile's
                // position, so the water sits on the tile's centre.
                WaterEffect = NGUITools.AddChild(gameObject.transform.parent.gameObject, waterEffectObj);
            }

            // -1 means keep the particle scale already set; other values go to the ParticleScaler,
            // if the effect has one.
            if (scale != -1)
            {
                ParticleScaler ps = WaterEffect.GetComponentInChildren<ParticleScaler>();
                if (ps != null)
                {
                    ps._ParticleScale = scale;
                }
            }
        }
    }

    /// <summary>
    /// 初始化世界奇迹
    /// </summary>
    void ShowWonderBubble(net_pb.PBRss res)
    {
        // Made once and reused while it lives; the res argument is not read here.
        if (WonderBubbleObj == null)
        {
            GameObject obj = GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WonderBubble", false, true, true) as GameObject;
            WonderBubbleObj = NGUITools.AddChild(gameObject.transform.parent.gameObject, obj);
        }

        if (WonderBubbleObj != null)
        {
            // The bubble starts empty; Update's first pass writes the status line and the
            // countdown.
            string str = string.Empty;
            bubble = WonderBubbleObj.GetComponent<WonderBubble>();
            bubble.InitWonderBubble(str);
        }
    }

    /// <summary>
    /// 消除奇迹泡泡
    /// </summary>
    void HideWonderBubble()
    {
        if (bubble != null)
        {
            // Clearing bubble stops Update's refresh before the object itself is destroyed.
            bubble = null;
        }
        if (WonderBubbleObj != null)
        {
            GameObject.Destroy(WonderBubbleObj);
            WonderBubbleObj = null;
        }
    }

    /// <summary>
    /// 设置光效的显示
    /// </summary>
    void SetLandEffect(bool visable, string EffectRes = "", float scale = 0f, float EffectX = 0f, float EffectY = 0f,int Layer = 0)
    {
        // An empty path is handled like a hide request: the current effect is switched off but
        // kept for reuse.
        if (!visable || EffectRes == string.Empty)
        {
            if (LandEffect != null)
            {
                LandEffect.SetActive(false);
            }
            return;
        }
        GameObject obj = GameAssetCache.LoadPrefab(EffectRes, false, true, true) as GameObject;
        // A path that loads nothing removes the current effect entirely rather than just hiding
        // it.
        if(obj == null)
        {
            if(LandEffect != null)
            {
                GameObject.DestroyImmediate(LandEffect);
                LandEffect = null;
            }
            return;
        }
        if (LandEffect != null)
        {
            // Instantiated objects are named after their prefab plus "(Clone)", so a same-named
            // effect is reused and any other is replaced. For example, an existing "A(Clone)"
            // stays when A is asked for again and is destroyed when B is asked for.
            if (LandEffect.name != obj.name+"(Clone)")
            {
                GameObject.DestroyImmediate(LandEffect);
                LandEffect = null;
                LandEffect = NGUITools.AddChild(gameObject.transform.parent.gameObject, obj);
            }
        }
        else
        {
            LandEffect = NGUITools.AddChild(gameObject.transform.parent.gameObject, obj);
        }
                
        // The table offsets are local to the parent, so they place the effect relative to the
        // tile's centre; z -0.001 keeps it apart from the tile plane.
        LandEffect.transform.localPosition = new Vector3(EffectX, EffectY, -0.001f);

        // A layer of 0 leaves the effect's render queue alone; any other value is written into a
        // UISortBehavior, which is added when missing.
        if (Layer != 0)
        {
            UISortBehavior sort = LandEffect.GetComponent<UISortBehavior>();
            if (sort == null)
            {
                sort = LandEffect.AddComponent<UISortBehavior>();
            }
            sort.RenderQueue = Layer;
        }
        // Particle effects scale through their ParticleScaler; any other effect is scaled
        // uniformly through its transform.
        ParticleScaler ps = LandEffect.GetComponent<ParticleScaler>();
        if (ps != null)
        {
            ps._ParticleScale = scale;
        }
        else
        {
            LandEffect.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    /// <summary>
    /// The tile's anchor point from SetBasePosition. The private SetTexture derives the parent's
    /// position from it, and SetDeepSeaTexture uses it to keep the deep-sea child on that point, so
    /// it should be set before either runs.
    /// </summary>
    float baseX = 0;
    float baseY = 0;
   
    public void SetBasePosition(float x,float y)
    {
        baseX = x;
        baseY = y; 
    }

    public void ToSetBaseTexture(WorldLandData build)
    {
    }
    
    /// <summary>
    /// Hides the base child; SetTexture and LoadBaseWorldLandRes call this first so a reused tile
    /// loses its old base.
    /// </summary>
    void DisBaseTexture()
    {
        if (BaseChild.activeSelf)
        {
            BaseChild.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only for land types 41 to 52 and type 2; type 2 is sized as abyss. Every WorldLand row
    /// with the same land type is applied in turn, so the last matching row wins. With Data null
    /// nothing changes.
    /// </summary>
    public void ToSetDeepSeaTexture(WorldLandData build)
    {
        if (build.Data != null)
        {
            if ((build.Data.landType >= 41 && build.Data.landType <= 52) || build.Data.landType == 2)
            {
                for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
                {
                    int landType = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                    if (landType == build.Data.landType)
                    {
                        string res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();                        
                        int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                        int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());
                        if (build.Data.landType == 2)
                        {
                            SetDeepSeaTexture(res, build.Data.waterType, x, y,true);
                        }
                        else
                        {
                            SetDeepSeaTexture(res, build.Data.waterType, x, y, false);
                        }
                    }
                }
            }
        }

       
    }


    /// <summary>
    /// An empty or null path leaves the deep-sea child as it is; otherwise the texture comes from
    /// the shared LandTextures cache, loading and caching it on a miss.
    /// </summary>
    void SetDeepSeaTexture(string res, short watertype ,int x = -1, int y = -1, bool isAbyss = false)
    {
        if (!string.IsNullOrEmpty(res))
        {
            if (!DeepSeaChild.activeSelf)
            {
                DeepSeaChild.SetActive(true);
            }

            DeepSeaTx2d = null;

            if (LandTextures.ContainsKey(res))
            {
                DeepSeaTx2d = LandTextures[res];
            }
            else
            {
                DeepSeaTx2d = GameAssetCache.LoadTexture(res, true);
                LandTextures.Add(res, DeepSeaTx2d);
            }
            if (DeepSeaTx2d != null)
            {
                DeepSeaMat.mainTexture = DeepSeaTx2d;
                Vector3 v = Vector3.zero;
                v.x = baseX;
                v.y = baseY;
                // The child sits under the moved parent, so subtracting the parent's position
                // keeps it on the anchor point. For example, baseX 1000 and a parent at x 1040
                // give a local x of -40.
                Vector3 v1 = transform.parent.localPosition;

                Vector3 v2 = new Vector3(v.x - v1.x, v.y - v1.y, DeepSeaChild.transform.localPosition.z);
                DeepSeaChild.transform.localPosition = v2;
                if (!isAbyss)
                {
                    // Scaled by the waterType percentage: a 256-pixel-wide texture with waterType
                    // 10 gets 256 * 10 / 100 = 25.6 on x. Abyss uses a fixed 1/10 instead, which
                    // gives the same 25.6 for that width.
                    DeepSeaChild.transform.localScale = new Vector3((float)DeepSeaTx2d.width * (watertype) / 100f, 1, (float)DeepSeaTx2d.height * (watertype) / 100f);                    
                }
                else
                {
                    DeepSeaChild.transform.localScale = new Vector3(DeepSeaTx2d.width / 10f, 1, DeepSeaTx2d.height / 10f);
                }
                
            }
            else
            {
                // Logs the path that failed to load; the deep-sea child stays active with its
                // previous texture.
                Debug.LogError(res);
            }
        }
    }


    /// <summary>
    /// Hides the deep-sea child so a reused tile does not keep an old one.
    /// </summary>
    void DisDeepSeaTexture()
    {
        if (DeepSeaChild.activeSelf)
        {
            DeepSeaChild.SetActive(false);
        }
    }

    /// <summary>
    /// The status line of the wonder bubble chosen by SetMinMiracleShowInfo; null until a known
    /// state has been seen.
    /// </summary>
    private string MinMiracleStrctStr = null;

    /// <summary>
    /// 世界奇迹泡泡信息
    /// </summary>
    void SetMinMiracleShowInfo()
    {
        if(bubble != null)
        {
            // Each known state sets a text colour and a status line: green only for MiracleOpen,
            // red for the others, and an empty line for MiracleClose. A state not listed keeps the
            // previous colour and line.
            if(_MinMiracle.state == MinMiracleStruct.TimeChuFa)
            {
                bubble.Content.color = Color.red;
                MinMiracleStrctStr = ExlDataMgr.GetText(2000184);
            }
            else if (_MinMiracle.state == MinMiracleStruct.MiracleClose)
            {
                bubble.Content.color = Color.red;
                MinMiracleStrctStr = string.Empty;
            }
            else if (_MinMiracle.state == MinMiracleStruct.MiracleOpen2)
            {
                bubble.Content.color = Color.red;
                MinMiracleStrctStr = ExlDataMgr.GetText(2000185);
            }
            else if (_MinMiracle.state == MinMiracleStruct.MiracleOpen)
            {
                bubble.Content.color = Color.green;
                MinMiracleStrctStr = ExlDataMgr.GetText(2000183);
            }
        }
    }


   float InTime = 0;

    /// <summary>
    /// Called every frame from Update. Every branch shows the status line, and some add a second
    /// line with the remaining time; once that time is zero or less only the status line is left.
    /// </summary>
    void SetMinMiracleShowUpdate()
    {
        if (bubble != null)
        {                        
            // A wonder with allianceId 0 counts down to wonderNextOpenTime whatever its state; one
            // held by an alliance counts down only while open.
            if(_MinMiracle.allianceId == 0)
            {
                // The server time is divided by 1000 before the subtraction, and the frame time is
                // taken off, so the cast truncates. For example, wonderNextOpenTime 5000 and a
                // server time of 4,880,000 give 120 - 0.016 = 119.984, shown as 119.
                int val = (int)(_MinMiracle.wonderNextOpenTime - Game.GetServerTimeSeconds()/1000 - RealTime.deltaTime);
                if (val <= 0)
                {
                    val = 0;
                    bubble.InitWonderBubble(MinMiracleStrctStr);
                }
                else
                {                   
                    bubble.InitWonderBubble(MinMiracleStrctStr + "\n" + val.ToDayHourMinuteSecondString());
                }
            }
            else if (_MinMiracle.state == MinMiracleStruct.MiracleOpen || _MinMiracle.state == MinMiracleStruct.MiracleOpen2)
            {
                int val = (int)(_MinMiracle.wonderNextOpenTime - Game.GetServerTimeSeconds()/1000 - RealTime.deltaTime);
                if (val <= 0)
                {
                    val = 0;
                    bubble.InitWonderBubble(MinMiracleStrctStr);
                }
                else
                {                    
                    bubble.InitWonderBubble(MinMiracleStrctStr + "\n" + val.ToDayHourMinuteSecondString());
                }
            }
            else if(_MinMiracle.state == MinMiracleStruct.TimeChuFa)
            {

                // InTime adds up frame time while in this state.
                InTime += RealTime.deltaTime;

                    // Here the remaining time comes from the res fields targetTime and curTime,
                    // not from the server clock.
                    int val = (int)(_MinMiracle.targetTime - _MinMiracle.curTime);
                    if (val <= 0)
                    {
                        val = 0;
                        bubble.InitWonderBubble(MinMiracleStrctStr);
                    }
                    else
                    {                        
                        bubble.InitWonderBubble(MinMiracleStrctStr + "\n" + val.ToDayHourMinuteSecondString());
                    }
                              
            }
            else if (_MinMiracle.state == MinMiracleStruct.MiracleClose)
            {
                // A closed wonder shows its status line only, with no time.
                bubble.InitWonderBubble(MinMiracleStrctStr);
            }           
        }
    }

    /// <summary>
    /// Sets the main texture and places the tile. Only res, x, y, isWonder, ifShow, isCity and
    /// landScale are read; scale is not. An x or y of -1 leaves that coordinate of the parent as it
    /// is.
    /// </summary>
    void SetTexture(string res ,int x = -1, int y = -1, bool isWonder = false, bool ifShow = true, bool isCity = false, float scale = 1 ,float landScale = 1)
    {
        // A MIN_MIRACLE tile caches its res and picks the bubble status line before anything is
        // drawn.
        if (worldLandData != null && worldLandData.res != null && worldLandData.res.type == (int)WorldLandTypeId.MIN_MIRACLE)
        {
            _MinMiracle = worldLandData.res;

            if (_MinMiracle != null)
            {
                SetMinMiracleShowInfo();
            }
        }

        ResTexture = res;
        IfShow = ifShow;
        
        // With ifShow false the whole GameObject is deactivated, so its Update stops running as
        // well as the mesh being hidden.
        GetComponent<MeshRenderer>().enabled = ifShow;
        gameObject.SetActive(ifShow);
        if (!string.IsNullOrEmpty(res))
        {
            tx2d = null;

            // Each path is loaded once for all tiles and served from the static cache after that.
            if (LandTextures.ContainsKey(res))
            {
                tx2d = LandTextures[res];
            }
            else
            {
                tx2d = GameAssetCache.LoadTexture(res, true);
                LandTextures.Add(res, tx2d);
            }
            if (tx2d == null)
            {
                // A texture that could not be loaded is replaced by the default island texture
                // with a fixed rotation and quarter-scale water, and the rest of this call is
                // skipped.
                SetTexture("Textures/WroldLand/BaseLand/daoyu/world_dikuai11", -1, -1, false, true, false, 1 , 1);
                transform.localEulerAngles = new Vector3(90, 180, 0);
                SetWaterEffect(true, 0.25f);
                return;
            }
            if (tx2d != null)
            {
                mat.mainTexture = tx2d;
                Vector3 p = transform.parent.localPosition;

                // The offset is measured from the texture's left edge, and width / 2 is integer
                // division. For example, baseX 1000, width 256 and x 100 give 1000 - 128 + 100 =
                // 972.
                if (x != -1)
                {
                    p.x = baseX - tx2d.width / 2 + x;
                }
                if (y != -1)
                {
                    // y is measured down from the top edge: baseY 500, height 200 and y 80 give
                    // 500 + 100 - 80 = 520.
                    p.y = baseY + tx2d.height / 2 - y;
                }

                // Wonders are pulled to z -100 and lifted 20 units; cities are lifted 64 units.
                // Both are applied after the table offset.
                if (isWonder)
                {
                    p.z = -100f;
                    p.y = p.y + 20f;
                }
                if (isCity)
                {
                    p.y = p.y + 64f;
                }

                transform.parent.localPosition = p;

                // The mesh is scaled on x and z from the texture's pixel size divided by 10, times
                // landScale; a 256 by 128 texture at landScale 1 gives 25.6 by 12.8.
                transform.localScale = new Vector3((float)tx2d.width *landScale/ 10, 1, (float)tx2d.height * landScale/ 10);            

            }
            else
            {
                Debug.LogError(res);
            }
        }
    }

    /// <summary>
    /// Hides the mesh and the water but leaves the object active, so names, effects and the bubble
    /// stay as they were.
    /// </summary>
    public void HideTexture()
    {
        if (gameObject.GetComponent<MeshRenderer>() != null)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            SetWaterEffect(false, -1);
        }
    }

    public void ShowTexture()
    {
        if (gameObject.GetComponent<MeshRenderer>() != null)
        {

            // Returns the mesh to the visibility of the last texture set, not simply to shown.
            gameObject.GetComponent<MeshRenderer>().enabled = IfShow;

            if (worldLandData != null)
            {
                // Sea land never shows the water effect here; other land follows IfShow. With no
                // data the water is left as it is.
                if (worldLandData.Data != null && worldLandData.Data.landType == WorldLand.Sea)
                {
                    SetWaterEffect(false, -1);
                } else {
                    SetWaterEffect(IfShow, -1);
                }
            }
        }
    }

    /// <summary>
    /// Hides the level counter and the name plane; numUI may be null, NamePlanObj may not.
    /// </summary>
    void UnDisplayLevel()
    {
        if(numUI != null)
        {
            numUI.gameObject.SetActive(false);
        }

        if (NamePlanObj.gameObject.activeSelf)
        {
            NamePlanObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Dropping the reference makes the next DisplayName fetch a label from World again.
    /// </summary>
    void UnDisplayName()
    {        
        if (landName != null)
        {
            landName.gameObject.SetActive(false);
            landName = null;
        }
    }

    /// <summary>
    /// Takes a label from World's cache when this tile has none, activates it and fills it by
    /// res.type. The label's local position is worked out from the parent's position and half the
    /// texture height, so tx2d must already be set.
    /// </summary>
    void DisplayName(net_pb.PBRss res)
    {
        //判断生成城市点上的人名文本
        if (landName == null)
        {
            landName = World.Instance.GetCacheWorldLandName();
        }
        if (landName != null)
        {
            if (!(landName.gameObject.activeSelf))
            {
                landName.gameObject.SetActive(true);
            }

            // Types outside the six listed get the role name with its alliance tag; TOWER and
            // MIN_MIRACLE have their own branches, and the other four listed types fall to the
            // last branch and get the building's table name.
            if (res.type != (int)WorldLandTypeId.CITY && res.type != (int)WorldLandTypeId.VILLAGE &&
                res.type != (int)WorldLandTypeId.NEWBIE_CITY && res.type != (int)WorldLandTypeId.BABARIAN_CITY &&
                res.type != (int)WorldLandTypeId.ALLIANCE_TOWER && res.type != (int)WorldLandTypeId.MIN_MIRACLE)
            {                 
                // Placed 70 units above the texture's bottom edge: for a 200-pixel-high texture
                // the label goes to parent y - 100 + 70 = parent y - 30, at z -310.
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x,
                                                                transform.parent.localPosition.y - tx2d.height / 2 +
                                                                140 * 0.5f, -310);
                string rolename = string.Empty;
                int point = 0;
                string name1 = string.Empty;
                // The tag is wrapped in parentheses when present, so tag AB gives "(AB)"; no tag
                // gives nothing.
                name1 = string.IsNullOrEmpty(res.allianceTag)? string.Empty :"(" + res.allianceTag + ")";
                // The client's own tile shows a fixed table text instead of the role name while
                // change_name_count is 0.
                if (Game.Instance.ClientRoleInfo.role_id == res.roleId && Game.Instance.ClientRoleInfo.change_name_count == 0)
                {
                    rolename = name1 + ExlDataMgr.GetText(2000244);
                }
                else
                {
                    rolename = name1 + res.roleName;
                }
                landName.InitLand(ExlField_NameColor.CityPointType_RoleName, res.roleId, rolename,res.title,0, false, string.Empty,null);
                landName.InitLandLv(res.level.ToString());
            }
            else if (res.type == (int)WorldLandTypeId.ALLIANCE_TOWER)
            {
               // Towers and all the other branches sit lower than the first, 30 units above the
               // bottom edge.
               landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x,
                                                                    transform.parent.localPosition.y - tx2d.height / 2 +
                                                                    120 * 0.25f, -310);
                // The parentheses are added even when the tag is empty.
                string ln = "(" + res.allianceTag + ")" + res.allianceName;
                landName.InitLand(ExlField_NameColor.CityPointType_Alliance, res.allianceId, ln,res.title,0, false, string.Empty,null);
                landName.InitLandLv(res.level.ToString());             
            } else if(res.type == (int)WorldLandTypeId.MIN_MIRACLE) {
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x,
                                                            transform.parent.localPosition.y - tx2d.height / 2 +
                                                            120 * 0.25f, -310);
                // The role name is shown only together with an alliance tag; without a tag the
                // label gets an empty name.
                string ln = string.Empty;
                if (!string.IsNullOrEmpty(res.allianceTag)) {
                    ln = "(" + res.allianceTag + ")" + res.roleName;
                }
                else {
                    ln = string.Empty;
                }
                landName.InitLand(5, res.allianceId, ln, res.title, 0, false, string.Empty, null);
                landName.InitLandLv(res.level.ToString());
            }
            else
            { 
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x,
                                                            transform.parent.localPosition.y - tx2d.height / 2 +
                                                            120 * 0.25f, -310);

                // The name comes from the WorldBuilding table by type, and the res itself is
                // handed to the label.
                string name = ExlField_WorldBuilding.GetBuildingNameByType(res.type);
                landName.InitLand(ExlField_NameColor.CityPointType_anotherBuild, res.roleId, name,res.title,0, false, string.Empty, res);
                landName.InitLandLv(res.level.ToString());
            }

        }
    }

    /// <summary>
    /// Fills a label for a pirate stronghold with its level and count; Fire and the text tt go to
    /// the label as they are.
    /// </summary>
    void DisplayPirateName(int level, int num,bool Fire, string tt = "")
    {
        if (landName == null)
        {
            landName = World.Instance.GetCacheWorldLandName();
        }
        if (landName != null)
        {
            if (!(landName.gameObject.activeSelf))
            {
                landName.gameObject.SetActive(true);
            }

            // One stronghold texture gets the label 5 units above the bottom edge; every other
            // path gets it 35 units above.
            if (ResTexture == "Textures/WroldLand/ResLand/world_dzh_haidaojidi01")
            {
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x,
                                    transform.parent.localPosition.y - tx2d.height / 2 +
                                    10 * 0.5f, -310);
            }
            else
            {
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x,
                                    transform.parent.localPosition.y - tx2d.height / 2 +
                                    70 * 0.5f, -310);
            }
            // Level and count are passed together as num * 21 + level; for example, level 3 with
            // count 2 gives 45.
            landName.InitLand(ExlField_NameColor.CityPointType_Pirate, 0, string.Empty,0, num * 21 + level, Fire, tt,null);
            landName.InitLandLv(level.ToString());

        }
    }

    /// <summary>
    /// Redraws the whole tile with the stored data and camera object, so every text is fetched
    /// again in the new language.
    /// </summary>
    void RefrushName()
    {
        
        if (worldLandData != null)
        {
            SetTexture(worldLandData,CameraObj);
        }
    }

    public void SetTexture(WorldLandData build, GameObject obj = null)
    {
        // A null argument keeps the object stored by an earlier call.
        if(obj != null)
        {
            CameraObj = obj; 
        }
        // Unity's bool test is false for a destroyed object, so a blink overlay that is already
        // gone is skipped.
        if (BlinkObj)
        {
            GameObject.Destroy(BlinkObj);
        }
        
        string res = string.Empty;

        // The new data is stored before anything is cleared or drawn, because the helpers called
        // below read worldLandData.
        worldLandData = build;

        // Everything a previous look may have left is removed first, since tiles are reused for
        // other cells.
        DisBaseTexture();
        DisDeepSeaTexture();
        UnDisplayLevel();
        UnDisplayName();

        SetWaterEffect(false, -1);
        SetLandEffect(false, string.Empty, 0, 0 , 0,0);
        HideWonderBubble();
        // Land coordinates are used for the GameObject's name, the terrain pattern check and the
        // pirate message; the unit indices stay in build.
        WorldUnit p = World.TransformUnitToLand(build.xIndex, build.yIndex);

        if (build.Data != null)
        {
            // Without Data the name shows land type 1.
            gameObject.name = "land:" + build.Data.landType + "pos : " + p.x + "#" + p.y;
        }
        else
        {
            gameObject.name = "land:" + "1"+ "pos : " + p.x + "#" + p.y;
        }

        isMyCity = false;
        
        // Branch order: a tile with a building (res type other than -1) first, then a stronghold,
        // then forest to sand terrain, then rifts, and last the table row chosen by waterType.
        if (build.res != null && build.res.type != -1)
        {            
            // Scans every WorldBuilding row, parsing its texture, offset and effect columns, until
            // a row of the building's type is drawn and the loop breaks.
            for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
            {
                int type = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuildingType).ToString());
                res = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.Res).ToString();
                int x = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.X).ToString());
                int y = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.Y).ToString());

                string effectRes = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectRes).ToString();
                float EffectScale = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectScale).ToString());
                float EffectX = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectX).ToString());
                float EffectY = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectY).ToString());
                int EffectLayer = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectLayer).ToString());
                float WaterScale = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WaterScale).ToString());               

                // Runs for every row scanned, not only the matching one, so the effect left in
                // place is the one of the last row reached before the loop ends or breaks. Cities,
                // villages, newbie cities and barbarian cities get effects only once the CVBase
                // level reaches config argument 94.
                if ((build.res != null && build.res.type != (int)WorldLandTypeId.CITY && build.res.type != (int)WorldLandTypeId.VILLAGE && build.res.type != (int)WorldLandTypeId.NEWBIE_CITY &&
                     build.res.type != (int)WorldLandTypeId.BABARIAN_CITY) || (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(94).ToString())))
                {
                    SetLandEffect(true, effectRes, EffectScale, EffectX, EffectY, EffectLayer);
                }

                if (build.res.type == type)
                {                    
                    // Several rows can share the city type; the level range picks one. For
                    // example, with rows for levels 1 to 5 and 6 to 10, level 7 takes the second;
                    // a row that does not match lets the scan go on.
                    if (build.res.type == ExlField_WorldBuilding.CityBuilding)
                    {
                        if (build.res.roleId == Game.Instance.ClientRoleInfo.role_id)
                        {

                            isMyCity = true;

                        }
                        int WBMin = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Min).ToString());
                        int WBMax = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Max).ToString());

                        if (build.res.level >= WBMin && build.res.level <= WBMax)
                        {
                            SetTexture(res, x, y, false, true, true, 1, 1);
                            ToSetDeepSeaTexture(build);
                            ToSetBaseTexture(build);
                            DisplayName(build.res);
                            transform.localEulerAngles = new Vector3(90, 180, 0);
                            WorldUnit pos = World.TransformLandToUnit(build.res.point.x, build.res.point.y);
                            World.Instance.DetailOtherLands(pos, false);
                            // Only hides the water; the scale argument is ignored when hiding.
                            SetWaterEffect(false,WaterScale);                          
                            break;
                        }
                    }
                    else if (build.res.type == WorldLand.Fortress) // 巨神要塞
                    { 
                        // Fortress tiles move the shared WorldQiji here and draw their texture as
                        // a wonder, pulled forward and lifted. There is no break, so the scan goes
                        // on to later rows.
                        ToSetDeepSeaTexture(build);
                        if (WorldQiji != null)
                        {
                            WorldQiji.SetActive(true);
                            WorldQiji.transform.localPosition = gameObject.transform.parent.localPosition;
                        }
                        else
                        {
                            GameObject wonder = GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WorldQiJi", false, true, true) as GameObject;
                            WorldQiji = NGUITools.AddChild(gameObject.transform.parent.parent.gameObject, wonder);
                            WorldQiji.transform.localPosition = gameObject.transform.parent.localPosition;
                        }
                        SetTexture(res, x, y, true, true, false, 1, 1);
                        WorldLandObjStruct landStruct = GetBaseLandStruct(build.Data.waterType);
                    }
                    else if (build.res.type == WorldLand.AllianceTower)  //联盟村庄
                    {                      
                        // Alliance towers show their texture, name and water, then end the scan.
                        SetTexture(res, x, y, false, true, false, 1, 1);
                        ToSetDeepSeaTexture(build);
                        ToSetBaseTexture(build);
                        DisplayName(build.res);
                        transform.localEulerAngles = new Vector3(90, 180, 0);
                        SetWaterEffect(true, WaterScale);
                        GameDebug.Log("设立联盟哨塔", "MyDebug=");
                        break;
                    }
                    else if(build.res.type == ExlField_WorldBuilding.MINMIRACLE)
                    {
                        // Texture, offset and water scale come from the row with the res's
                        // wonderId when one exists, otherwise from the row being scanned. There is
                        // no break, so any later row of this type repeats the branch.
                        ExlRow row = ExlDataMgr.WorldBuilding.GetRowById(build.res.wonderId); 
                        if (row != null)
                        {
                            res = row.GetRowField(ExlField_WorldBuilding.Res).ToString();
                            x = (int)row.GetRowField(ExlField_WorldBuilding.X);
                            y = (int)row.GetRowField(ExlField_WorldBuilding.Y);
                            WaterScale = (float)row.GetRowField(ExlField_WorldBuilding.WaterScale);
                        }

                        SetTexture(res, x, y, false, true, false, 1, 1);
                        ToSetDeepSeaTexture(build);
                        ToSetBaseTexture(build);
                        DisplayName(build.res);
                        transform.localEulerAngles = new Vector3(90, 180, 0);
                        SetWaterEffect(true, WaterScale);                        
                        //设置奇迹泡泡                       
                        ShowWonderBubble(build.res);
                    }
                    else
                    {
                        // The building types left over end the scan after one matching row.
                        ToSetDeepSeaTexture(build);
                        ToSetBaseTexture(build);
                        
                        // Fortress buildings show only their texture, with no name.
                        if(build.res.type == ExlField_WorldBuilding.Fortress)
                        {
                            UnDisplayName();
                            SetTexture(res, x, y, false, true, false, 1, 1);
                        }
                        else if(Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(94).ToString()))
                        {
                            SetTexture("Textures/WroldLand/BaseLand/daoyu/world_dikuai11", -1, -1, false, true, false, 1, 1);
                            transform.localEulerAngles = new Vector3(90, 180, 0);
                            SetWaterEffect(true, 0.25f);
                        }
                        else
                        {
                            SetTexture(res, x, y, false, true, false, 1, 1);
                            DisplayName(build.res);                        
                            transform.localEulerAngles = new Vector3(90, 180, 0);
                            SetWaterEffect(true,WaterScale);
                        }
                        
                        break;
                    }
                }
            }
        }
        else if ( build != null && build.Data != null && build.Data.landType == ExlField_WorldLand.Stronghold)
        {
           // The first WorldLand row of the stronghold type gives the offset and rotation; if
           // there is none, 0 and 0 are passed on and still count as offsets, unlike -1.
           int xls = 0;
           int yls = 0;
            for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
            {
                int wt = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                if (wt == ExlField_WorldLand.Stronghold)
                {
                     xls = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                     yls = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());
                    ToSetBaseTexture(build);
                    int rotationLS = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
                    if (rotationLS == 1)
                    {
                        transform.localEulerAngles = new Vector3(90, 180, 180);
                    }
                    else
                    {
                        transform.localEulerAngles = new Vector3(90, 180, 0);
                    }
                    UnDisplayName();
                    break;
                }
            }
            // lslv is the pirate level and numAtt the count; both are worked out below and then
            // choose the texture and label.
            int lslv = 0;
            int numAtt = 0;
            bool isShowPirateEffect = false;
            if (worldLandData != null)
            {
                // A running countdown turns on the pirate effect and re-saves the known level and
                // count, from PirateMgr's entry or else from the JSON kept in PlayerPrefs under
                // "Pirate" plus x plus y (x 12, y 34 gives "Pirate1234").
                int time = Game.PirateMgr.GetCountDown(worldLandData.xIndex, worldLandData.yIndex);
                if (time > 0)
                {
                    worldLandData.SetPirateEffect(time);
                    isShowPirateEffect = true;
                    
                    if(Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex) != null)
                    {
                        lslv = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex).Level;
                        numAtt = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex).num;
                        Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                    }
                    else
                    {
                        string st = PlayerPrefs.GetString("Pirate" + build.xIndex + build.yIndex);
                        if (!string.IsNullOrEmpty(st))
                        {
                            Hashtable hash = (Hashtable)NGUIJson.jsonDecode(st);
                            lslv = int.Parse(hash["level"].ToString());
                            numAtt = int.Parse(hash["num"].ToString());
                            Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                            GameDebug.Log("从新缓存一下","MyDebug=");
                        }
                    }
                }
                else
                {
                    // With no countdown, PirateMgr is given the land coordinates rather than the
                    // unit indices.
                    Game.PirateMgr.ContainPirateCDAndSendMessage(p.x, p.y);
                }
            }
            // The cached level and count are kept only while they were stored at the current
            // stronghold level on the current day; otherwise a new level and count are rolled and
            // saved. This overrides what the countdown step found.
            if (Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex) != null)
            {
                int ste = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex).StrongholdLevel;
                int dt = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex).DayTime;
          
                if (ste == Game.PirateMgr.StrongHoldLevelForPirate && dt == Game.PirateMgr.GetDay())
                {
                    lslv = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex).Level;
                    numAtt = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + build.yIndex).num;
                }
                else
                {
               
                    lslv = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                    numAtt = GetPirateNum(lslv);
                    Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                }
            }
            else
            {
               
                // Without an entry in memory, the PlayerPrefs JSON is used under the same
                // stronghold-level and day check; missing keys or an old entry lead to a new roll.
                string hash = PlayerPrefs.GetString("Pirate" + build.xIndex + build.yIndex);


                if (string.IsNullOrEmpty(hash))
                {
                   
                    lslv = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                    numAtt = GetPirateNum(lslv);
                    Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                }
                else
                {
                    Hashtable ht = (Hashtable)NGUIJson.jsonDecode(hash);
                    if (ht.ContainsKey("StrongholdLevel") && ht.ContainsKey("DayTime"))
                    {
                        int ste = int.Parse(ht["StrongholdLevel"].ToString());
                        int dt = int.Parse(ht["DayTime"].ToString());
                        if (ste == Game.PirateMgr.StrongHoldLevelForPirate && dt == Game.PirateMgr.GetDay())
                        {
                            lslv = int.Parse(ht["level"].ToString());
                            // A stored level of 0 also leads to a new roll.
                            if (lslv == 0)
                            {
                                lslv = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                                numAtt = GetPirateNum(lslv);
                                Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                            }
                            else
                            {
                                numAtt = int.Parse(ht["num"].ToString());
                                if (numAtt >= 4)
                                {

                                    numAtt = 0;
                                }
                                // A valid stored pair is put back into PirateMgr's memory cache
                                // without being saved again.
                                Game.PirateMgr.SetADictionary("Pirate" + build.xIndex + build.yIndex, build.xIndex, build.yIndex, (short)lslv, (short)numAtt);
                            }

                        }
                        else
                        {                           
                            lslv = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                            numAtt = GetPirateNum(lslv);
                            Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                        }
                    }
                    else
                    {                        
                        lslv = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                        numAtt = GetPirateNum(lslv);
                        Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, lslv, numAtt);
                    }
                }
            }
            // Counts of 4 and over become 0, so the texture lookup gets a count from 0 to 3.
            if(numAtt >= 4)
            {
                numAtt = 0;
            }

            res = ExlField_WorldBuilding.GetPirateRes(lslv, numAtt);
            
            SetTexture(res, xls, yls, false, true, false, 1, 1);
            DisplayPirateName(lslv, numAtt, isShowPirateEffect);

            // Effect rows are chosen by the pirate level's range; each matching row is applied in
            // turn, so the last one wins, and the water stays hidden.
            for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
            {
                int Minlevel = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Min).ToString());
                int Maxlevel = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Max).ToString());
                if (lslv >= Minlevel && lslv <= Maxlevel)
                {
                    string effectRes1 = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectRes).ToString();
                    float EffectScale1 = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectScale).ToString());
                    float EffectX1 = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectX).ToString());
                    float EffectY1 = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectY).ToString());
                    int EffectLayer1 = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectLayer).ToString());
                    float WaterScale1 = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WaterScale).ToString());
                    SetWaterEffect(false, WaterScale1);

                    SetLandEffect(true, effectRes1, EffectScale1, EffectX1, EffectY1,EffectLayer1);
                }
            }

        }
        else if(build != null && build.Data != null && 
               (build.Data.landType >= (int)WorldLandTypeId.FOREST && build.Data.landType <= (int)WorldLandTypeId.SAND))
        {
           
            // Only land positions with x a multiple of 8 and y a multiple of 16 draw the large
            // terrain texture, for example 16,32; a cell such as 17,32 gets a hidden placeholder
            // instead. Each matching row is applied, with no break.
            if (p.x % 8 == 0 && p.y % 16 == 0)
            {
              
                for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
                {
                    int wt = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                    if (wt == build.Data.landType)
                    {
                        res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                        int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                        int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                        float a = 1;
                        float scale = float.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandScale).ToString());
                        SetTexture(res, x, y, false, true, false, a, scale);
                    }
                }
            }
            else
            {
                SetTexture("Textures/WroldLand/BaseLand/SJ-qiancheng", -1, -1, false, false, false, 1, 1);
            }
           
        }else if (build.Data != null && build.Data != null && build.Data.landType >= (int)WorldLandTypeId.RiftStart 
            && build.Data.landType <= (int)WorldLandTypeId.RiftEnd)
        {            
            // The main mesh gets a hidden water texture, and the rift texture goes on the deep-sea
            // child, scaled by waterType as non-abyss.
            for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
            {
                int type = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                if (type == build.Data.landType)
                {
                    res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                    int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                    int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                    SetTexture("Textures/WroldLand/BaseLand/water", -1, -1, false, false, false, 1, 1);
                    SetDeepSeaTexture(res, build.Data.waterType, -1, -1, false);
                }
            }
            UnDisplayName();
        }
        else
        {
            // Rows are matched by ID against waterType; without Data the first row matches. The
            // loop stops at the first match.
            for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
            {
                int id = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.ID).ToString());
                float WaterScale = float.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.WaterScale).ToString());

                if (build.Data == null || (build.Data != null && id == build.Data.waterType))
                {
                    res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                    int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                    int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                    // Any land type other than Dry, Sea, Abyss and Wonder is drawn shown, with
                    // water.
                    if (build.Data != null && build.Data.landType != WorldLand.Dry &&
                         build.Data.landType != WorldLand.Sea && build.Data.landType != WorldLand.Abyss && build.Data.landType != WorldLand.Wonder)
                    {

                        
                        SetTexture(res, x, y, false, true, false, 1, 1);                        
                        ToSetBaseTexture(build);
                        SetWaterEffect(true, WaterScale);
                    }
                    else if (build.Data != null && build.Data.landType == WorldLand.Wonder)
                    {
                        // Wonder land moves the shared WorldQiji here; the texture is shown only
                        // when something stands on the tile.
                        if (WorldQiji != null)
                        {                           
                            WorldQiji.SetActive(true);
                            WorldQiji.transform.localPosition = gameObject.transform.parent.localPosition;
                        }
                        else
                        {
                            GameObject wonder = GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WorldQiJi", false, true, true) as GameObject;
                            WorldQiji = NGUITools.AddChild(gameObject.transform.parent.parent.gameObject, wonder);
                            WorldQiji.transform.localPosition = gameObject.transform.parent.localPosition;
                        }

                        if (build.res == null)
                        {
                            SetTexture(res, x, y, true, false);
                        } else {
                            SetTexture(res, x, y, true, true);
                        }

                    }
                    else if (build.Data != null && build.Data.landType == WorldLand.Sea)  //海
                    {
                        // Sea textures are hidden; the deep-sea child is added except on the cells
                        // isGreatWall picks out.
                        if (isGreatWall(build.xIndex, build.yIndex))
                        {
                            SetTexture(res, x, y, false, false);
                        }
                        else 
                        {
                            SetTexture(res, x, y, false, false);
                            ToSetDeepSeaTexture(build);
                        }

                        
                    }
                    else 
                    {
                        //深渊
                        if (build.Data != null && build.Data.landType == WorldLand.Abyss)
                        {
                            // Abyss creates WorldQiji at a fixed position only when none exists
                            // yet; Abyss and Dry both draw a hidden texture.
                            if(WorldQiji == null) { 
                                GameObject wonder = GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WorldQiJi", false, true, true) as GameObject;
                            WorldQiji = NGUITools.AddChild(gameObject.transform.parent.parent.gameObject, wonder);
                            WorldQiji.transform.localPosition = new Vector3(65664, 65472, -107.63f);
                            }
                        }
                        SetTexture(res, x, y, false, false);
                    }

                    // A Rotation of 1 turns the tile 180 degrees around z; any other value keeps
                    // 0.
                    int rotation = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
                    if (rotation == 1)
                    {
                        transform.localEulerAngles = new Vector3(90, 180, 180);
                    }
                    else
                    {
                        transform.localEulerAngles = new Vector3(90, 180, 0);
                    }

                    UnDisplayName();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Takes unit coordinates. One single cell matches, then anything outside the box 507 to 518 by
    /// 1019 to 1031 fails, and inside it a cell matches when x + y or y - x hits one of the listed
    /// values. For example, 510,1021 has a sum of 1531 and matches; 512,1025 (sum 1537, difference
    /// 513) does not.
    /// </summary>
    bool isGreatWall(int unitx, int unity)
    {
        {
            if(unitx == 519 && unity == 1025)
            {
                return true;
            }
            if (unitx < 507 || unitx > 518 || unity < 1019 || unity > 1031) return false;
            if (unitx + unity == 1532 || unitx + unity == 1531 || unitx + unity == 1544 || unitx + unity == 1543 || 
                unity - unitx == 518 || unity - unitx == 506 || unity - unitx == 519 || unity - unitx == 507)
            {
                return true;
            }            
        }
        return false;
    }


    /// <summary>
    /// A smaller redraw from the row whose ID equals waterType: it clears the base, the deep sea
    /// and the level but not effects, the bubble or the water, and with Data null it draws nothing.
    /// </summary>
    public void LoadBaseWorldLandRes(WorldLandData build)
    {
        string res = string.Empty;

        worldLandData = build;

        DisBaseTexture();
        DisDeepSeaTexture();
        UnDisplayLevel();


        for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
        {
            int id = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.ID).ToString());
            if (build.Data != null && id == build.Data.waterType)
            {
                res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                SetTexture(res, x, y, false, true, false, 1, 1);
                ToSetBaseTexture(build);
                int rotation = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
                if (rotation == 1)
                {
                    transform.localEulerAngles = new Vector3(90, 180, 180);
                }
                else
                {
                    transform.localEulerAngles = new Vector3(90, 180, 0);
                }
                UnDisplayName();
                break;
            }
        }
        
    }

    /// <summary>
    /// Scans every row without stopping, so the last row whose ID matches is returned; null when
    /// none matches.
    /// </summary>
    WorldLandObjStruct GetBaseLandStruct(int type)
    {
        WorldLandObjStruct structData = null;
        for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
        {
            int id = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.ID).ToString());
            if (id == type)
            {
                structData = new WorldLandObjStruct();
                structData.res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                structData.x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                structData.y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());
                structData.ro = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
            }
        }
        return structData;
    }


    /// <summary>
    /// Picks a pirate level by weights from a comma list. Each weight moves the candidate one level
    /// up from min until the random draw falls inside a weight; the result is capped at max.
    /// </summary>
    public static int GetPirateLevel(int min, int max , bool WorldAttackData = false )
    {
        int level = 0;
        // With this flag the random weights are skipped and the table's attack level is
        // returned as is.
        if(WorldAttackData)
        {
            level = ExlField_PirateRnd.GetAttackLevel();
            return level;
        }
        else
        {
            string pro = ExlField_PirateRnd.GetPro();
            string[] ss = pro.Split(',');
            int total = 0;
            for (int i = 0; i < ss.Length; ++i)
                total += int.Parse(ss[i]);

            // Random.value lies in [0, 1], so sed lies in 0 to total. With weights "50,30,20", min
            // 3 and max 10, a draw of 65 passes the first weight (65 - 50 = 15), falls inside the
            // second (15 - 30 < 0) and returns 4.
            int sed = (int)(Random.value * total);
            for (int i = 0; i < ss.Length; ++i)
            {
                sed -= int.Parse(ss[i]);
                if (sed < 0)
                {
                    if (min < max)
                    {
                        return min;
                    }
                    else
                    {
                        return max;
                    }
                }
                min++;
            }
        }
        // Reached only when the draw equals total, as with Random.value exactly 1: min has then
        // moved up once per weight and is still capped at max.
        if (min < max)
        {
            return min;
        }
        else
        {
            return max;
        }
    }

    /// <summary>
    /// Counts the PirateData rows at this level and returns a random index below that count. With 3
    /// rows the result is 0, 1 or 2, and 3 only when Random.value is exactly 1; a level with no
    /// rows gives 0.
    /// </summary>
    public static int GetPirateNum(int level)
    {
        int sum = 0;
        ExlRow rw = null;
        for (int i = 0; i < ExlDataMgr.PirateData.GetRowCount(); i++)
        {
            rw = ExlDataMgr.PirateData.GetRowByIndex(i);
            if (rw != null && (int)rw.GetRowField(ExlField_PirateData.Pirate_LV) == level)
            {
                sum++;
            }
        }

        int v = (int)(Random.value * sum);

        return v;
    }
}
