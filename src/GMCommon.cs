/*
 * Routes typed GM command lines to handlers. Execute splits the text on spaces, looks up the first
 * word in the singleton's command table, and passes that word plus the remaining words to the
 * matching delegate. Most entries forward the command unchanged to the server through
 * GameSendMsg.C2SGmCommon. "notice" and "activitytip" are handled locally by pushing scrolling
 * messages through MessageTotalMgr. A first word that is not in the table is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The first argument is the command word itself; the second holds the words after it, and is an
/// empty array when none were typed.
/// </summary>
public delegate void GMCommondDelegate(string strsz, string[] strAward);
public class GMCommon:Singleton<GMCommon>
{
    /// <summary>
    /// Keys use the default case-sensitive string comparison, so "forceRemove" matches only with
    /// that casing; Add throws on a repeated key, so each command name can be registered once.
    /// </summary>
    Dictionary<string, GMCommondDelegate> gmList = new Dictionary<string, GMCommondDelegate>();
    public GMCommon()
    {
       
        gmList.Add("getitem",Command2Server); //获得材料
        gmList.Add("addo",Command2Server); //石油任务和联盟战争任务 确保0点前后操作 
        gmList.Add("adde",Command2Server); //增加钻石
        gmList.Add("addu",Command2Server); //增加单位
        gmList.Add("addloyalty",Command2Server); //增加忠诚
        gmList.Add("addexp",Command2Server); //增加美元
        gmList.Add("addgold",Command2Server); //增加美金
        gmList.Add("buildlevel",Command2Server); //升级基地
        gmList.Add("addgift",Command2Server); //增加礼包
        gmList.Add("addvippoint",Command2Server); //财富贵族
        gmList.Add("addviptime",Command2Server); //增加当前贵族的时间
		gmList.Add("viplevel", Command2Server);  //设置为某个VIP等级
        gmList.Add("addchip",Command2Server); //增加芯片
        gmList.Add("addmaterial",Command2Server); //通过材料升级武将_装备_史诗皮肤
        gmList.Add("addgem",Command2Server); //增加宝石
        gmList.Add("openfaerie",Command2Server); //增加武将
        gmList.Add("openequip",Command2Server); //增加装备
        gmList.Add("unlockallland",Command2Server); //殖民地关卡
        gmList.Add("addplane",Command2Server); //增加飞机
        gmList.Add("unlockf",Command2Server); //解锁
        gmList.Add("addslug",Command2Server); //强化板
        gmList.Add("unlockship",Command2Server); //解锁舰船
        gmList.Add("unlockequip",Command2Server); //解锁装备
        gmList.Add("gmchat",Command2Server); //gm聊天
        gmList.Add("testplane",Command2Server); //测试飞机
        gmList.Add("addcv",Command2Server); //增加经验
        gmList.Add("addwound",Command2Server); //增加经验
        gmList.Add("ugd",Command2Server); //新手引导
        gmList.Add("viplogin",Command2Server); //tv 登陆
        gmList.Add("rssstatusupdate", Command2Server);  //调整资源点状态
		gmList.Add("marchstatusupdate", Command2Server); //调整部队状态为结束状态
        gmList.Add("forceRemove", Command2Server);//强迫移民
        gmList.Add("reloadAlliance", Command2Server);  //重新载入联盟信息
        gmList.Add("wonderNextOpenTime", Command2Server); //奇迹开启时间设置
        gmList.Add("changeWonderFirstOpenTime", Command2Server); //修改首次开放时间
        gmList.Add("clearRoleCity", Command2Server);
        gmList.Add("removeCity", Command2Server);
        
        gmList.Add("notice", PushNotice);  //广播全服跑马灯
        gmList.Add("activitytip", PushActivityTip);  //广播全服活动跑马灯

    }

    /// <summary>
    /// Forwards the command name and its arguments as typed, with no checks on the client side.
    /// </summary>
    private void Command2Server(string strsz,string[] strAward)
    {
        GameSendMsg.C2SGmCommon(strsz, strAward);
    }

    /// <summary>
    /// Needs exactly three arguments (text, int, float); any other count is dropped. For "notice
    /// Hello 3 2.5" it calls PushMessage(0, true, "Hello", 3, 2.5f). Because Execute splits on
    /// spaces, the text cannot contain spaces, and int.Parse or float.Parse throw FormatException
    /// on non-numeric input.
    /// </summary>
    private void PushNotice(string strsz, string[] param)
    {
        if (string.IsNullOrEmpty(strsz) || strsz != "notice") return;
        if (param == null || param.Length != 3) {
            return;
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(0, true, param[0], int.Parse(param[1]), float.Parse(param[2]));
    }

    /// <summary>
    /// The first argument is parsed as an int and the rest go out as an array, e.g. "activitytip 7
    /// a b" gives PushMessage(7, false, ["a", "b"]); at least one argument is required.
    /// </summary>
    private void PushActivityTip(string strsz, string[] param)
    {
        if (string.IsNullOrEmpty(strsz) || strsz != "activitytip") return;
        if (param == null)
        {
            return;
        }
        var tempList = new List<string>();
        for (int i=1;i<param.Length;i++)
        {
            tempList.Add(param[i]);
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(int.Parse(param[0]), false, tempList.ToArray());
    }

    /// <summary>
    /// RemoveEmptyEntries collapses repeated spaces, so "addgold  500" splits to ["addgold", "500"]
    /// with nSub = 1 and tempArr = ["500"]. Blank input leaves nSub at -1, and nothing runs.
    /// </summary>
    public static void Execute(string str)
    {
        char[] sp = {' '};
        string[] SplitStr = str.Split(sp, StringSplitOptions.RemoveEmptyEntries);
        
        var nSub = SplitStr.Length -1;
        if (nSub >= 0)
        {
            GMCommondDelegate gmd;
            // TryGetValue leaves gmd null for an unknown command, which the null check below
            // relies on.
            Singleton<GMCommon>.Instance.gmList.TryGetValue(SplitStr[0],out gmd);
            if (null != gmd)
            {
                var tempArr = new string[nSub];
                Array.Copy(SplitStr, 1,tempArr,0,nSub);
                gmd(SplitStr[0], tempArr);
            }
        }
        
        
    }
    

}
