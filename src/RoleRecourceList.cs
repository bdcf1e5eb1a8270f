/*
 * Shows one expandable resource entry in the role attribute screen: a header with output, boost,
 * cap and protection figures, plus one child row per building of that resource type. InitRecource
 * stores the resource index and fills the header through GetRecourceBoots. It then sets the type
 * icons and builds the child rows with ShowRecource. GetRecourceBoots stores the building table
 * row in line, and its helper GetRecourceSpeed refreshes tempBuildingList, which ShowRecource
 * later walks, so the header has to be filled first. While enabled, the entry listens to the role
 * boost update event and refills only the header for the stored index.
 */
using System.Collections.Generic;
using net_pb;
using ProtoBuf;
using UnityEngine;


/// <summary>
/// 角色属性界面资源列表
/// </summary>
public class RoleRecourceList : MonoBehaviour 
{
    public UISprite OpenSprite;          //UI的上下小箭头

    public UIPlayTween OpenPlayTween;    //播放UI动画

    public UILabel RecourceName;        //资源建筑物的名称

    public UILabel RecourcesNum;        //资源的总产量

    public UISprite RecourceSpr;                   //资源Icon

    public UILabel RecourceSpeedLab;               //资源的基础产量

    public UILabel SpeedBootsLab;                  //资源的增长速率

    public UILabel TopLimitLab;                    //资源容量上限

    public UILabel ProtectNum;                     //资源保护

    public GameObject StatParents;                 //装载建筑物的条目的父类

    public UISprite TypeIcon1;                          //类型Icon_1

    public UISprite TypeIcon2;                          //类型Icon_2

    private ExlRow line;                 //资源建筑物的exlrow

    //是否展开
    private bool isOpen=false;

    /// <summary>
    /// Stays -1 until InitRecource runs, and -1 matches no case in GetRecourceBoots, so a boost
    /// update before that changes nothing. 0, 1 and 2 select the power plant, oil rig and nuclear
    /// reactor branches.
    /// </summary>
    private int curIndex = -1;  //当前资源类型,控制更新系数

    private RoleAttrbute roleAttrbuteObj;

    //只用用来拿数量，不要其他逻辑

    private List<S2CBuildingInfo> tempBuildingList;

    #region 		
    private void OnEnable()
    {
        // Subscribed on enable and removed on disable, so only an active entry refreshes its
        // labels when boosts change.
        Game.Instance.RoleBoostsUpdateTo += ResourceUpdate;
    }

    private void OnDisable()
    {
        Game.Instance.RoleBoostsUpdateTo -= ResourceUpdate;
    }

    /// <summary>
    /// 更新
    /// </summary>
    void ResourceUpdate()
    {
        GetRecourceBoots(curIndex);
    }

    #endregion



    /// <summary>
    /// 给每一个物品上填装数据,加入物品的条目
    /// </summary>
    /// <param name="RecourceLab">资源的总产量</param>
    /// <param name="exldata">当前资源总exldata</param>
    /// <param name="name">资源Icon</param>
    /// <param name="recourname">资源名称</param>
    public void InitRecource(string RecourceLab,string name, string recourname, ExlData exldata,string recDesc,int index,RoleAttrbute parent = null)
    {
        curIndex = index;
        RecourceName.text = recourname;
        RecourcesNum.text = RecourceLab.ToString();
        RecourceSpr.spriteName = name;
        roleAttrbuteObj = parent;
        // Must run before ShowRecource: it sets line and, through GetRecourceSpeed, fills
        // tempBuildingList, which ShowRecource iterates.
        GetRecourceBoots(index);

        if (index == 1)
        {
            TypeIcon1.spriteName = "ZY-oil";
            TypeIcon2.spriteName = "ZY-oil";
        }
        else if (index == 0)
        {
            TypeIcon1.spriteName = "ZY-electric";
            TypeIcon2.spriteName = "ZY-electric";
        }
        else if (index == 2)
        {
            TypeIcon1.spriteName = "ZY-uranium";
            TypeIcon2.spriteName = "ZY-uranium";
        }

        ShowRecource(exldata, recDesc);

        // If the entry was left expanded, the toggle sets isOpen back to false and swaps the arrow
        // sprite, so a refilled entry starts in the closed state again.
        if (isOpen)
            OnClickOpenSprite();
    }

    /// <summary>
    /// 刷新速率,属性
    /// </summary>
    private void GetRecourceBoots(int index)
    {
        // Each case reads a boost total and shows it as the base output, then shows as the
        // increase the part not produced by the buildings themselves. For example, a total of 1500
        // with buildings summing to 1200 gives "+300". Each case first stores the building table
        // row in line, which GetRecourceSpeed reads next.
        switch (index)
        {
            case 1:
                {
                    line = ExlDataMgr.Building.GetRowById(11);
                    int tempGoldNum = Game.RoleBoostsBufferMgr.CommonBufferBoosts(38);
                    RecourceSpeedLab.text = GameCoinUtil.ToQianFenHaoString(tempGoldNum) + ExlDataMgr.GetText(2000198);

                    long recourceSpeedOil = GetRecourceSpeed(BuildingType.OilRig);
                    SpeedBootsLab.text = "+" + GameCoinUtil.ToQianFenHaoString((tempGoldNum - recourceSpeedOil)) + ExlDataMgr.GetText(2000198);

                    TopLimitLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(39)); ;
                    ProtectNum.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(53));

                    break;
                }
            case 0:
                {
                    line = ExlDataMgr.Building.GetRowById(12);
                    int tempOilNum = Game.RoleBoostsBufferMgr.CommonBufferBoosts(40);
                    RecourceSpeedLab.text = GameCoinUtil.ToQianFenHaoString(tempOilNum) + ExlDataMgr.GetText(2000198);

                    long recourceSpeedPower = GetRecourceSpeed(BuildingType.PowerPlant);
                    SpeedBootsLab.text = "+" + GameCoinUtil.ToQianFenHaoString(tempOilNum - recourceSpeedPower) + ExlDataMgr.GetText(2000198);

                    TopLimitLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(41)); ;
                    ProtectNum.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(53));

                    break;
                }
            case 2:
                {

                    line = ExlDataMgr.Building.GetRowById(10);
                    int TempIronNum = Game.RoleBoostsBufferMgr.CommonBufferBoosts(32);
                    RecourceSpeedLab.text = GameCoinUtil.ToQianFenHaoString(TempIronNum) + ExlDataMgr.GetText(2000198);

                    long recourceSpeedIron = GetRecourceSpeed(BuildingType.NuclearReactor);
                    SpeedBootsLab.text = "+" + GameCoinUtil.ToQianFenHaoString((TempIronNum - recourceSpeedIron)) + ExlDataMgr.GetText(2000198);

                    TopLimitLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(33));
                    //防止可以开启保护后才累计铀保护量
                    int storeHouseLevel = Game.CityMgr.BuildLevel(BuildingType.Storehouse);
                    string leftTempLab = ExlField_GameConfig.GetArg1(11);
                    // The level threshold comes from a game config argument. Below it, protection
                    // shows 0; otherwise the boost is divided by 1000 with integer division, so
                    // 2500 shows as 2.
                    if (storeHouseLevel < int.Parse(leftTempLab))
                    {
                        ProtectNum.text = "0";
                    }
                    else
                    {
                        int protectNum = Game.RoleBoostsBufferMgr.CommonBufferBoosts(53) / 1000;
                        ProtectNum.text = GameCoinUtil.ToQianFenHaoString(protectNum);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 资源型建筑物的升级所带来的资源产量变化
    /// </summary>
    long GetRecourceSpeed(BuildingType resourceType)
    {
        // The Upgrade field of line names the upgrade table for this building type, and the same
        // name is passed to ExlField_BuildingUpgradeCommon.Init before BoostsNum_1 is read from
        // that table's rows.
        string tempStr = line.GetRowField(ExlField_Building.Upgrade).ToString();
        ExlData tempdata = ExlDataMgr.GetDataByName(tempStr);
        ExlRow temprData = null;

        //金矿，油井，铀矿升级表的列表
        ExlField_BuildingUpgradeCommon.Init(tempStr);

        // The list kept here is also the one ShowRecource later turns into child rows.
        tempBuildingList = Game.CityMgr.BuildingInfoWithType(resourceType);

        long tempTotalData = 0;
        foreach (var tempBuild in tempBuildingList)
        {
            // Only unlocked buildings above level 0 count. Each adds the BoostsNum_1 of the
            // upgrade row whose id equals its level, so two rigs at levels 3 and 5 add the values
            // of rows 3 and 5. An empty list returns 0.
            if (tempBuild.unlock == 1 && tempBuild.level > 0)
            {
                temprData = tempdata.GetRowById(tempBuild.level);
                tempTotalData += (int)temprData.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
            }
        }
        return tempTotalData;
    }

    /// <summary>
    /// 显示数据
    /// </summary>
    private void ShowRecource(ExlData exldata, string recDesc)
    {
        // Old rows are removed first, so calling InitRecource again does not stack duplicate rows.
        NGUITools.ClearChildren(StatParents.transform, true);

        //加载动态预制件
        GameObject RecourceItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RecourceAttrbutrList");

        //添加条目代码
        int i = 1;
        //tempbuildList中包含每一个这个类型的列表的Build，但是可能未解锁状态。
        for (int tempIndex = 0; tempIndex < tempBuildingList.Count; tempIndex++)
        {
            // Locked buildings are walked too. A building whose level has no row in exldata gets
            // no child row.
            ExlRow exlrow = exldata.GetRowById(tempBuildingList[tempIndex].level);
            if (exlrow != null)
            {
                GameObject tempObj = NGUITools.AddChild(StatParents, RecourceItem);

                // The object name uses the list position, so the names can skip numbers when rows
                // are left out, while i counts only added rows and stays consecutive from 1.
                tempObj.name = "Stats" + string.Format("{0:d2}", tempIndex);
                RoleAttrbuteList attList = tempObj.GetComponent<RoleAttrbuteList>();
                attList.IntiRolePlayer(exlrow, i, recDesc);
                i++;
            }
        }
        StatParents.gameObject.GetComponent<UITable>().RepositionLate();
    }

    /// <summary>
    /// 点击自身的时候
    /// </summary>
    public void OnClickOpenSprite()
    {
        // Both branches play the tween forward; only isOpen and the arrow sprite name differ.
        if (!isOpen)
        {
            isOpen = true;
            OpenSprite.spriteName = "TY-ANxiala_shang";
            OpenPlayTween.Play(true);
        }
        else
        {
            isOpen = false;
            OpenSprite.spriteName = "TY-ANxiala_xia";
            OpenPlayTween.Play(true);
        }
    }

    /// <summary>
    /// 一次动画播放结束,通知父类一起排列
    /// </summary>
    public void PlayTweenFinish()
    {
        // roleAttrbuteObj is null when InitRecource was called without a parent, and then no
        // parent grid is repositioned.
        if (roleAttrbuteObj != null)
        {
            roleAttrbuteObj.BaseGridRepositon();
        }
    }

}
