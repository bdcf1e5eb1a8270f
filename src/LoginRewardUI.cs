/*
 * The login reward window. The first call to InitLoginRewardUI creates one LoginRewardItem per
 * LoginReward table row; every call then refreshes all rows. While enabled, the window listens for
 * LoginRewardResp to refresh rows and for GetLoginRewardResp to show what was claimed: a plane
 * effect, a CV success panel or the generic item update. The static ShowCountDown flag is shared
 * with the rows so that only one of them runs a countdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginRewardUI : ComponentBase
{
    public UIScrollView SV;
    public GameObject table;
    public UITexture BlackBack;

    private GameObject LoginRewardItemPrefab;

    private List<LoginRewardItem> LiginRewardList = new List<LoginRewardItem>();

    public static bool ShowCountDown = false;


    void Awake()
    {

        LoginRewardItemPrefab = GameAssetCache.LoadPrefab("Prefabs/LoginReward/LoginRewardItem") as GameObject;
    }
    void OnEnable()
    {
        // The subscriptions last only while the window is enabled, so a disabled window ignores
        // both events.
        Singleton<Game>.Instance.LoginRewardResp += InitGetRewardList;
        Singleton<Game>.Instance.GetLoginRewardResp += ShowGetAReward;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.LoginRewardResp -= InitGetRewardList;
        Singleton<Game>.Instance.GetLoginRewardResp -= ShowGetAReward;
    }


    //------------------------初始化 窗口
    public void InitLoginRewardUI()
    {
        //初始化 奖励表
        GameObject Obj = null;
        ExlRow line = null;
        // Rows are built only once and reopening reuses them. Each row sits 158 units below the
        // one before, e.g. index 2 at y -316. A null row is skipped but keeps its slot, leaving a
        // gap.
        if (LiginRewardList.Count == 0)
        {
            for (int i = 0; i < ExlDataMgr.LoginReward.GetRowCount(); i++)
            {
                line = ExlDataMgr.LoginReward.GetRowByIndex(i);


                if (line != null)
                {
                    Obj = NGUITools.AddChild(table, LoginRewardItemPrefab);
                    Obj.transform.localPosition = new Vector3(0f, i * (-158f));
                    LoginRewardItem temp = Obj.GetComponent<LoginRewardItem>();
                    //初始化item
                    temp.InitLoginRewardItem(line);

                    LiginRewardList.Add(temp);
                }
            }
            SV.RepositionLate();
        }



        InitGetRewardList();

      

    }

    public void InitGetRewardList()
    {

        // Cleared before the loop so the first row that needs a countdown can take it.
        ShowCountDown = false;

        //首先修改到底可以领取那几个的状态
        //先拿到上次领了几天
        int lastID = Game.LoginRewardMgr.LastRewardDay;
        //然后最近可以领取的是那天
        int shouldiD=Game.LoginRewardMgr.ShoudGetRewardID();

        for (int i = 0; i < LiginRewardList.Count; i++)
        {
            LiginRewardList[i].InitIfCanGetReward(lastID, shouldiD);
        }
    }

    public void Close()
    {
        BlackBack.updateAnchors = UIRect.AnchorUpdate.OnStart;
        WorldUIMain.Instance.CloseWindowsBase();
    }


    private void ShowGetAReward(net_pb.PBReward reward)
    {
        LittleLoading.Close();
        //领取结果
        ExlRow line = ExlDataMgr.LoginReward.GetRowById(Game.LoginRewardMgr.LastRewardDay);
        if (line != null)
        {
            int itemType = (int)line.GetRowField(ExlField_LoginReward.ItemType);
            int itemID = (int)line.GetRowField(ExlField_LoginReward.ItemId);

            if (itemType == 1)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                //飞机
                net_pb.PBHavePlaneInfo air = new net_pb.PBHavePlaneInfo();
                net_pb.PBPlaneInfo planeinfo = new net_pb.PBPlaneInfo();
                // A type 1 reward is shown as a level 1 plane built from the row's item ID, not
                // read from the reward message.
                planeinfo.level = 1;
                planeinfo.plane_id = itemID;

                air.info = planeinfo;

                GetAPlane(air);
            }
            else if (itemType == 2)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                //CV
                int CVID = ExlField_Item.GetItemArg1(itemID);

                GetACV(CVID);
            }
            else
            {
                // Other reward types pass the server's reward unchanged to GetResAndGoosMgr as a
                // one-element list.
                List<net_pb.PBReward> itemlist = new List<net_pb.PBReward>();
                itemlist.Add(reward);
                Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(itemlist);
            }
        }

        

    }

    private void GetAPlane(net_pb.PBHavePlaneInfo air)
    {
        GameObject effectprefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect") as GameObject;

        GameObject airEffect = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, effectprefab);
        airEffect.GetComponent<AirEffect>().InitAirEffect(air);
    }

    private void GetACV(int CVID)
    {
        ExlRow line = ExlDataMgr.CVData.GetRowById(CVID);
        // A CV ID with no row shows nothing. Otherwise all panels and windows are closed, the
        // success panel is added under CenterCityUI, and message 222 is pushed with the CV's image
        // ID.
        if (line != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();

            GameObject effectprefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel") as GameObject;

     
            GameObject airEffect = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, effectprefab);
            airEffect.GetComponent<CVGetSuccessUI>().Init(line);

            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, new object[] { line.GetRowField(ExlField_CVData.CVImageID) });
        }
    }

}
