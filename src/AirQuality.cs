/*
 * Runs the aircraft grade-up panel. InitAirQuality reads the plane's table row and the owned item.
 * It fills icons, stars, counts, cost, timer and the buff grid, and decides whether the grade-up
 * button is enabled. It caches its three arguments so the handlers subscribed in OnEnable can
 * rerun it when items change or a forging queue finishes. SetBuff lays out buff widgets through
 * GetFreeBufferItem, which pools them across refreshes. ClickAdvanceBtn opens the item source
 * window, offers to buy a uranium shortfall (finished by BuyRes), or sends the grade-up request;
 * CanQualityUp applies the item and uranium tests without any UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class AirQuality : MonoBehaviour
{
    public UILabel QuLevelLa;                  //升阶所需石油数量
    public UISprite QuOilSp;                   //石油图片
    public GameObject NotFullObj;               //非满阶的物体
    public GameObject FullQuality;              //满阶显示
    public UITexture PlaneIcon;                 //飞机图片
    public UITexture NextIcon;                  //下一个飞机图片
    public UISprite PlaneBg;                    //当前飞机背景图片
    public UISprite NextBg;                     //下一个飞机背景图片
    public UISprite PlaneClass;                 //当前飞机阶级图片
    public UISprite NextClass;                  //下一个飞机阶级图片
    public UILabel ItemNum;                     //道具数量
    public UITexture ItemIcon;                  //道具图片
    public UISprite ItemBg;                     //道具图片背景

    public UILabel NeedTime;                    //所需时间
    public UIButton QualityBtn;                 //升阶按钮
    public UILabel QualityBtnLabel;             //升阶按钮文字

    public UILabel AirNum;                      //当前飞机编号
    public GameObject AtkBufferParent;
    public GameObject AddBufferParent;


    /// <summary>
    /// Cached by InitAirQuality together with airItem and isOnAC; both refresh handlers reuse
    /// these, so they rely on InitAirQuality having run once before an event fires.
    /// </summary>
    private ExlRow AirRow;                      //飞机信息
    private PBItem airItem;
    private GameObject BufferItem;
    private bool isOnAC;
    /// <summary>
    /// Set by ClickAdvanceBtn from the uranium shortfall and read later by BuyRes when the
    /// confirmation box calls back.
    /// </summary>
    private int costGold;    //属性消耗金币


    public GameObject TimeOK;
    public GameObject TimeNo;


    Color Green = new Color(0.23921569f, 0.85882354f, 0.16078432f, 1);
    Color Red = new Color(0.7607843f, 0.05490196f, 0.0627451f, 1);

    /// <summary>
    /// Both counters are zeroed by SetBuff and incremented by GetFreeBufferItem before a widget is
    /// placed, so the caller sees them one-based.
    /// </summary>
    private int AtkBufferNum = 0;      //已选择的攻击BUFF数量
    private int AddBufferNum = 0;      //已选择的增值BUFF数量


    /// <summary>
    /// Pool of buff widgets shared by both grids; widgets are hidden and reparented rather than
    /// destroyed.
    /// </summary>
    private List<GameObject> BuffetItemList = new List<GameObject>();


    void Awake()
    {
        // Loaded once; every new buff widget is instantiated from this prefab.
        BufferItem = GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem") as GameObject;
    }

    void OnEnable()
    {
        // Paired with the removals in OnDisable, so a hidden panel stops redrawing and the Game
        // singleton keeps no handler to it.
        Game.Instance.QueueTimeFinish += QueueFinish;
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.ItemUpdate += freshPanel;
    }
    void OnDisable()
    {
        Game.Instance.QueueTimeFinish -= QueueFinish;
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.ItemUpdate -= freshPanel;
    }

    private void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
       
    }

    private void QueueFinish(QueueTimeType type)
    {
        // Only the end of a forging queue triggers a redraw; other queue types are ignored.
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            InitAirQuality(airItem, AirRow, isOnAC);
        }
    }

    public void freshPanel(int num)
    {
        InitAirQuality(airItem, AirRow, isOnAC);
    }


   
    private static bool isCok = true;
    public void InitAirQuality(PBItem airItem,ExlRow AirRow,bool isOnAC)
    {
        this.airItem = airItem;
        this.AirRow = AirRow;
        this.isOnAC = isOnAC;
        // Both icons use the current row's Res; only the stars and background of the next slot
        // come from the next grade.
        PlaneIcon.mainTexture = GameAssetCache.LoadTexture(AirRow.GetRowField(ExlField_AirPlane.Res).ToString());
        NextIcon.mainTexture = GameAssetCache.LoadTexture(AirRow.GetRowField(ExlField_AirPlane.Res).ToString());
        int PlaneQuality = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);

        int NeedUranium = (int)AirRow.GetRowField(ExlField_AirPlane.NeedUranium);
        // A negative cost is displayed as 0.
        if (NeedUranium < 0)
        {
            QuLevelLa.text = "0";
        }
        else
        {
            QuLevelLa.text = NeedUranium.ToQianFenHaoString();
        }
        PlaneClass.spriteName = Game.DockMgr.GetqualityIcon(PlaneQuality);
        // The grade sprite is named but hidden; the stars added under its parent at a fixed offset
        // and scale show the grade instead.
        PlaneClass.gameObject.SetActive(false);

        PlaneStarsManager.AddPlanStarsByPlaneId((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), 28, PlaneClass.transform.parent.gameObject, new Vector2(-17.52f, 45.9f), 0.5f);
        PlaneBg.color = AirItemList.GetqualityLineIcon(PlaneQuality);
      
        // Grade 5 is the top: the next-grade block gives way to the full-grade display and the
        // button is disabled.
        if (PlaneQuality == 5)
        {
          
            NotFullObj.SetActive(false);
            FullQuality.SetActive(true);
            SetBtn(false);
        }
        else
        {

            NotFullObj.SetActive(true);
            FullQuality.SetActive(false);
            NextClass.spriteName = Game.DockMgr.GetqualityIcon(PlaneQuality+1);
            NextClass.gameObject.SetActive(false);

            PlaneStarsManager.AddPlanStarsByPlaneId((int)AirRow.GetRowField(ExlField_AirPlane.NextID), 28, NextClass.transform.parent.gameObject, new Vector2(-17.52f, 45.9f), 0.5f);
            NextBg.color = AirItemList.GetqualityLineIcon(PlaneQuality + 1);
        }
        int num = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);
        if (isOnAC)
        {
            int atk = Game.CVMgr.GetCommondByAirId(airItem.plane.produce_id);
            // On a carrier, a nonzero limit atk below the plane's own count is shown in red and
            // the next-grade gain is left out. For example, num 12 and atk 8 show 8 in red, while
            // atk 0 counts as no limit and shows 12 with the gain.
            if (isOnAC && num > atk && atk != 0)
            {
                AirNum.text = atk.ToQianFenHaoString();
                AirNum.color = Red;
            }
            else
            {
                AirNum.color = Color.white;
                AirNum.text = num.ToQianFenHaoString();
                int nextId = (int)AirRow.GetRowField(ExlField_AirPlane.NextID);
                ExlRow NextAirRow = ExlDataMgr.AirPlane.GetRowById(nextId);
                if (NextAirRow != null)
                {
                    int nextNum = ExlField_AirPlane.GetAirPlaneNum(nextId, airItem.plane.level);
                    // The bracketed hex is an NGUI colour tag, so the gain is drawn in its own
                    // colour; num 12 with a next-grade count of 15 shows "12+3".
                    AirNum.text = AirNum.text + "[3DDB29]+" + (nextNum - num).ToQianFenHaoString();
                }
            }
        }
        else
        {
            // Off a carrier the count is never capped; this matches the uncapped carrier path.
            AirNum.color = Color.white;
            AirNum.text = num.ToQianFenHaoString();
            int nextId = (int)AirRow.GetRowField(ExlField_AirPlane.NextID);
            ExlRow NextAirRow = ExlDataMgr.AirPlane.GetRowById(nextId);
            if (NextAirRow != null)
            {
                int nextNum = ExlField_AirPlane.GetAirPlaneNum(nextId, airItem.plane.level);
                AirNum.text = AirNum.text + "[3DDB29]+" + (nextNum - num).ToQianFenHaoString();
            }

        }

        SetBuff();                                                   //设置BUFF状态

        int ItemId = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Item);
        int needNum = (int)AirRow.GetRowField(ExlField_AirPlane.Item_Num);



        int NeedTime_=(int)AirRow.GetRowField(ExlField_AirPlane.Need_Time);
        if (NeedTime_ >= 0)
        {
            // Build time is scaled by the boost total read with key 3 in integer math,
            // time*10000/(10000+boost). For example, 600 with boost 2000 gives 6,000,000/12,000 =
            // 500 before formatting. NeedTime_*10000 overflows int once NeedTime_ passes 214,748.
            NeedTime.text = (NeedTime_*10000/(10000+Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(3))).ToSmartTimeFormatString();
        }
        else
        {
            // A negative time shows as "00:00".
            NeedTime.text = "00:00";
        }


        int itemNum = GetItemOwnNum(ItemId);
        ItemNum.text = itemNum + "/" + needNum;

        // The SetBtn calls here and further down override one another, so the last one decides the
        // button. Too few items keep the button enabled (ClickAdvanceBtn then opens the item
        // source window) but turn the count red; grade 5 disables it regardless.
        if (itemNum < needNum || PlaneQuality==5)
        {

            if (itemNum < needNum)
            {
                SetBtn(true);
                isCok = false;
                ItemNum.color = Red;
            }

            if (PlaneQuality == 5)
            {
                SetBtn(false);
            }
        }
        else
        {
            SetBtn(true);
            ItemNum.color = Green;

        }

        // A uranium shortfall keeps the button enabled so ClickAdvanceBtn can offer a purchase.
        // The red is applied after SetBtn because SetBtn resets QuLevelLa's colour.
        if (Game.Instance.ClientRoleInfo.uranium < NeedUranium)
        {
            SetBtn(true);
  
            QuLevelLa.color = new Color(1f, 0.3254902f, 0.3254902f);
        }
        ItemBg.spriteName = GameAssetCache.GetQualityTipBg(ExlField_Item.GetItemQua(ItemId));
        ItemIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(ItemId));

        // Any queue entry of type 9 disables the button, shows the busy marker and returns early;
        // otherwise the ready marker is shown. This runs last, so it overrides every earlier
        // enable.
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == 9)
            {
                SetBtn(false);
                TimeOK.SetActive(false);
                TimeNo.SetActive(true);
                return ;
            }
        }
        TimeOK.SetActive(true);
        TimeNo.SetActive(false);
    }

    //获取当前当前飞机数量
    static int GetItemOwnNum(int ItemId)
    {
        // Returns the num of the first entry with a matching item_id in the ShowAirByType(2, 0)
        // list, or 0 if none matches. It is static so CanQualityUp can call it without an
        // instance.
        List<PBItem> planeitem = null;
        planeitem = Game.AirPlaneMgr.ShowAirByType(2, 0);
        foreach (PBItem item in planeitem)
        {
            if (item.item_id == ItemId)
            {
                return item.num;
            }
        }
        return 0;
    }


    //设置btn属性状态
    void SetBtn(bool temp)
    {
        // true enables the button and whitens the button label, cost label and oil sprite; false
        // disables it and greys all three. Each call overwrites those colours, so any warning
        // colour must be set after it.
        if (temp)
        {
            QualityBtn.isEnabled = true;
            QualityBtnLabel.color = new Color(1f, 1f, 1f, 255);
            QuLevelLa.color = new Color(1f, 1f, 1f, 255);
            QuOilSp.color = new Color(1f, 1f, 1f, 255);
        }
        else
        {
            QualityBtn.isEnabled = false;
            QualityBtnLabel.color = Color.gray;
            QuLevelLa.color = Color.gray;
            QuOilSp.color = Color.gray;


        }
    }

    //设置BUFF
    void SetBuff()
    {
        // Hides every pooled widget and zeroes both counters, so each refresh lays out from an
        // empty grid.
        foreach (var item in BuffetItemList)
        {
            item.SetActive(false);
        }
        AtkBufferNum = 0;
        AddBufferNum = 0;
        // The three comma-separated columns are index-aligned: entry i of each describes the same
        // buff. The loop runs over the activation list, so the id and quality lists need at least
        // as many entries, and every entry must parse as an int.
        string BuffId = AirRow.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();
        string[] BuffIdList = BuffId.Split(',');
        string BuffAct = AirRow.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        string[] BuffActList = BuffAct.Split(',');
        string BuffQua = AirRow.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();
        string[] BuffQuaList = BuffQua.Split(',');
        for (int i = 0; i < BuffActList.Length; i++)
        {
            // Activated buffs (flag 1) get a plain init and a frame style for their group; the
            // others are initialised with their quality and the plane's current grade.
            if (int.Parse(BuffActList[i]) == 1)
            {
                // A value of 1 from GetBufferObjById sends the buff to the attack grid; any other
                // value goes to the added-value grid.
                if (ExlField_BuffData.GetBufferObjById(int.Parse(BuffIdList[i])) == 1)
                {
                    GameObject temp = GetFreeBufferItem(1);
                    // The slot is the one-based counter minus one, laid out in 3 columns 65 apart
                    // with rows 40 lower. For example, the fourth attack buff is slot 3, giving x
                    // = 65*(3%3) = 0 and y = -(3/3)*40 = -40.
                    temp.transform.localPosition = new Vector3(65f * ((AtkBufferNum - 1) % 3), -((AtkBufferNum - 1) / 3) * 40f, 0f);
                    AirBufferItem script = temp.GetComponent<AirBufferItem>();
                    script.InitAirBufferItem(int.Parse(BuffIdList[i]));
                    script.showKuang(1);

                }
                else
                {
                    GameObject temp = GetFreeBufferItem(2);
                    // Same grid, but activated added-value buffs use 60-unit columns; the inactive
                    // branch uses 65.
                    temp.transform.localPosition = new Vector3(60f * ((AddBufferNum - 1) % 3), -((AddBufferNum - 1) / 3) * 40f, 0f);
                    AirBufferItem script = temp.GetComponent<AirBufferItem>();
                    script.InitAirBufferItem(int.Parse(BuffIdList[i]));
                    script.showKuang(2);

                }

            }
            else
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(BuffIdList[i])) == 1)
                {
                    GameObject temp = GetFreeBufferItem(1);
                    temp.transform.localPosition = new Vector3(65f * ((AtkBufferNum - 1) % 3), -((AtkBufferNum - 1) / 3) * 40f, 0f);
                    AirBufferItem script = temp.GetComponent<AirBufferItem>();
                    script.InitAirBufferItem(int.Parse(BuffIdList[i]), false, int.Parse(BuffQuaList[i]), true, (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));

                }
                else
                {
                    GameObject temp = GetFreeBufferItem(2);
                    temp.transform.localPosition = new Vector3(65f * ((AddBufferNum - 1) % 3), -((AddBufferNum - 1) / 3) * 40f, 0f);
                    AirBufferItem script = temp.GetComponent<AirBufferItem>();
                    script.InitAirBufferItem(int.Parse(BuffIdList[i]), false, int.Parse(BuffQuaList[i]), true, (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
                }
            }

        }
    }

    GameObject GetFreeBufferItem(int type)
    {
        // Reuses the first hidden pooled widget, activating it and reparenting it under the grid
        // for type (1 for attack, anything else for added value). Only when none is free does it
        // instantiate a new one from the prefab and add it to the pool. Either way the matching
        // counter goes up, and the caller reads it for placement.
        GameObject Item = null;
        foreach (var temp in BuffetItemList)
        {
            if (!temp.activeSelf)
            {
                temp.SetActive(true);
                if (type == 1)
                {
                    temp.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;

                }
                else
                {
                    temp.transform.parent = AddBufferParent.transform;
                    AddBufferNum++;
                }
                return temp;
            }
        }
        
        if (type == 1)
        {
            Item = NGUITools.AddChild(AtkBufferParent, BufferItem);
            AtkBufferNum++;
        }
        else
        {
            Item = NGUITools.AddChild(AddBufferParent, BufferItem);
            AddBufferNum++;
        }
        BuffetItemList.Add(Item);
        return Item;
    }

    //材料查看详情
    public void ClickItemDown()
    {
        // Shows the translated name and description of the grade-up item at a fixed offset;
        // ClickItemUP closes it, so the pair acts as press and release. A missing item row skips
        // the tip, but the guide is still hidden.
        int ItemId = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Item);
        ExlRow ItemRow = ExlDataMgr.Item.GetRowById(ItemId);
        if (ItemRow != null)
        {
            DesTipMgr.OnenTip(ExlDataMgr.GetTranslation(ItemRow.GetRowField(ExlField_Item.ItemName).ToString()), ExlDataMgr.GetTranslation(ItemRow.GetRowField(ExlField_Item.ItemDescription).ToString()), gameObject, new Vector3(-112f, -100, 0f));
        }
        AirInfoUI.HideWeakGuide();
    }
    public void ClickItemUP()
    {
        DesTipMgr.CloseTip();
    }


    public static bool CanQualityUp(PBItem airitem, bool ContainRes = true)
    {
        // False for an unknown plane id, grade 5 or above, too few items, or uranium below the
        // cost; otherwise true.
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(airitem.plane.plane_id);
        if (row != null)
        {
            int Col = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
            if (Col >= 5)
            {
                return false;
            }
            int ItemId = (int)row.GetRowField(ExlField_AirPlane.Need_Item);
            int needNum = (int)row.GetRowField(ExlField_AirPlane.Item_Num);
            int itemNum = GetItemOwnNum(ItemId);
            int NeedUranium = (int)row.GetRowField(ExlField_AirPlane.NeedUranium);
            if (itemNum < needNum || Game.Instance.ClientRoleInfo.uranium < NeedUranium)
            {
                return false;
            }
            if (Game.Instance.ClientRoleInfo.uranium < NeedUranium && ContainRes)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 对装备进行升阶
    /// </summary>
    public void ClickAdvanceBtn()
    {
        AirInfoUI.HideWeakGuide();
        // Items are checked before uranium; an item shortfall opens the item window with the row's
        // box id and stops there.
        int ItemId = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Item);
        int itemNum = GetItemOwnNum(ItemId);
        int needNum = (int)AirRow.GetRowField(ExlField_AirPlane.Item_Num);
        if (itemNum < needNum)
        {
            

            ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (ui == null)
                return;
            ((ItemCommon)ui).InitItemCommon((int)AirRow.GetRowField(ExlField_AirPlane.ItemBoxID));
            return;
        }
     
        int NeedUranium = (int)AirRow.GetRowField(ExlField_AirPlane.NeedUranium);
        // costGold is priced from the shortfall before the test, so cost 5000 with 3000 held
        // prices 2000 through GetCostGold; with no shortfall the value goes unused.
        costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, NeedUranium - (int)Game.Instance.ClientRoleInfo.uranium);
        if (NeedUranium > (int)Game.Instance.ClientRoleInfo.uranium)
        {
            MessageCase msgBox = new MessageCase();
            // The prompt shows costGold and calls BuyRes on confirm, and BuyRes reads the field
            // set just above.
            msgBox.Show(string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes);
            return;
        }
        // With enough of both, the window closes and the request is sent by produce_id; nothing
        // local changes here.
        WorldUIMain.Instance.CloseWindowsBase();
        GameSendMsg.C2SPlaneQualityUp(airItem.plane.produce_id);

    }
    /// <summary>
    /// //购买升阶所需的资源
    /// </summary>
    /// <param name="obj"></param>
    public void BuyRes(object obj)
    {
        //银币不足
        if (Game.Instance.ClientRoleInfo.gold >= costGold)
        {
            // With enough gold the same grade-up request is sent and the window closes; otherwise
            // only a message is pushed.
            GameSendMsg.C2SPlaneQualityUp(airItem.plane.produce_id);
            WorldUIMain.Instance.CloseWindowsBase();
            return;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
    }


}
