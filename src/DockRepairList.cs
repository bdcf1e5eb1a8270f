/*
 * One row in the dock's repair list, standing for one damaged ship type. Init reads the ship's
 * table row to fill in the labels, the per-unit repair time and the picture. It then syncs with
 * the hospital's TroopToHeal list. The player picks RepairNum with the plus and minus buttons or
 * the slider, and ClickAddToQueue writes that amount into TroopToHeal, replacing any earlier entry
 * for the ship. ChoiceBtn follows the global queue timers, so it stays disabled while a healing
 * queue runs. Init must run before the click handlers, because they read MInfo, Dockui and SV.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class DockRepairList : MonoBehaviour
{
    private const string Red = "[FF5353]";
    private const string Green = "[9BFF7C]";

    public UISprite TypeGun;
    public UILabel TypeLabel;//id 类型名
    public UILabel nameLabel;//名字
    public UILabel AllNum;//待维修数量
    public UILabel SelectNum;//已添加到维修队列数量
    public UITexture Photo;
    public UIButton AddQueueBtn;
    public UISlider slider;//待维修slider

    public UILabel SelectTime;//待维修时间
    public UILabel SelectRepairNum;//待维修数值
    public UISprite OpenSprite;
    public UIButton ChoiceBtn;

    public UIPlayTween playtween;
    public GameObject SpecialEffect;

    [HideInInspector]
    public bool Opend = false;
    private int NeedOil;    //需要锰
    private int NeedEnergy; //需要稀土
    private int NeedAranium;//需要铝
    /// <summary>
    /// Time for one unit after the speed boost, so SelectTime shows needtime multiplied by
    /// RepairNum.
    /// </summary>
    private float needtime; //需要时间
    private float RepairSpeed;//维修速度
    private S2CTroopInfo MInfo;
    private bool CantMove = false;

    private int AddedNum; //已添加到维修队列数量
    [HideInInspector]
    public int RepairNum;//选中维修数量

    private int AllRepairNum;//待维修上限

    /// <summary>
    /// Count already stored in TroopToHeal for this ship, or 0 if it has no entry.
    /// </summary>
    private int AllToRepairNum;//待维修队列中的数量

    private DockUI Dockui;
    private UIScrollView SV;

    private int ShipID;
    private bool Isrepairing = false;

    private Color Zhanlie = new Color(1f, 0.3254902f, 0.3254902f, 1f);
    private Color Xunyang = new Color(0.60784316f, 1f, 0.4862745f, 1f);
    private Color Quzhu = new Color(1f, 0.84705883f, 0.3882353f, 1f);

    void OnEnable()
    {
        Game.HospitalMgr.OnTroopHealChangeEvt += CheckHealNum;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        InitChoiceBtn();
    }

    void OnDisable()
    {
        Game.HospitalMgr.OnTroopHealChangeEvt -= CheckHealNum;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    /// <summary>
    /// Disables ChoiceBtn as soon as a healing timer reports progress. OnQueueTimeFinish turns it
    /// back on.
    /// </summary>
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        if (qInfo.type == (uint) QueueTimeType.QUEUE_HEALING)
        {
            ChoiceBtn.isEnabled = false;
        }
    }

    //初始化维修按钮
    void InitChoiceBtn()
    {
        // The same check on enable covers a healing queue that started while this row was inactive
        // and missed the update event.
        for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
        {
            if (Game.QueTimeMgr.QueueTimeList[i].type == (int)QueueTimeType.QUEUE_HEALING)
            {
                ChoiceBtn.isEnabled = false;
                return;
            }
        }
        ChoiceBtn.isEnabled = true;
    }

    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_HEALING)
        {
            ChoiceBtn.isEnabled = true;
        }
    }
    public void Init(S2CTroopInfo info,UIScrollView sv,DockUI dockui,bool isrepair)
    {
        Isrepairing = isrepair;
        SV = sv;
        Dockui = dockui;
        ExlData exldata = ExlDataMgr.Ship;
        ShipID = info.id;

        ExlRow row = exldata.GetRowById(info.id);
        if (row == null) return;

        NeedOil = (int)row.GetRowField(ExlField_Ship.HealOil);
        NeedEnergy = (int)row.GetRowField(ExlField_Ship.HealEnergy);
        NeedAranium = (int)row.GetRowField(ExlField_Ship.HealUranium);

        nameLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_Ship.ShipName));
        TypeLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_Ship.ShipTypeName));
        SetTypeBg(info.id);
        // The boost total works in units where 10000 means 100%. For example, a HealTime of 60
        // with a boost of 2500 gives 60 * 10000 / 12500 = 48 per unit.
        needtime = (int)row.GetRowField(ExlField_Ship.HealTime) * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));

        SelectNum.text = "0";
        AddedNum = 0;
        SelectNum.gameObject.SetActive(false);

        AllNum.text = GameCoinUtil.CoinFormat(info.count);

        MInfo = info;

        string res = row.GetRowField(ExlField_Ship.Res).ToString();
        Photo.mainTexture = GameAssetCache.LoadTexture(res, true, true, true);
        // Run after MInfo is set, because CheckHealNum matches TroopToHeal entries by MInfo.id.
        CheckHealNum();

        ResetDate();
    }

    #region 展开、收起命令
    public void OnClickOpenSprite()
    {
        CantMove = false;
        // The arrow sprite's name serves as the row's open or closed state.
        if (OpenSprite.spriteName == "TY-ANxiala_xia")
        {
            // Collapses every other row first, so at most one row is expanded when SetRes shows
            // this ship's costs.
            Dockui.closeAllRepairs();
            OpenSprite.spriteName = "TY-ANxiala_shang";
            Opend = true;
            ResetDate();
            Dockui.SetRes(ShipID);
        }
        else
        {
            OpenSprite.spriteName = "TY-ANxiala_xia";
            Opend = false;
            Dockui.SetRes(0);
        }

    }
    public void Playtween()
    {
        playtween.Play(true);
    }
    /// <summary>
    /// Called after the expand or collapse tween. It recomputes clipping for the new height. If the
    /// content no longer needs vertical scrolling, it repositions the view so no gap is left.
    /// </summary>
    public void TweenFinish()
    {
        SV.ResetClipping();
        if (!SV.shouldMoveVertically)
        {
            SV.RepositionLate();
        }
    }
    #endregion

    void SetTypeBg(int id)
    {
        // The remainder of the ship id picks the class icon and colour. A negative id gives a
        // negative remainder and falls into the last branch.
        if (id % 3 == 2)
        {
            TypeGun.spriteName = "TY-xunyangjianpao";
            TypeLabel.color = Xunyang;
        }
        else if (id % 3 == 1)
        {
            TypeGun.spriteName = "TY-zhanliejianpao";
            TypeLabel.color = Zhanlie;
        }
        else
        {
            TypeGun.spriteName = "TY-quzhujianpao";
            TypeLabel.color = Quzhu;
        }
    }

    #region 维修添加数量
    /// <summary>
    /// 每次打开界面需要刷新数据
    /// </summary>
    void ResetDate()
    {
        // Starts at the most that DockUI allows for this ship, capped at the damaged count. The
        // slider's full range is the whole damaged count.
        RepairNum = DockUI.MaxHeal(MInfo.id, MInfo.count, false);
        AllRepairNum = MInfo.count;
        if (RepairNum > MInfo.count)
        {
            RepairNum = MInfo.count;
        }
        SetSelectRepairNum();
        setSlider();
    }

    /// <summary>
    /// Mirrors this ship's TroopToHeal entry into the labels. A zero-count entry still counts as a
    /// match and hides the badge. When Isrepairing is set, AllNum adds the queued count back onto
    /// the damaged count.
    /// </summary>
    void CheckHealNum()
    {
        for (int i = 0; i < Game.HospitalMgr.TroopToHeal.Count; i++)
        {
            if (Game.HospitalMgr.TroopToHeal[i].id == MInfo.id)
            {
                if (Game.HospitalMgr.TroopToHeal[i].count != 0)
                {
                    AddedNum = Game.HospitalMgr.TroopToHeal[i].count;
                    SelectNum.text = GameCoinUtil.CoinFormat(Game.HospitalMgr.TroopToHeal[i].count);
                    SelectNum.gameObject.SetActive(true);
                }
                else
                {
                    SelectNum.gameObject.SetActive(false);
                }
                if (Isrepairing)
                {
                    AllNum.text = GameCoinUtil.CoinFormat(MInfo.count + Game.HospitalMgr.TroopToHeal[i].count);
                }
                else
                {
                    AllNum.text = GameCoinUtil.CoinFormat(MInfo.count);
                }
                AllToRepairNum = Game.HospitalMgr.TroopToHeal[i].count;
                return;
            }
        }
        // No entry found, so every queued value resets to zero.
        AllToRepairNum = 0;
        SelectNum.text = "0";
        AddedNum = 0;
        SelectNum.gameObject.SetActive(false);
    }
    public void ClickAddToQueue()
    {
        // The earlier queued count is kept so that only the difference is charged below. For
        // example, 3 queued before and 5 now charges 2; setting 0 refunds 3 and leaves no entry.
        int addedhass = 0;//之前加入维修队列数量
        for (int i = 0; i < Game.HospitalMgr.TroopToHeal.Count; i++)
        {
            if (Game.HospitalMgr.TroopToHeal[i].id == MInfo.id)
            {
                addedhass = Game.HospitalMgr.TroopToHeal[i].count;
                // Removing at index i is fine here because the loop breaks at once, so the shifted
                // list is never walked.
                Game.HospitalMgr.TroopToHeal.Remove(Game.HospitalMgr.TroopToHeal[i]);
                break;
            }
        }
        // A zero selection only removes the old entry. No zero-count request is added.
        if(RepairNum != 0)
        {
            C2SCureTroop c = new C2SCureTroop();
            c.id = MInfo.id;
            c.count = RepairNum;
            Game.HospitalMgr.TroopToHeal.Add(c);
        }
        DockUI.CutDownRes(MInfo.id,RepairNum - addedhass);
        Game.HospitalMgr.MonitorTroopHealChange();
    }
    /// <summary>
    /// Clamps to the damaged count. With AllRepairNum at 0, RepairNum stays 0.
    /// </summary>
    public void AddBtn()
    {
        RepairNum++;
        if (RepairNum > AllRepairNum)
        {
            RepairNum = AllRepairNum;
        }
        SetSelectRepairNum();
        setSlider();
    }

    public void CutBtn()
    {
        RepairNum--;
        if (RepairNum < 0)
        {
            RepairNum = 0;
        }
        SetSelectRepairNum();
        setSlider();
    }

    public void SliderChange()
    {
        // Rounds to the nearest unit. For example, 0.34 with 10 damaged gives 3. setSlider is not
        // called, so the handle is left where the player dragged it.
        RepairNum = Mathf.RoundToInt(slider.value * AllRepairNum);
        SetSelectRepairNum();
        Dockui.SetRes(ShipID);
    }

    void setSlider()
    {
        // The guard keeps a ship with no damaged units from dividing by zero. The slider just
        // shows 0.
        if (AllRepairNum != 0)
        {
            slider.value = (float)RepairNum / (float)AllRepairNum;
        }
        else
        {
            slider.value = 0;
        }
    }

    void SetSelectRepairNum()
    {
        SelectRepairNum.text = GameCoinUtil.ToQianFenHaoString(RepairNum);
        // The time is truncated to an int before formatting, so 48 per unit times 5 shows 240.
        SelectTime.text = ((int)(needtime * RepairNum)).ToSmartTimeFormatString(); //时间文本

    }

#endregion

    public void ClickPhoto()
    {
        // Reads the table row again by MInfo.id and returns with no popup if the row is missing.
        ExlRow row = ExlDataMgr.Ship.GetRowById(MInfo.id);
        if (row == null) return;
        int country = (int) row.GetRowField(ExlField_Ship.ShipCountry);

        CommonShipInfo.InitWarShipInfo(row.GetRowField(ExlField_Ship.ShipDetail).ToString(),ExlField_CVData.GetCountryBanner(country));
    }
}
