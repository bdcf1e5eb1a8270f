/*
 * Keeps four lists of city queue timer rows (build, making, research and other tasks) in step with
 * queue data, and drives the matching summary button on the shared queue UI. Awake reads one slot
 * type list per group from the slots table. Each *Info method then creates one row per slot under
 * its parent in _Obj, marks rows running or idle from the incoming queue entries, and counts
 * running and visible rows. It then shows or hides its button with the earliest-finishing entry
 * and those counts. _Obj indexes and button indexes 0 to 3 follow the same group order, and Awake
 * must run before any *Info call because the slot arrays are filled there.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;

public class CityTimeInfoControl : MonoBehaviour
{

    // type 横向的Bar
    public CityTimePan[] cityTimePan;
    private GameObject timePrefab;
    private GameObject freetimePrefab;
    // 每个类型的父物体
    public GameObject[] _Obj;
    public UISprite _Line4; //Make部分的下划线
    public UISprite[] _LightLine;
    // 建造字符串
    private string[] BuildingArr;
    // 生产字符串
    private string[] MakingArr;
    // 科研字符串
    private string[] ResearchsArr;
    // 其他字符串
    private string[] TaskArr;

    /// <summary>
    /// Set true when a making entry of type 9 is matched; reset to false only when a non-empty
    /// making list arrives, so an empty list leaves the previous value.
    /// </summary>
    public bool IsGetFly = false;
    /// <summary>
    /// Build, making and research rows are keyed by slot index 0..n-1, so later code reads them
    /// with [i]; Tasks is keyed by slot type instead.
    /// </summary>
    private Dictionary<int, QueueTimeCity> bulids;
    private Dictionary<int, QueueTimeCity> Makings;
    private Dictionary<int, QueueTimeCity> Researchs;
    private Dictionary<int, QueueTimeCity> Tasks;

    void Awake()
    {
        // Loaded once; every row in all four lists is instantiated from this prefab.
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity", false, true, true);
        }

        // A row's GroupID 1 to 4 selects the target array, and its SlotsNum text such as "1;2;3"
        // splits into one type string per slot; if two rows share a group, the later row wins, and
        // each group needs a row before its *Info method runs.
        for (int i = 0; i < ExlDataMgr.SlotsCount.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.SlotsCount.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 1)
            {
                string strnum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                BuildingArr = strnum.Split(';');
            }
            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 2)
            {
                string strnum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                MakingArr = strnum.Split(';');
            }
            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 3)
            {
                string strnum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                ResearchsArr = strnum.Split(';');
            }
            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 4)
            {
                string strnum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                TaskArr = strnum.Split(';');
            }
        }

    }


    //Build 建造
    public void BuildInfos(List<net_pb.PBQueueTimeInfo> BuildInfo)
    {

        if (bulids == null)
        {
            bulids = new Dictionary<int, QueueTimeCity>();
        }
        
        // Rows are created only for slots not yet present, so repeated calls keep the same objects
        // and just refresh their state.
        for (int i = 0; i < BuildingArr.Length; i++)
        {
            if (!bulids.ContainsKey(i))
            {
                GameObject obj = NGUITools.AddChild(_Obj[0], timePrefab);
                QueueTimeCity def = obj.GetComponent<QueueTimeCity>();
                obj.name = "A000" + i;
                // TypeInfo is the slot type parsed from the table and is the value matched against
                // queue entries below.
                def.TypeInfo = int.Parse(BuildingArr[i]);
                // Build rows pass 1 first and the type second to the idle setup, unlike the other
                // lists.
                def.SetNormalStrct(1, int.Parse(BuildingArr[i]));
                bulids.Add(i, def);
            }
        }
        int num = 0;
        // Each row takes the first entry whose fourth argument parses to its type; a type 2 row
        // against entries with args 5 then 2 is reset idle on the first and filled from the
        // second, and num counts filled rows.
        if (BuildInfo != null && BuildInfo.Count > 0)
        {
            foreach (KeyValuePair<int, QueueTimeCity> item in bulids)
            {
                foreach (PBQueueTimeInfo items in BuildInfo)
                {
                    if (item.Value.TypeInfo == int.Parse(items.args.values[3]))
                    {
                        item.Value.gameObject.SetActive(true);
                        item.Value.SetInfoStrct(items, 0);

                        num++;
                        break;
                    }
                    else item.Value.SetNormalStrct(1, item.Value.TypeInfo);
                }
            }
        }
        else
        {
            foreach (KeyValuePair<int, QueueTimeCity> item in bulids)
            {
                item.Value.SetNormalStrct(1, item.Value.TypeInfo);
            }
        }

        int num2 = 0;
        // Counts visible rows by index, relying on keys 0..Count-1; num2 is shown beside num as
        // the capacity figure.
        for (int i = 0; i < bulids.Count; i++)
        {
            if (bulids[i].gameObject.activeSelf)
            {
                num2++;
            }
        }

        // 设置进度条
        if (num > 0)
        {
            if (QueueTimeUI.Instance != null)
            {
                // num > 0 means a match happened, so BuildInfo is non-empty as NumSortTime
                // requires.
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].SetTime(NumSortTime(BuildInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].IsShow = true;
            }
        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].IsShow = false;
                // With no running build, the button is hidden and its progress bar emptied.
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0]._LineSpr.value = 0;
            }
        }

        // Relayouts the table after rows were shown or hidden.
        _Obj[0].GetComponent<UITable>().RepositionLate();

        if (QueueTimeUI.Instance != null)
        {
            // 设置进度条里面的数字
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].SetTextNum(num, num2);
        }

    }

    // 生产  维修  检索  添加进度条数据
    public void RepairOrMakingsInfo(List<net_pb.PBQueueTimeInfo> TempInfo)
    {
        if (Makings == null)
        {
            Makings = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < MakingArr.Length; i++)
        {

            if (!Makings.ContainsKey(i))
            {
                GameObject obj = NGUITools.AddChild(_Obj[1], timePrefab);
                QueueTimeCity def = obj.GetComponent<QueueTimeCity>();
                obj.name = "A000" + i;
                def.TypeInfo = int.Parse(MakingArr[i]);
                // Making rows pass the type first and 0 second to the idle setup.
                def.SetNormalStrct(int.Parse(MakingArr[i]), 0);
                Makings.Add(i, def);
            }
        }

        int num = 0;
        // 最大的数字
        for (int i = 0; i < Makings.Count; i++)
        {
            // A type 10 row is shown only while there are wounded, a healing queue runs, or a
            // march of type 9 exists; otherwise it is hidden and drops out of num.
            if (Makings[i].TypeInfo == 10)
            {
                if (Game.HospitalMgr.WoundNum > 0 || Game.QueTimeMgr.CheckHealingQueue() || Game.MyMarchListMgr.GetBattleMarchByMarchType(9) != null)
                {
                    Makings[i].gameObject.SetActive(true);
                    Makings[i].SetNormalStrct(int.Parse(MakingArr[i]), 0);
                }
                else {
                    Makings[i].gameObject.SetActive(false);
                }
            }
            // num counts visible rows after that toggle and serves as the capacity figure and the
            // underline check below.
            if (Makings[i].gameObject.activeSelf)
            {
                num++;
            }
        }
        int num2 = 0; // 在进行中的数据,赋值给进度条

        // 检索时间设置
        foreach (KeyValuePair<int, QueueTimeCity> item in Makings)
        {
            // Every visible row is reset idle first, so rows with no entry in TempInfo end idle.
            if (item.Value.gameObject.activeSelf)
            {
                item.Value.SetNormalStrct(item.Value.TypeInfo, 0);
            }
        }



        if (TempInfo != null && TempInfo.Count > 0)
        {
            IsGetFly = false;
            foreach (KeyValuePair<int, QueueTimeCity> item in Makings)
            {
                // No break here: a row is filled from every entry of its type in turn, ending with
                // the last, and num2 counts each match, so two entries of one type add 2.
                foreach (PBQueueTimeInfo items in TempInfo)
                {
                    if (item.Value.TypeInfo == items.type)
                    {
                        item.Value.gameObject.SetActive(true);
                        item.Value.SetInfoStrct(items, 0);

                        num2++;
                        // A type 9 match sets IsGetFly and switches button 1 to the sprite
                        // SetFlyStrct also uses.
                        if (item.Value.TypeInfo == 9)
                        {
                            IsGetFly = true;
                            if (QueueTimeUI.Instance != null)
                            {
                                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "DL-jindu_lv";
                            }
                        }
                    }

                }
            }
        }

        if (num2 > 0)
        {
            if (QueueTimeUI.Instance != null)
            {
                // num2 > 0 means TempInfo is non-empty, as NumSortTime requires.
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].SetTime(NumSortTime(TempInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = true;
            }
        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 0;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
            }
        }

        // A non-zero plane opt overrides the button state just set, through SetFlyGet.
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
        {
            SetFlyGet();
        }
        // With four or fewer visible rows the underline is hidden; the other branch leaves it as
        // it is.
        if (num > 4)
        {
		}
		else
		{
            cityTimePan[1]._Line4.gameObject.SetActive(false);
		}
        
        _Obj[1].GetComponent<UITable>().RepositionLate();

        // Running count goes first and visible count second, the same order as the other lists.
        if (QueueTimeUI.Instance != null)
        {
            // 设置进度条里面的数字
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].SetTextNum(num2, num);
        }

    }

    // 科研
    public void ResearchsInfo(net_pb.PBQueueTimeInfo info)
    {
        int num = 0;
        if (Researchs == null)
        {
            Researchs = new Dictionary<int, QueueTimeCity>();

        }
        for (int i = 0; i < ResearchsArr.Length; i++)
        {
            if (!Researchs.ContainsKey(i))
            {
                GameObject obj = NGUITools.AddChild(_Obj[2], timePrefab);
                QueueTimeCity def = obj.GetComponent<QueueTimeCity>();
                obj.name = "A000" + i;
                def.TypeInfo = int.Parse(ResearchsArr[i]);
                def.SetNormalStrct(int.Parse(ResearchsArr[i]), 0);
                Researchs.Add(i, def);
            }
        }

        int num2 = 0;
        // Counts visible research rows before the entry is applied.
        for (int i = 0; i < Researchs.Count; i++)
        {
            if (Researchs[i].gameObject.activeSelf)
            {
                num2++;
            }
        }

        // Only row 0 receives the single research entry; num becomes 1 when it exists.
        if (info != null)
        {
            Researchs[0].SetInfoStrct(info, 0);
            num++;
        }
        else
        {
            Researchs[0].SetNormalStrct(Researchs[0].TypeInfo, 0);
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2]._LineSpr.value = 0;
            }
        }

        // The button shows with info's timer when running count equals visible count, for example
        // one visible row and a non-null info give 1 == 1.
        if (num == num2)
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].SetTime(info);
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = true;
            }
        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2]._LineSpr.value = 0;
            }

        }

        _Obj[2].GetComponent<UITable>().RepositionLate();

        if (QueueTimeUI.Instance != null)
        {
            // 设置进度条里面的数字
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].SetTextNum(num, num2);
        }

    }


    //其他
    public void TaskInfo(List<net_pb.PBQueueTimeInfo> TempInfo = null)
    {

        int num = 0;

        if (Tasks == null)
        {
            Tasks = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < TaskArr.Length; i++)
        {

            // Keyed by the type value itself, so a type listed twice in TaskArr makes only one
            // row, and row names carry the type rather than the index.
            if (!Tasks.ContainsKey(int.Parse(TaskArr[i])))
            {
                GameObject obj = NGUITools.AddChild(_Obj[3], timePrefab);
                QueueTimeCity def = obj.GetComponent<QueueTimeCity>();
                obj.name = "A000" + int.Parse(TaskArr[i]);
                def.TypeInfo = int.Parse(TaskArr[i]);
                def.SetNormalStrct(int.Parse(TaskArr[i]), 0);
                Tasks.Add(int.Parse(TaskArr[i]), def);
            }

        }

        foreach (KeyValuePair<int, QueueTimeCity> item in Tasks)
        {
            if (item.Value.TypeInfo == 5)
            {
                // Type 5 stays visible only while vip_expire_time is later than the server time
                // value divided by 1000.
                if (Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time > (int)(Game.GetServerTimeSeconds() / 1000L))
                {
                    item.Value.gameObject.SetActive(true);
                }
                else
                {
                    item.Value.gameObject.SetActive(false);
                }
            }
            if (item.Value.TypeInfo == 4)
            {
                // Type 4 is visible only while the alliance state is true.
                if (Game.AlliancesMgr.AllianceState)
                {
                    item.Value.gameObject.SetActive(true);
                }
                else
                {
                    item.Value.gameObject.SetActive(false);
                }
            }
            // Type 3 is reset idle on every call before matching.
            if (item.Value.TypeInfo == 3)
			{
                item.Value.SetNormalStrct(item.Value.TypeInfo, 0);
            }

        }


        // Matching uses items.type and stops at the first hit; entries before the hit reset the
        // row idle, as in the build list.
        if (TempInfo != null && TempInfo.Count > 0)
        {
            foreach (KeyValuePair<int, QueueTimeCity> item in Tasks)
            {
                foreach (PBQueueTimeInfo items in TempInfo)
                {
                    if (item.Value.TypeInfo == items.type)
                    {
                        item.Value.gameObject.SetActive(true);
                        item.Value.SetInfoStrct(items, 0);
                        num++;
                        break;
                    }
                    item.Value.SetNormalStrct(item.Value.TypeInfo, 0);
                }
            }
        }
        else
        {
            foreach (KeyValuePair<int, QueueTimeCity> item in Tasks)
            {
                item.Value.SetNormalStrct(item.Value.TypeInfo, 0);
            }
        }

        int num2 = 0;
        // Counts visible rows with foreach because the keys are types, not indices.
        foreach (KeyValuePair<int, QueueTimeCity> item in Tasks)
        {
            if (item.Value.gameObject.activeSelf)
            {
                num2++;
            }
        }

        // 设置进度条
        if (num > 0)
        {
            if (QueueTimeUI.Instance != null)
            {
                // num > 0 means TempInfo is non-empty, as NumSortTime requires.
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].SetTime(NumSortTime(TempInfo));
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].IsShow = true;
            }
        }
        else
        {
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].IsShow = false;
                QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3]._LineSpr.value = 0;
            }
        }

        if (QueueTimeUI.Instance != null)
        {
            // 设置进度条里面的数字
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].SetTextNum(num, num2);
        }

        // Relayouts the task table after all visibility changes.
        _Obj[3].GetComponent<UITable>().RepositionLate();
    }

    /// <summary>
    /// 排序 找到时间最小的那条数据
    /// </summary>
    /// <param name="TimeList"></param>
    /// <returns></returns>
    private PBQueueTimeInfo NumSortTime(List<PBQueueTimeInfo> TimeList)
    {
        // Starts from the first entry, so an empty list throws; the strict > keeps the earlier
        // entry on a tie. Example: finalTime 500 and 300 with a server value of 200000 leave 300
        // and 100, so the second entry is returned.
        PBQueueTimeInfo a = TimeList[0];
        foreach (PBQueueTimeInfo item in TimeList)
        {
            PBQueueTimeInfo temp2 = item;
            a =  NumTimeValue(a) > NumTimeValue(temp2) ? temp2 : a;
        }
        return a;
    }

    private float NumTimeValue(PBQueueTimeInfo TimeInfo)
    {
        // Remaining time is finalTime minus the server time value divided by 1000; a finalTime
        // already passed gives a negative number, which still sorts as earliest.
        float result = TimeInfo.finalTime - (Game.GetServerTimeSeconds() / 1000);
        return result;
    }
    

    // 直升机 飞机
    public void SetFlyGet()
    {
        // Uses the making row keyed 3, so MakingArr needs at least four slots; the row's info is
        // cleared before its queue list is updated with 4.
        Makings[3].SetInfoStrct(null, 0);

        Makings[3].commQueue.QetueListUpdateFly(4);
        
        if (QueueTimeUI.Instance != null)
        {
            // Button 1 is hidden but its bar is set full, and its sprite differs from the one
            // SetFlyStrct restores.
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 1;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "DL-jindu_huang";
        }
    }

    public void SetFlyStrct()
    {
        if (QueueTimeUI.Instance != null)
        {
            // Returns button 1 to hidden and empty, with the sprite that is also set when a type 9
            // making entry is matched.
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 0;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "DL-jindu_lv";
        }
    }


}
