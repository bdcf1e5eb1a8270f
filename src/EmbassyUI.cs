/*
 * Runs the embassy panel. InitEmbassyUI stores the building info and adds the title panel once. It
 * then either shows the join-alliance tip or asks the server for the reinforcements at the
 * player's city point. Replies arrive through Game events, subscribed in OnEnable and removed in
 * OnDisable, and they update S2CMarchInfo and redraw the EmbassyList rows under EmbassyListParent.
 * Recall buttons open LittleLoading and send requests, and the success handlers close it again.
 * March changes aimed at the player's city trigger a fresh request.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;

#region EmbassyUI （大使馆界面）

public class EmbassyUI : MonoBehaviour
{

    public GameObject EmbassyListParent;
    public UIButton SendHomeAllBtn;
    public UILabel NoReinforceLab;
    public UITable Table;

    //大使馆info：建筑物类型，唯一id，层数
    private net_pb.S2CBuildingInfo info;

    /// <summary>
    /// Holds the current reinforcing marches. PlayerReinforcesSuccess replaces it, SendOneSuccess
    /// removes single entries, and CreatPlayerReinforces draws one row per entry.
    /// </summary>
    private List<net_pb.PBMarchInfo> S2CMarchInfo = new List<net_pb.PBMarchInfo>();

    //建筑物下方展开的那个面板， TitleJson.prefab
    private CommonUITitle uiTitle;

    private void OnEnable()
    {
        // These subscriptions pair with the removals in OnDisable, so a disabled panel does not
        // react to server replies.
        Singleton<Game>.Instance.EmbassyReinforcesSuccess += this.PlayerReinforcesSuccess;
        Singleton<Game>.Instance.EmbassySendOneSuccess += this.SendOneSuccess;
        Singleton<Game>.Instance.EmbassySendAllSuccess += this.SendAllSuccess;
        //推送建筑物升级改变时接收事件
        Singleton<Game>.Instance.MainCityDataEvt += this.BuildUpdate;

        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += this.Instance_S2CPlayerMarchChangeEvt;
    }

    /// <summary>
    /// 针对主城的行军改变时，刷新增援信息
    /// </summary>
    private void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info)
    {
        // Only marches that target the player's own city coordinates matter here.
        if (info.target.x == Singleton<Game>.Instance.ClientRoleInfo.point.x
            && info.target.y == Singleton<Game>.Instance.ClientRoleInfo.point.y)
        {
            //主城数据改变
            if (info.marchType == 12 || info.marchType == 15)
            {
                // For march types 12 or 15, state 8 always triggers a refresh request. State 6
                // does so only if that march is already in the list.
                if (info.state == 8)
                {
                    GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x,
                                                    Singleton<Game>.Instance.ClientRoleInfo.point.y);
                }
            }

            //主城数据改变
            if (info.marchType == 12 || info.marchType == 15)
            {
                if (info.state == 6)
                {
                    foreach (var item in this.S2CMarchInfo)
                    {
                        if (item.marchId.Equals(info.marchId))
                        {
                            GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x,
                                                            Singleton<Game>.Instance.ClientRoleInfo.point.y);
                            // One request is enough, so the search stops at the first match.
                            break;
                        }
                    }
                }
            }
        }
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.EmbassyReinforcesSuccess -= this.PlayerReinforcesSuccess;
        Singleton<Game>.Instance.EmbassySendOneSuccess -= this.SendOneSuccess;
        Singleton<Game>.Instance.EmbassySendAllSuccess -= this.SendAllSuccess;
        Singleton<Game>.Instance.MainCityDataEvt -= this.BuildUpdate;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= this.Instance_S2CPlayerMarchChangeEvt;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void InitEmbassyUI(net_pb.S2CBuildingInfo info)
    {
        this.info = info;

        // The title panel is created once and reused when InitEmbassyUI is called again, but Init
        // still runs each time with the new info.
        if (this.uiTitle == null)
        {
            var prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(this.gameObject, prefab).GetComponent<CommonUITitle>();
        }

        this.uiTitle.Init(info, null, this.EmbassyListParent.transform.parent.gameObject);
        this.uiTitle.InitStrategyId(strategyid: ExlField_StrategyId.GetUIToStrategyId("EmbassyUI"));

        this.CheckAllianceState();
    }
    /// <summary>
    /// 建筑物升级改变时刷新
    /// </summary>
    private void BuildUpdate()
    {

    }

    /// <summary>
    /// 查询玩家是否加入联盟，没有加入联盟，弹出加入联盟的框框
    /// </summary>
    private void CheckAllianceState()
    {
        //没加入联盟
        if (!Game.AlliancesMgr.AllianceState)
        {
            if (!Game.AlliancesMgr.AllianceState)
            {
                var rTrans = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
                GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, rTrans);
            }

            // Without an alliance no request is sent, so the list stays empty and recall-all is
            // disabled.
            this.SendHomeAllBtn.isEnabled = false;
        }
        else
        {
            LittleLoading.Open();
            GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        }
    }

    /// <summary>
    /// 全部召回成功
    /// </summary>
    private void SendAllSuccess()
    {
        LittleLoading.Close();
        if (S2CMarchInfo.Count > 0)
        {
            this.S2CMarchInfo.Clear();
        }
        this.ClearTransform();
        SendHomeAllBtn.isEnabled = false;
        this.NoReinforceLab.gameObject.SetActive(true);
    }

    /// <summary>
    /// 单个召回成功
    /// </summary>
    /// <param name="marchId"></param>
    private void SendOneSuccess(int marchId)
    {
        LittleLoading.Close();
        // The loop removes the match and returns at once, so the foreach never goes on over a
        // changed list, which would throw. An unknown march ID leaves the list as it was, with the
        // loading overlay closed.
        foreach (var item in this.S2CMarchInfo)
        {
            if (item.marchId == marchId)
            {
                this.S2CMarchInfo.Remove(item);
                this.CreatPlayerReinforces();
                return;
            }
        }
    }

    /// <summary>
    /// 增援损失信息刷新
    /// </summary>
    private void PlayerReinforcesSuccess(List<net_pb.PBMarchInfo> MarchInfo)
    {
        LittleLoading.Close();
        if (this.S2CMarchInfo.Count > 0)
        {
            this.S2CMarchInfo.Clear();
        }

        // The event's list is kept by reference, so later removals in SendOneSuccess act on that
        // same list object. The Clear above empties whatever list the field held before.
        this.S2CMarchInfo = MarchInfo;
        // An empty list shows the no-reinforcement label and disables recall-all.
        // CreatPlayerReinforces still runs and leaves no rows.
        if (MarchInfo.Count > 0)
        {
            this.NoReinforceLab.gameObject.SetActive(false);
            SendHomeAllBtn.isEnabled = true;
        }
        else
        {
            this.NoReinforceLab.gameObject.SetActive(true);
            SendHomeAllBtn.isEnabled = false;
        }

        this.CreatPlayerReinforces();
    }

    /// <summary>
    /// 清除表格位置
    /// </summary>
    private void ClearTransform()
    {
        if (this.EmbassyListParent.transform.childCount > 0)
        {
            NGUITools.ClearChildren(this.EmbassyListParent.transform, false);
        }
    }

    /// <summary>
    /// 创建游戏中增援信息(行军列表)
    /// </summary>
    private void CreatPlayerReinforces()
    {
        var rTrans = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");

        // Old rows are removed before rebuilding, so calling this again does not duplicate
        // entries.
        this.ClearTransform();

        foreach (var item in this.S2CMarchInfo)
        {
            GameObject go = NGUITools.AddChild(EmbassyListParent, rTrans);
            EmbassyList Lis = go.GetComponent<EmbassyList>(); //每个列表的脚本
            // Index 0 leaves each row's send-home button as the prefab has it.
            Lis.InitEmbassyList(item, 0);
        }

        // RepositionLate on the table and on its parent scroll view lays out the newly added rows.
        Table.RepositionLate();
        Table.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// 全部召回按钮
    /// </summary>
    private void ClickSendAllHome()
    {
        LittleLoading.Open();
        GameSendMsg.EmbassySendAllHome();
    }
    /// <summary>
    /// 说明按钮
    /// </summary>
    private void ClickInformation()
    {
        ComponentBase prefabBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");

        if (prefabBase == null)
            return;

        InformationUI thisUI = (InformationUI)prefabBase;
        thisUI.SetInfoHeading(ExlDataMgr.GetText(1042));
        thisUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(3000));
        thisUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(3001));

        ExlRow Line = null;
        int id;
        long num;
        // Each EmbassyUP row gives a level ID and a ReinforcementCapacity. The capacity is parsed
        // from its string form into a long.
        for (int i = 0; i < ExlDataMgr.EmbassyUP.GetRowCount(); i++)
        {
            Line = ExlDataMgr.EmbassyUP.GetRowByIndex(i);
            id = (int)Line.GetRowField(ExlField_EmbassyUP.ID);
            num = long.Parse(Line.GetRowField(ExlField_EmbassyUP.ReinforcementCapacity).ToString());

            // The row whose ID equals the building's current level gets the extra true flag; at
            // level 3, for example, only the row with ID 3 passes it. info comes from
            // InitEmbassyUI, so this needs that call first.
            if (id == info.level)
            {
                thisUI.SetInfoValueLabelTwoCenter(id.ToString(), GameCoinUtil.ToQianFenHaoString(num), true);
            }
            else
            {
                thisUI.SetInfoValueLabelTwoCenter(id.ToString(), GameCoinUtil.ToQianFenHaoString(num));
            }
        }
    }
}
#endregion
