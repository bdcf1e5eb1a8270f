/*
 * Shows the player's gold and progress toward the next PayReward tier, and builds the list of Pay
 * rows. OnEnable and OnDisable tie the Pay_total_charge_gold event to GetGold_ClientRoleInfo,
 * which refreshes the balance and calls GetGoldForLevel to set slider_index and the two tier
 * labels. Update copies slider_index into the slider every frame and, while bol is set, runs a
 * countdown that removes the gold panel at zero. InitItem creates one row per distinct PayID
 * through CreatMyItemList, which also sets sView.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PayUI : MonoBehaviour
{

    public GameObject PayUIPrefab;
    public GameObject ItemParents;
    GameObject ItemListPrefab;
    UIScrollView sView;
    public UILabel Player_Moneys;  //玩家豆子
    public UILabel GetMoreMoney;
    public UILabel LevelforMoney;
    public UILabel timeTxt;
    public UILabel priceTxt;
    public UISlider slider;
    /// <summary>
    /// Written by GetGoldForLevel and applied to the slider only in Update.
    /// </summary>
    float slider_index;

    public GameObject Pay_ListPrefabs;
    public GameObject Pay_GetGoldPrefabs;

    public UILabel Get_GoldLabel;
    public UILabel Get_GoldActivityLabel;


    float times;
    string timeStr;
    bool bol = false;
    int moneycount;

    List<GameObject> itemList = new List<GameObject>();

    void Awake()
    {
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/payList");
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.Pay_total_charge_gold += Instance_Pay_total_charge_gold;

    }
    void OnDisable()
    {
        Singleton<Game>.Instance.Pay_total_charge_gold -= Instance_Pay_total_charge_gold;
    }



    void Pay_Get_Charge_Activity_Resp()
    {

    }

    void Instance_Pay_Get_Charge_Activity_Resp(List<PBChargeActivity> ChargeActivity)
    {
    }

    void Instance_Pay_total_charge_gold()
    {
        GetGold_ClientRoleInfo();
    }
    ////充值宝箱
    void S2C_PayChestInfo(S2CGotPayChest payChest)
    {

    }


    /// <summary>
    /// Assigning the slider every frame means a value set by GetGoldForLevel appears on the next
    /// frame.
    /// </summary>
    void Update()
    {
        slider.value = slider_index;

        if (bol)
        {
            times -= RealTime.deltaTime;
            timeStr = DateTimeExtend.ToSmartTimeFormatString((int)times);
            timeTxt.text = string.Format(ExlDataMgr.GetText(2905), timeStr);

            // Truncation makes this fire once times falls below one second; the list panel's top
            // anchor moves to -274 and is recomputed, then the table and scroll view are re-laid
            // out.
            if ((int)times == 0)
            {
                Pay_GetGoldPrefabs.SetActive(false);

                Pay_ListPrefabs.GetComponent<UIPanel>().topAnchor.absolute = -274;
                Pay_ListPrefabs.GetComponent<UIPanel>().ResetAnchors();
                Pay_ListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
                ItemParents.GetComponent<UITable>().Reposition();
                sView.ResetPosition();
                bol = false;
            }

        }

    }



    void GetGold_ClientRoleInfo()
    {
        Player_Moneys.text = Singleton<Game>.Instance.ClientRoleInfo.gold.ToString();
        moneycount = (int)(Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold);
        GetGoldForLevel(moneycount);
    }

    /// <summary>
    /// Rows are scanned in index order and the first whose Pay exceeds goldcount is the next tier;
    /// with 1500 gold, a previous tier of 1000 and next of 3000, the slider is
    /// (1500-1000)/(3000-1000) = 0.25 and 1500 more is needed. Past every tier, nothing is updated.
    /// </summary>
    void GetGoldForLevel(int goldcount)
    {
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (row != null)
            {
                int level = (int)row.GetRowField(ExlField_PayReward.Pay);
                string levelName = row.GetRowField(ExlField_PayReward.PayID).ToString();
                if (goldcount < level)
                {
                    int leftmoney = moneycount;
                    int needmoney = level - goldcount;
                    if (leftmoney == 0)
                    {
                        slider_index = 0;
                    }
                    else if (leftmoney > 0 && leftmoney < 900)
                    {
                        slider_index = float.Parse((((float)leftmoney) / ((float)level)).ToString());

                    }
                    else
                    {
                        int lastindex = i - 1;

                        ExlRow rowLevel = ExlDataMgr.PayReward.GetRowByIndex(lastindex);
                        if (rowLevel != null)
                        {
                            int LastLevel = (int)rowLevel.GetRowField(ExlField_PayReward.Pay);
                            slider_index = float.Parse((((float)(leftmoney - LastLevel)) / ((float)(level - LastLevel))).ToString());
                        }
                    }
                    GetMoreMoney.text = string.Format(ExlDataMgr.GetText(2902), needmoney.ToString());
                    LevelforMoney.text = string.Format(ExlDataMgr.GetText(2903), levelName.ToString());

                    return;
                }
            }
        }
    }



    /// <summary>
    /// A row is created only while its PayID exceeds the number created so far; PayIDs 1, 2, 3, 3
    /// create three rows and stop at the second 3.
    /// </summary>
    void InitItem()
    {
        int PayID = 0;
        for (int i = 0; i <= ExlDataMgr.Pay.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Pay.GetRowByIndex(i);
            if (row != null)
            {


                int PayId = (int)row.GetRowField(ExlField_Pay.PayID);

                if (PayID < PayId)
                {
                    CreatMyItemList(PayId);
                    PayID++;

                }
                else
                {
                    break;
                }

            }
        }
        ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
    }

    /// <summary>
    /// The row is named by its zero-padded id, so PayId 7 becomes "Pay0007", and its drag is linked
    /// to the scroll view on the parent's parent.
    /// </summary>
    void CreatMyItemList(int PayId)
    {

        GameObject go = NGUITools.AddChild(ItemParents, ItemListPrefab);
        go.name = "Pay" + string.Format("{0:d4}", PayId);

        itemList.Add(go);

        UIDragScrollView dragScroll = go.GetComponent<UIDragScrollView>();
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        dragScroll.scrollView = sView;

        payInfo payIn = go.GetComponent<payInfo>();
        payIn.InitItemList(PayId);
    }

    public void Btn_PayForMoney()
    {

    }


    public void Btn_Pay_PayInformation()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/Pay_Information",0);
    }

    public void Btn_PayToPopuForWindow()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayPopupPayUI",0);
    }


}
