/*
 * Queues requested popups (building upgrade, hero level, quest reward and a type 5 gold window)
 * and shows them one at a time, in the order their type codes appear in a comma-separated config
 * string. SetPopInfo only enqueues: it looks up the type's position with GetPopIndex and adds an
 * entry only when the type is listed. InitPlay and OverCallNext do the showing: they sort the
 * queue by that position and open the head entry, and OverCallNext first drops the head. Every
 * step checks StopPlay first, and IsOpening records that a popup is currently on screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
//弹出框控制，防止界面乱弹
public class PopupStractInfo
{

    public int infoType;          //  1 = 升级，2 = 英雄升级，4 = 任务奖励，5 = 金矿休眠
    public net_pb.S2CBuildingInfo CVBuildingInfo;  //升级弹出框需要的建筑信息
    public CityOutControl cityOutControl;    //存储点击升级按钮弹出升级框选择的cityUI界面
    public int CVID;//存储当前升级建筑的id
    public bool IsUPDate;// 用于升级后的跳转控制
    /// <summary>
    /// Position of infoType within ConfigStr. Entries are only added with a value of 0 or more, and
    /// the queue is sorted on it.
    /// </summary>
    public int order = -1;
}


public class PopupControlMgr
{


    /// <summary>
    /// Display queue, created on the first SetPopInfo call. Index 0 is the popup being shown, or
    /// the next one to show.
    /// </summary>
    public List<PopupStractInfo> PopupDic;//可弹出窗口字典

    public bool IsOpen;              //弹出窗口功能是否开启

    /// <summary>
    /// Set to true when PlayPopupWindow opens a popup. Set back to false when OverCallNext advances
    /// or the queue runs empty.
    /// </summary>
    public bool IsOpening;           //是否正在弹窗，防止刷新获取到弹窗，重复弹窗。


    private object[] ParamsList;
    private string[] configStrArr;


    public string ConfigStr;     //拆解从配置表中获取的字符串组合


    public bool NowOpen; //锁住升级框不弹出

    public bool IsOnceOpenCvBaseUp = true;
    public bool IsOnceOpenCvUp = true;

    private PopupStractInfo newPopupStractInfo;

    private int oderindex = -1;
    /// <summary>
    /// paramsList[0] must be a boxed int type code, or the unboxing cast throws. A type that is
    /// missing from the switch or absent from ConfigStr is silently ignored. Nothing is displayed
    /// here.
    /// </summary>
    public void SetPopInfo(params object[] paramsList)
    {

        ParamsList = paramsList;

        newPopupStractInfo = null;

        oderindex = -1;

        if (PopupDic == null)   //初始化弹窗字典
        {
            PopupDic = new List<PopupStractInfo>();
        }

        if (paramsList != null && paramsList.Length > 0)  //分发数据
        {
            SetPopupType((int)paramsList[0]);
        }

    }
   //响应不同类型的弹窗请求，处理数据
    private void SetPopupType(int PopType)
    {
        switch (PopType)
        {
            case 1://升级弹出框
                // Example: with ConfigStr "2,1,4" a type 1 request gets order 1, so a queued
                // hero-level popup (order 0) is shown before it.
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;// 1
                    // The second parameter carries the building whose type and level are later
                    // passed to the reward panel. Other types read only paramsList[0].
                    newPopupStractInfo.CVBuildingInfo = ParamsList[1] as net_pb.S2CBuildingInfo;
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 2://英雄等级弹出框
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)    //满足配置条件
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;// 2
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 5://金矿休眠功能
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)     //满足配置条件
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;// 5
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
            case 4://任务奖励弹出框
                oderindex = GetPopIndex(PopType);
                if (oderindex >= 0)       //满足配置条件
                {
                    newPopupStractInfo = new PopupStractInfo();
                    newPopupStractInfo.order = oderindex;
                    newPopupStractInfo.infoType = PopType;// 4
                    PopupDic.Add(newPopupStractInfo);
                }
                break;
        }

    }
	// 第一次登陆游戏重置弹窗功能
	// 读取弹窗顺序配置
    public void InitWork(int daycount)
    {
        // Popups are enabled only when the day count is 1. ConfigStr is then read from Arg1 of
        // GameConfig row 106. On other days ConfigStr keeps whatever it held before.
        if (daycount == 1)
        {
            IsOpen = true;
            ExlRow row = ExlDataMgr.GameConfig.GetRowById(106);
            if (row != null)
            {
                ConfigStr = row.GetRowField(ExlField_GameConfig.Arg1).ToString();
            }
        }
        else
        {
            IsOpen = false;
        }
    }
    //根据配置从ConfigStr在次拆解返回排序位置
    public int GetPopIndex(int inputType)
    {
        // With no config string, no type qualifies, so nothing is ever enqueued.
        if (ConfigStr == null)
        {
            return -1;
        }
        // The string is split again on every call. int.Parse throws on any non-numeric item. For
        // duplicate codes the first position wins.
        configStrArr = ConfigStr.Split(',');
        if (configStrArr.Length <= 0)
        {
            return -1;
        }
        for (int i = 0; i < configStrArr.Length; i++)
        {
            // Example: ConfigStr "2,1,4,5" and inputType 4 returns 2.
            if (int.Parse(configStrArr[i]) == inputType)
            {
                return i;
            }
        }
        return -1;

    }
	//	弹窗播放接力
    public void OverCallNext(int CallType)
    {
        // When popups are blocked, the head entry is kept, so a later call retries the same popup.
        if (!StopPlay())
        {
            return;
        }
        if (PopupDic != null && PopupDic.Count > 0)
        {
            // Drops the popup that just finished, which sits at index 0 after the last sort.
            PopupDic.Remove(PopupDic[0]);
        }
        IsOpening = false;
        PlayNowPop();
    }
	/// <summary>
	/// 准备弹窗数据
	/// </summary>
    private void PlayNowPop()
    {
        if (!StopPlay())
        {
            return;
        }
        if (PopupDic != null && PopupDic.Count > 0)
        {
            // Entries are appended in arrival order, so the queue is re-sorted before each
            // display. List.Sort is not stable, so entries with equal order may swap.
            SortPopWindow();
            PlayPopupWindow(PopupDic[0]);
        }
        else
        {
            IsOpening = false;
        }
    }
	/// <summary>
	/// play弹窗数据
	/// </summary>
	/// <param name="_popupStractInfo">Popup tract info.</param>
    private void PlayPopupWindow(PopupStractInfo _popupStractInfo)
    {
        if(_popupStractInfo !=null)
        {
            // Remembers the entry currently on screen.
            newPopupStractInfo=_popupStractInfo;
        }
        GameDebug.Log("_popupStractInfo.infoType         " + _popupStractInfo.infoType, "MyDebug=");
        switch (_popupStractInfo.infoType)
        {
            case 1://升级弹出框
                IsOpening=true;
                Game.LevelUpRewardManger.OpenRewardPanel(_popupStractInfo.CVBuildingInfo.type, _popupStractInfo.CVBuildingInfo.level);
                break;
            case 2://英雄等级弹出框
                IsOpening=true;
			HeroLevelUpBox.ShowHeroLevelBox();
                break;
            case 4://任务奖励
                IsOpening=true;
                FullScreenReward._instance.openFullScreenRewardUI();
                break;
            case 5:
                IsOpening=true;
                // The gold window is initialized with CVMgr's current building id and update flag,
                // but only when the opened window is a CvGoldBuyItem.
                var cva = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CvGoldBuyItem", false);
                if (cva as CvGoldBuyItem != null)
                {
                    (cva as CvGoldBuyItem).CvGoldInit(Game.CVMgr.nowID,Game.CVMgr.isUPdate);
                }
                break;
        }
    }

    private void SortPopWindow()
    {
        PopupDic.Sort(PopSort);
    }

    /// <summary>
    /// Ascending by order, so lower config positions are shown first.
    /// </summary>
    private int PopSort(PopupStractInfo a, PopupStractInfo b)   //按照弹窗索引改变数组位置
    {
        if (a.order > b.order)
        {
            return 1;
        }
        else
        {
            if (a.order < b.order)
            {
                return -1;
            }
        }
        return 0;
    }
    public void InitPlay()
    {
        PlayNowPop();
    }
	/// <summary>
	/// 根据引导和弹窗锁判断是否禁止弹窗
	/// </summary>
	/// <returns><c>true</c> 可以弹窗, <c>false</c> 禁止弹窗</returns>
    public bool StopPlay()
    {

        // Returns false while a UI guide is active or the NowOpen lock is set. Both OverCallNext
        // and PlayNowPop then return without changing the queue.
        if (UIGuideMgr.gettype() || Game.PopupControlMgr.NowOpen)
        {
            return false;
        }

        return true;
    }

    public bool IsGoOn()
    {
        // Returns true when nothing is queued, or when the only queued entry is a hero-level popup
        // (type 2).
        if (PopupDic == null || PopupDic.Count <= 0)
        {
            return true;
        }

        if (PopupDic.Count == 1 && PopupDic[0].infoType == 2)
        {
            return true;
        }

        return false;
    }
}
