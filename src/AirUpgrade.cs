/*
 * Runs the aircraft level-up panel. InitAirUpgrade finds the level-table row for the plane's level
 * and type and hands each material to an AirUpgradeMaterItem. From those widgets it derives the
 * experience one upgrade adds and how many upgrades the materials allow, then sets the sliders,
 * oil cost and button. ClickUPBtn rejects a maxed plane, opens the item window when materials are
 * short, offers to buy a uranium shortfall (finished by BuyRes), or sends the request behind a
 * loading screen. CanUpgraade and GetNeedItemIndex repeat the material lookup without UI.
 */
using System;
using UnityEngine;
using net_pb;

public class AirUpgrade : MonoBehaviour
{
    public UILabel UpOilLa;                    //升级消耗的石油数量
    public UISprite UpOilBg;                   //石油灰色  
    public UISlider ExpSlider;                   //已有经验条
    public UISlider NextExpSlider;                   //将有经验条
    public GameObject FullExp;                    //满经验显示
    public UIButton UPbtn;                      //升级按钮
    public UILabel UpBtnLevel;                  //升级按钮文字
    public AirUpgradeMaterItem[] MaterItem;     //升级材料
    public GameObject Effect;                   //升级特效

    private ExlRow AirRow;                      //当前飞机信息
    private PBItem airItem;
    private int MaxLevel;                      //最大等级
    private int MaxExp;                        //当前等级经验上限
    private int ExpOnce;                       //最多可增加当前部件的经验
    /// <summary>
    /// Incremented for each request sent and decremented on each refresh.
    /// </summary>
    private int ClickBtn;                      //连续点击处理
    private int _NeedUra;                      //消耗石油
    private int costGold;    //属性消耗金币
    /// <summary>
    /// Kept so ClickUPBtn can read the current level's oil cost without another table scan.
    /// </summary>
    private ExlRow planeLevelTemp;
    private int times;      //材料最大消耗次数



    void OnEnable()
    {
        // Any item change reruns InitAirUpgrade with the cached arguments, so this relies on
        // InitAirUpgrade having run first.
        Game.Instance.ItemUpdate += freshPanel;

    }

    void OnDisable()
    {
        Game.Instance.ItemUpdate -= freshPanel;
    }

    public void freshPanel(int num)
    {
        InitAirUpgrade(airItem, AirRow);
    }


    private  static bool isCok = true;

    public void InitAirUpgrade(PBItem airItem, ExlRow AirRow)
    {

        // Each refresh closes the loading screen that ClickUPBtn opened and counts ClickBtn down.
        LittleLoading.Close();

        if (ClickBtn > 0)
        {
            ClickBtn--;
        }
        this.airItem = airItem;
        this.AirRow = AirRow;
        MaxLevel = (int)AirRow.GetRowField(ExlField_AirPlane.Level_Max);
        int planetype = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneType);

        //获取当前等级的对于信息
        int rowNum = ExlDataMgr.PlaneLevel.GetRowCount();
        ExlRow planeLevel = null;
        // Scans the whole table without stopping, so of duplicate level/type rows the last one
        // wins; with no match the panel is left as it was.
        for (int i = 0; i < rowNum; i++)
        {
            ExlRow row = ExlDataMgr.PlaneLevel.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_PlaneLevel.PlaneLevel) == airItem.plane.level && (int)row.GetRowField(ExlField_PlaneLevel.PlaneType) == planetype)
            {
                planeLevel = row;
            }
        }
        if (planeLevel == null)
        {
            return;
        }
        //获取升级一次所需的全部材料
        string _MaterId = planeLevel.GetRowField(ExlField_PlaneLevel.Need_Material).ToString();
        string _MaterNum = planeLevel.GetRowField(ExlField_PlaneLevel.Material_Num).ToString();

        string[] MaterID = _MaterId.Split(',');
        string[] MaterNum = _MaterNum.Split(',');

        planeLevelTemp = planeLevel;                                   //临时变量 用来取得升级时所需的银币
        int NeedUranium=(int)planeLevel.GetRowField(ExlField_PlaneLevel.NeedUranium);
        if (NeedUranium < 0)
        {
            UpOilLa.text = "0";
        }
        else
        {
            UpOilLa.text = NeedUranium.ToQianFenHaoString();
        }
        // Materials beyond the widget count are ignored; MaterNum needs an entry for every
        // material id that is shown.
        for (int i = 0; i < MaterID.Length; i++)
        {
            if (i < MaterItem.Length)
            {
                MaterItem[i].InitAirUpgradeMaterItem(int.Parse(MaterID[i]), int.Parse(MaterNum[i]));
            }
        }

        ExpOnce = 0;     //当前值设为0
        // times becomes the smallest Times among the used widgets, because the scarcest material
        // bounds how often the upgrade can run; Times of 4 and 2 give 2. ExpOnce is the sum of
        // their Exp, and MaterItem must have at least one element.
        times = MaterItem[0].Times;
        for (int i = 0; i < MaterItem.Length && i < MaterID.Length; i++)
        {
            ExpOnce = ExpOnce + MaterItem[i].Exp;      //计算经验
            if (MaterItem[i].Times < times)
            {
                times = MaterItem[i].Times;
            }
        }
        //计算经验

        MaxExp = ExlField_PlaneLevel.GetPlaneExp(airItem.plane.level) * (int)AirRow.GetRowField(ExlField_AirPlane.PlaneLevel);      //获取当前经验上限
        // The preview bar adds ExpOnce to the current exp: exp 300, ExpOnce 200 and MaxExp 1000
        // give 0.5 against the current bar's 0.3. When no upgrade is affordable the preview is 0,
        // and the button is enabled in both branches.
        if (times <= 0)
        {
            SetBtn(true);        //设置属性
            isCok = false;
            NextExpSlider.value = 0;
        }
        else
        {
            SetBtn(true);        //设置属性
            NextExpSlider.value = ((float)airItem.plane.exp + (float)ExpOnce) / (float)MaxExp;          //计算比例     
        }

        //设置按钮以及相应状态

        if (airItem.plane.level >= (int)AirRow.GetRowField(ExlField_AirPlane.Level_Max))
        {
            // At max level the button is disabled, though the uranium check below calls
            // SetBtn(true) and enables it again.
            SetBtn(false);
        }

        if (Game.Instance.ClientRoleInfo.uranium < NeedUranium)
        {
           
            SetBtn(true);
            // Applied after SetBtn, which resets UpOilLa's colour.
            UpOilLa.color = new Color(1f, 0.3254902f, 0.3254902f, 255);
            
        }


        //载入信息
        ExpSlider.value = (float)airItem.plane.exp / (float)MaxExp;

        // The full marker shows once the level reaches or passes Level_Max.
        if (MaxLevel <= airItem.plane.level)
        {

            FullExp.SetActive(true);
        }
        else
        {
            FullExp.SetActive(false);
        }
    }

    //播放特效
    void PlayEffect()
    {
        Effect.SetActive(true);
    }

    //设置btn 状态

    void SetBtn(bool temp)
    {
        if (temp)
        {
            UPbtn.isEnabled = true;
            UpBtnLevel.color = new Color(1f, 1f, 1f, 255);
            UpOilLa.color = new Color(1f, 1f, 1f, 255);
            UpOilBg.color = new Color(1f, 1f, 1f, 255);
        }
        else
        {
            UPbtn.isEnabled = false;
            UpBtnLevel.color = Color.gray;
            UpOilLa.color = Color.gray;
            UpOilBg.color = Color.gray;
        }
    }


    public static bool CanUpgraade(PBItem airitem,bool ContainRes=true)
    {
        // False for an unknown plane, a level at or past Level_Max, a null row during the scan, or
        // any material below its count; short uranium fails only when ContainRes is true. A
        // matching level row must exist, since the split below runs on the string it sets.
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(airitem.plane.plane_id);
        if (row != null)
        {
            int Col = (int)row.GetRowField(ExlField_AirPlane.Level_Max);
            int planetype = (int)row.GetRowField(ExlField_AirPlane.PlaneType);
            string _MaterId = null;
            string _MaterNum = null;
            int NeedUraniumite = 0;
            if (Col <= airitem.plane.level)
            {
                return false;
            }
            //获取当前等级的对于信息
            int rowNum = ExlDataMgr.PlaneLevel.GetRowCount();
            for (int i = 0; i < rowNum; i++)
            {
                ExlRow planeLevel = ExlDataMgr.PlaneLevel.GetRowByIndex(i);
                if (planeLevel == null)
                {
                    return false;
                }
                if ((int)planeLevel.GetRowField(ExlField_PlaneLevel.PlaneLevel) == airitem.plane.level && (int)planeLevel.GetRowField(ExlField_PlaneLevel.PlaneType) == planetype)
                {
                    _MaterId = planeLevel.GetRowField(ExlField_PlaneLevel.Need_Material).ToString();
                    _MaterNum = planeLevel.GetRowField(ExlField_PlaneLevel.Material_Num).ToString();
                    NeedUraniumite=(int)planeLevel.GetRowField(ExlField_PlaneLevel.NeedUranium);
                }
            }
            string[] MaterID = _MaterId.Split(',');
            string[] MaterNum = _MaterNum.Split(',');
            for (int i = 0; i < MaterID.Length; i++)
            {
                if (Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(MaterID[i])) < int.Parse(MaterNum[i]))
                {
                    return false;
                }
                if (Game.Instance.ClientRoleInfo.uranium<NeedUraniumite)
                {
                    if (ContainRes)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first material owned below its count, so ids "5,6" with only 6
    /// short give 1. It also returns 0 when nothing is short or the plane is unknown, which matches
    /// a shortage in the first material.
    /// </summary>
    public static int GetNeedItemIndex(PBItem airitem)
    {
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(airitem.plane.plane_id);
        if (row != null)
        {
            int planetype = (int)row.GetRowField(ExlField_AirPlane.PlaneType);
            string _MaterId = null;
            string _MaterNum = null;
            //获取当前等级的对于信息
            int rowNum = ExlDataMgr.PlaneLevel.GetRowCount();
            for (int i = 0; i < rowNum; i++)
            {
                ExlRow planeLevel = ExlDataMgr.PlaneLevel.GetRowByIndex(i);
                if (planeLevel == null)
                {
                    return 0;
                }
                if ((int)planeLevel.GetRowField(ExlField_PlaneLevel.PlaneLevel) == airitem.plane.level && (int)planeLevel.GetRowField(ExlField_PlaneLevel.PlaneType) == planetype)
                {
                    _MaterId = planeLevel.GetRowField(ExlField_PlaneLevel.Need_Material).ToString();
                    _MaterNum = planeLevel.GetRowField(ExlField_PlaneLevel.Material_Num).ToString();
                }
            }
            string[] MaterID = _MaterId.Split(',');
            string[] MaterNum = _MaterNum.Split(',');
            for (int i = 0; i < MaterID.Length; i++)
            {
                if (Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(MaterID[i])) < int.Parse(MaterNum[i]))
                {
                   return i;
                }
              
            }
           
        }
        return 0;
    }

    /// <summary>
    /// 点击升级按钮
    /// </summary>
    public void ClickUPBtn()
    {
        AirInfoUI.HideWeakGuide();
        // A max-level plane with a full bar pushes a message and ends the current guide step
        // instead of sending.
        if (MaxLevel <= airItem.plane.level && ExpSlider.value >= 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19207);
            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
            return;
        }
        // A times of 0 means some material cannot cover one upgrade, so the item window opens
        // instead.
        if (times <= 0)
        {
            ComponentBase itemCommon = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (itemCommon == null)
                return;
            ((ItemCommon)itemCommon).InitItemCommon(40);

            return;
        }

        int NeedUranium=(int)planeLevelTemp.GetRowField(ExlField_PlaneLevel.NeedUranium);
        // costGold prices the uranium shortfall and is kept for BuyRes; a cost of 800 with 500
        // held prices 300.
        costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, NeedUranium - (int)Game.Instance.ClientRoleInfo.uranium);
        //银币不足
        if (NeedUranium > (int)Game.Instance.ClientRoleInfo.uranium)
        {
            MessageCase msgBox = new MessageCase();
            msgBox.Show(string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes);
            return;
        }
        // Counts the outstanding request and opens the loading screen with 3f; the next
        // InitAirUpgrade closes it.
        ClickBtn++;
        LittleLoading.Open(3f);
        GameSendMsg.C2SPlaneLevelUp(airItem.plane.produce_id);

        
        Game.C2CGuide();
    }
    /// <summary>
    /// //购买升级所需的资源
    /// </summary>
    /// <param name="obj"></param>
    public void BuyRes(object obj)
    {
        //银币不足
        if (Game.Instance.ClientRoleInfo.gold >= costGold)
        {
            // With enough gold this sends the level-up request and closes the child window, but
            // unlike ClickUPBtn it neither opens the loading screen nor counts ClickBtn.
            GameSendMsg.C2SPlaneLevelUp(airItem.plane.produce_id);
            WorldUIMain.Instance.CloseUIWindow(EWindow.ChildWindow);
            return;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }


    }


}
