/*
 * Two world-map info panels. WorldLandResUIInfo shows a resource tile: Init stores the
 * WorldLandData and calls InitRes. InitRes sorts the tile by owner, fills icon, level, quantity
 * and note from the WorldBuilding table, and places a set of buttons on a two-column grid. Because
 * InitRes is also subscribed to land resource changes, later updates for the same point redraw the
 * panel, and Update estimates gathering progress once per second. WorldLandUIInfo shows an empty
 * land tile and handles occupy and teleport; a teleport passes march and buff checks and an item
 * confirmation before it is sent. Both panels close on MoveInWorld.
 */
using UnityEngine;
using net_pb;
using System;

// For res
public class WorldLandResUIInfo : ComponentBase
{
    /// <summary>
    /// Button grid: two column x offsets and three row y offsets; row one (-98) and row three
    /// (-146) serve four-button layouts, row two (-122) the two-button ones.
    /// </summary>
    const int width1 = -100;
    const int width2 = 100;

    const int heigth1 = -1 * 98;
    const int heigth2 = -1 * 122;
    const int heigth3 = -1 * 146;

    public GameObject AttackBtn;
    public GameObject OccupyBtn;
    public GameObject ScoutBtn;
    public GameObject ProfileBtn;
    public GameObject InfoBtn;
	public GameObject GoHomeBtn;

    public UIProgressBar bar;
    public UILabel barLabel;

    public UISprite Icon;
    public UILabel Level;
    public UILabel Quantity;
    public UILabel Owner;
    public UILabel Info;
    public UILabel Note;
	public UILabel PositionLabel;
	
    /// <summary>
    /// Set by Init; Update reads myData.res every frame, so Init must run before the first Update.
    /// </summary>
    private WorldLandData myData;
    private PBMarchInfo marchInfo;
    /// <summary>
    /// Level of the last accepted resource, also sent when scouting.
    /// </summary>
    int level;
    private void OnEnable()
    {
        Singleton<Game>.Instance.MoveInWorld += FinishWindow;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
    }
	public void FinishWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_PANEL);
	}
    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so updates are still received while the
        // panel is disabled.
        Singleton<Game>.Instance.S2CLandResChangeEvt += InitRes;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CLandResChangeEvt -= InitRes;
    }

    /// <summary>
    /// Owner class from GetType; Update and the button layout branch on it.
    /// </summary>
    int type;
    PBRss res;
    // 0:无主空地 1：自己 2: 盟友 3: 其他
    private int GetType(PBRss rss)
    {
        int type = 0;

        // Only the Occupied state gives a nonzero class; a tile in any other state counts as free
        // whatever its roleId.
        if (rss.state == (int)ERssState.Occupied)
        {
            if(rss.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                type = 1;
            }
            else if(Game.AlliancesMgr.isInMyAlliance(rss.roleId))
            {
                type = 2;
            }
            else
            {
                type = 3;
            }
        }

        return type;
    }
    /// <summary>
    /// Linear scan returning the first WorldBuilding row whose type matches, or null; InitRes,
    /// OnInformation and OnCollect read fields of the result.
    /// </summary>
    private ExlRow GetRowData(int type)
    {
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); ++i)
        {
            ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            int tmpType = (int)(row.GetRowField(ExlField_WorldBuilding.WorldBuildingType));
            if (tmpType == type)
                return row;
        }

        return null;
    }
    /// <summary>
    /// Seconds until the next refresh, counted down in real time.
    /// </summary>
    float refreshCountTime;
    void Update()
    {
        if (myData.res == null)
        {
            return;
        }

        if (myData.res.state != (int)ERssState.Occupied)
        {
            return;
        }

        PBMarchInfo marchInfo = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, (int)ETargetType.TargetEnemy); 
        if (refreshCountTime > 0)
        {
            refreshCountTime -= RealTime.deltaTime;
            return;
        }
        
        // After a refresh the next one happens one second later.
        refreshCountTime = 1f;
        if (type == 1)
        {
            if (marchInfo != null)
            {
                // A march carrying nothing shows "0/0" with a full bar.
                if (marchInfo.getCount == 0)
                {
                    barLabel.text = "0/0";
                    bar.value = 1f;
                }
                else if (marchInfo.curTime <= marchInfo.targetTime)
                {
                    // Gathered so far = getCount / targetTime * curTime, floored: 1200 over 60 s
                    // at 15 s gives 300, label "300/1200", bar 0.25. Once curTime passes
                    // targetTime the display is left as it was.
                    float plunder = (marchInfo.getCount / marchInfo.targetTime * marchInfo.curTime);
                    plunder = Mathf.Floor(plunder);
                    barLabel.text = GameCoinUtil.ToQianFenHaoString((long)plunder) + "/" + GameCoinUtil.ToQianFenHaoString((long)marchInfo.getCount);
                    bar.value = marchInfo.curTime / marchInfo.targetTime;
                    // Remaining = leftCount minus the gathered share, clamped at zero and rounded
                    // up: 5000 - 0.25 * 1200 = 4700.
                    float _lQuantity = myData.res.leftCount - bar.value * marchInfo.getCount;
                    if (_lQuantity < 0f)
                    {
                        _lQuantity = 0f;
                    }

                    _lQuantity = Mathf.Ceil(_lQuantity);
                    if (_lQuantity < 0)
                        _lQuantity = 0;
                    Quantity.text = GameCoinUtil.ToQianFenHaoString((long)_lQuantity);
                }
            }
        }
        else
        {
            if (type == 0)
            {
                return;
            }
            // For other owners the march comes from the World cache rather than the player's own
            // march list; free tiles returned above.
            marchInfo = World.Instance.GetCachedMarchByIndex(myData.res.point.x, myData.res.point.y, (int)ETargetType.TargetEnemy);
            if (marchInfo != null)
            {
                if (marchInfo.getCount != 0 && marchInfo.curTime <= marchInfo.targetTime)
                {
                    // Same remaining-quantity estimate as the player's own case, without touching
                    // the bar.
                    float _lQuantity = myData.res.leftCount - (marchInfo.curTime / marchInfo.targetTime * marchInfo.getCount);
                    if (_lQuantity < 0f)
                    {
                        _lQuantity = 0f;
                    }

                    _lQuantity = Mathf.Ceil(_lQuantity);
                    if (_lQuantity < 0)
                        _lQuantity = 0;

                    Quantity.text = GameCoinUtil.ToQianFenHaoString((long)_lQuantity);
                }
            }
        }
    }

    void InitRes(PBRss res)
    {
        // Once a resource is shown, only updates for the same point are accepted; null or another
        // point is ignored. The first call has no such check, so its res must be non-null.
        if (this.res != null)
        {
            if (res == null || this.res.point.x != res.point.x || this.res.point.y != res.point.y)
            {
                return;
            }
        }

        level = res.level;
        this.res = res;
        type = GetType(res);
		// The row is looked up by res.type; its name and Tip fields are read below.
		ExlRow row = GetRowData(res.type);

		if (PositionLabel != null) {
			WorldUnit unit = World.TransformLandToUnit(res.point.x,res.point.y);
			// Land point goes to a world unit, then to view coordinates for display.
			unit = World.TransformUnitToViewUnit(unit.x,unit.y);
			PositionLabel.text = ExlDataMgr.GetText(1055) + " X:"+unit.x+"     Y:"+unit.y;
		}

        string resName = row.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString();
        Level.text = "Lv " + level + " " + resName;
        switch (res.type)
		{
            case (int)EWorldBuildingType.FOOD:
                Icon.spriteName = "TY-liangshi";
			break;
            case (int)EWorldBuildingType.WOOD:
                Icon.spriteName = "TY-mutou";
			break;
            case (int)EWorldBuildingType.STONE:
                Icon.spriteName = "TY-shitou";
			break;
            case (int)EWorldBuildingType.IRON:
                Icon.spriteName = "TY-tiekuang";
			break;
            case (int)EWorldBuildingType.SILVER:
                Icon.spriteName = "TY-yinbi";
			break;
            case (int)EWorldBuildingType.GOLD:
                Icon.spriteName = "ANicom-jinbi";
                break;
            default:
                Icon.spriteName = string.Empty;
                break;
        }

        // The initial quantity is floored; Update later rounds its estimate up.
        Quantity.text = GameCoinUtil.ToQianFenHaoString((long)Mathf.Floor(res.leftCount));

		int intro = (int)(row.GetRowField(ExlField_WorldBuilding.Tip));
        Note.text = ExlDataMgr.GetText(intro);


        // Clear
        if (AttackBtn.activeSelf)
        {
            AttackBtn.SetActive(false);
        }

        if (OccupyBtn.activeSelf)
        {
            OccupyBtn.SetActive(false);
        }

        if (ScoutBtn.activeSelf)
        {
            ScoutBtn.SetActive(false);
        }

        if (ProfileBtn.activeSelf)
        {
            ProfileBtn.SetActive(false);
        }

        if (InfoBtn.activeSelf)
        {
            InfoBtn.SetActive(false);
        }
		if (GoHomeBtn.activeSelf)
		{
			GoHomeBtn.SetActive(false);
		}
        // Every button and the bar are hidden first, so only the ones chosen for the current class
        // are shown.
        if (bar.gameObject.activeSelf)
        {
            bar.gameObject.SetActive(false);
        }


        // Free and own tiles get two buttons on row two; ally and other tiles get profile and
        // scout on row one and info and attack on row three.
        if (type == 0)
        {
            // 无主空地
            Owner.text = ExlDataMgr.GetText(1060);

            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth2, 0);

            OccupyBtn.SetActive(true);
            OccupyBtn.transform.localPosition = new Vector3(width2, heigth2, 0);
        
        }
        else if (type == 1)
        {
            // 自己的
            Owner.text = res.roleName;

            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth2, 0);

			GoHomeBtn.SetActive(true);
			GoHomeBtn.transform.localPosition = new Vector3(width2, heigth2, 0);
			
			// The bar appears only when the player has a march at this point; it starts at zero
			// until Update fills it.
			PBMarchInfo marchInfo = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, (int)ETargetType.TargetEnemy); 
			if (marchInfo != null)
			{
				bar.gameObject.SetActive(true);
				bar.value = 0f;
				barLabel.text = "0/" + GameCoinUtil.ToQianFenHaoString((long)marchInfo.getCount);
			}
        }
        else if (type == 2)
        {
            // 盟友的
            Owner.text = res.roleName;

            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, heigth1, 0);
            
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, heigth1, 0);
            // For an ally's tile, scout and attack are shown but disabled; for other owners they
            // are enabled.
            ScoutBtn.GetComponent<UIButton>().isEnabled = false;

            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth3, 0);

            AttackBtn.SetActive(true);
            AttackBtn.transform.localPosition = new Vector3(width2, heigth3, 0);  
            AttackBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else if(type == 3)
        {
            // 其他
            Owner.text = res.roleName;

            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, heigth1, 0);
            
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, heigth1, 0);
            ScoutBtn.GetComponent<UIButton>().isEnabled = true;

            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth3, 0);

            AttackBtn.SetActive(true);
            AttackBtn.transform.localPosition = new Vector3(width2, heigth3, 0); 
            AttackBtn.GetComponent<UIButton>().isEnabled = true;
        }
    }

    public void Init(WorldLandData data)
    {
        myData = data;
        
        InitRes(data.res);
    }
	private void OnGoHome()
	{
		if (myData == null || myData.res == null)
		{
			return;
		}
		
		// A result of -1 means no march at this point, and nothing is sent.
		int marchId = Game.MyMarchListMgr.GetBattleMarchIdByIndex(myData.res.point.x, myData.res.point.y);
		if(marchId == -1)
		{
			return;
		}
		GameSendMsg.C2SMarchGoHome(marchId);
		
		WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
	}
    private void OnOccupy()
    {
        WorldUIMain.Instance.OnOccupy(myData);
        WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
    }

    private void OnAttack()
    {
        WorldUIMain.Instance.OnWorldAttack(myData.res, myData.xIndex, myData.yIndex);
    }

    private void OnProfile()
    {
        WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
        WorldUIMain.Instance.OnProfile(myData.res.roleId, myData.res.userId, null);
    }

    private void OnScout()
    {
        WorldUIMain.Instance.OnWorldScout(myData.xIndex, myData.yIndex, false, level, 0);
    }

    private void OnInformation()
    {
		// Uses the last resource accepted by InitRes and the row's Info text id.
		ExlRow row = this.GetRowData(res.type);
		int intro = (int)(row.GetRowField(ExlField_WorldBuilding.Info));
        string information = ExlDataMgr.GetText(intro);

        ComponentBase comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CommonPrefab/RescouseInfoUI", EUIWINDOWSTYPE.TYPE_CHILD);
        if (comp == null)
        {
            return;
        }
        (comp as RescouseInfoUI).InitRescouse(res.type, res.level, information);
    }

    private void OnCollect()
    {
        WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);

		ExlRow row = this.GetRowData(res.type);

        // Collect name is text 159, then the level, a space and the building name.
        string tmpName = ExlDataMgr.GetText(159) + myData.res.level + " " + row.GetRowField(ExlField_WorldBuilding.WorldBuildingName);
        WorldUIMain.Instance.OnCollect(myData.xIndex, myData.yIndex, tmpName);

    }
}

/// <summary>
/// Info panel for an empty land tile: shows land name, server name and view position, and offers
/// occupy and teleport.
/// </summary>
public class WorldLandUIInfo : ComponentBase {
    // For res
    public UILabel Type;
    public UILabel Kingdom;
    public UILabel Position;
    public GameObject TeleportBtn;
    public GameObject OccupyBtn;

    int level;
    private WorldLandData myData;
    public void Init(WorldLandData data, GameObject parent, string kingdom, bool isWater = false)
    {
        myData = data;
        // Without tile data, waterType 1 is used as the WorldLand key; OnCollect uses the same
        // fallback.
        int landType = 1;
        if (data.Data != null)
        {
            landType = data.Data.waterType;
        }

        Type.text = ExlDataMgr.WorldLand.GetField(landType, ExlField_WorldLand.LandName).ToString();
        Kingdom.text = Singleton<Game>.Instance.ServerName;
        WorldUnit tmpUnit = World.TransformUnitToViewUnit(data.xIndex, data.yIndex);
        Position.text = "X:" + tmpUnit.x + " Y:" + tmpUnit.y;
        // Tower tiles disable occupy; water tiles disable both teleport and occupy.
        if (data.Data != null && data.Data.landType == (int)EWorldLandType.TOWER)
        {
            OccupyBtn.GetComponent<UIButton>().isEnabled = false;
        }

        if (isWater)
        {
            TeleportBtn.GetComponent<UIButton>().isEnabled = false;
            OccupyBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

	void OnEnable()
	{
		Singleton<Game>.Instance.MoveInWorld += FinishWindow;
	}
	void OnDisable()
	{
		Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
	}
	public void FinishWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_PANEL);
	}

    private void OnOccupy()
    {
        WorldUIMain.Instance.OnOccupy(myData);
    }
    
    private void OnTeleport()
    {
        WorldUnit unit = World.TransformUnitToLand(myData.xIndex, myData.yIndex);
        // Any battle march in progress blocks teleport.
        if(Game.MyMarchListMgr.MyBattleMarchInfoList.Count != 0)
        {
            MessageCase message = new MessageCase();
            message.ShowSingleBtn(ExlDataMgr.GetText(1202), WorldUIMain.Instance.CenterCityUI);
            return;
        }
		// On a tower, a held OTHER_UNABLEIN buff refuses the teleport with text 183, formatted
		// with the time left when the buff record is found. For example, end_time 1000 with server
		// time / 1000 at 940 gives 60 seconds.
		if (myData.Data != null && myData.Data.landType == (int)EWorldLandType.TOWER)
		{	
			if(Game.BufferMgr.IsContainsBuff(BoostsEnum.OTHER_UNABLEIN))
			{
				net_pb.PBBoostsLimitCount data = BufferMgr.GetBufferByID((int)net_pb.E_BOOSTS_TYPE.OTHER_UNABLEIN, BufferEnums.ITEM_USE);
	            string strInfo = ExlDataMgr.GetText(183);
                if (data != null)
                {
                    int leftTime = (int)Mathf.Abs(data.end_time - (Game.GetServerTimeSeconds() / 1000));
                    string strTime = DateTimeExtend.ToSmartTimeFormatString(leftTime);
                    strInfo = string.Format(strInfo, strTime);
                }

	            MessageCase message = new MessageCase();
	            message.ShowSingleBtn(strInfo, WorldUIMain.Instance.CenterCityUI, null, null, null, false, false);
	            return;
			}
            else if (!Game.BufferMgr.IsCanTeleportToSenLin())
			{
				MessageCase message = new MessageCase();
				message.Show(ExlDataMgr.GetText(182), WorldUIMain.Instance.CenterCityUI, OnTeleportGo, null, unit, null, string.Empty, 0);
				return;
			}
		}
		
		OnTeleportGo(unit);
	}
	
	void OnTeleportGo(object obj)
	{
		// obj must be the WorldUnit built in OnTeleport from TransformUnitToLand.
		WorldUnit unit = (WorldUnit)obj;
        ComponentBase item = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
        if (item == null)
        {
            return;
        }

        (item as ItemSingle).InitItemSingle(((int)EITEMID.SCROLLTELEPORT), ConfirmTeleport, unit, "Use Item", 0, "Target");
    }

    /// <summary>
    /// Callback from ItemSingle after the teleport item is confirmed; sends the land coordinates,
    /// then closes the info window.
    /// </summary>
    void ConfirmTeleport(object data)
    {
        WorldUnit unit = (WorldUnit)data;
        GameSendMsg.C2STeleport(unit.x, unit.y);
        WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
    }

    private void OnCollect()
    {
        WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
        WorldUIMain.Instance.OnCollect(myData.xIndex, myData.yIndex, ExlDataMgr.WorldLand.GetField(myData.Data != null ? myData.Data.waterType : 1, ExlField_WorldLand.LandName).ToString());
    }
}
