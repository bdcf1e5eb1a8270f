/*
 * Builds the rows of a city queue panel under four containers in _Obj. There are two kinds of row:
 * timer rows from the CommQueueTime prefab and free-speedup rows from the CityFreeList prefab.
 * Both prefabs are loaded on first use and kept in fields. Every fill method first clears its
 * container, so calling it again rebuilds the rows instead of adding to them. QuestionInfo and
 * RepairOrMakingInfo call QuestFree and MakingFree first, then add timers and hide free rows by
 * child index, so the free rows must exist before the timers are added.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CityTimePan : MonoBehaviour
{
    /// <summary>
    /// Loaded lazily by whichever method first needs it and reused by every later call; each method
    /// checks for null before loading.
    /// </summary>
    private GameObject timePrefab;
    private GameObject freetimePrefab;
    /// <summary>
    /// Containers by index: 0 is filled by BuildingInfo and BuildingFree, 1 by ResearchInfo and
    /// BuildingFree(1), 2 by QuestionInfo and QuestFree, 3 by RepairOrMakingInfo and MakingFree.
    /// </summary>
    public GameObject[] _Obj;
    public GameObject _TableTex3;
    public UISprite _Line4;
    public UISprite[] _LightLine;
  
    /// <summary>
    /// Holds only the most recently created timer row; each loop overwrites it.
    /// </summary>
    private CommQueueTime time;
   
    /// <summary>
    /// Holds only the most recently created free row; each call or loop pass overwrites it.
    /// </summary>
    private CityFreeTime freeTime;


    //建筑升级面板播时间队列
    public void BuildingInfo(List<PBQueueTimeInfo> BuildInfo)
    {
        if (_Obj[0].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[0].transform, true);
        }
        // A single entry gets a fixed layout: one free row at y -138 below one timer row at y
        // -21.4, with no table reposition. Any other count, zero included, takes the else branch.
        if (BuildInfo.Count == 1)
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList", false, true, true) as GameObject;
            }
            if (timePrefab == null)
            {
                timePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime", false, true, true) as GameObject;
            }
            GameObject time_obj;
            time_obj = NGUITools.AddChild(_Obj[0], freetimePrefab);
            time_obj.transform.localPosition = new Vector3(298.5f, -138, 0);
            time = NGUITools.AddChild(_Obj[0],timePrefab).GetComponent<CommQueueTime>();
            time.transform.localPosition = new Vector3(342f, -21.4f, 0);
            time.QueueTimeInfo(BuildInfo[0],0);
            
        }
       else
        {
            int temp =0;
            if (timePrefab == null)
            {
                timePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime", false, true, true) as GameObject;
            }
            foreach (var item in BuildInfo)
            {
                time = NGUITools.AddChild(_Obj[0], timePrefab).GetComponent<CommQueueTime>();
                // The two-digit suffix keeps names in creation order, e.g. the fourth entry has
                // temp 3 and is named Building03.
                time.gameObject.name = "Building" + string.Format("{0:d2}", temp); 
                time.QueueTimeInfo(item,0);
                temp++;
            }
            // Lets the UITable lay the rows out and the parent scroll view refit to them; with an
            // empty list this still runs on the emptied container.
            _Obj[0].GetComponent<UITable>().Reposition();
            _Obj[0].transform.parent.GetComponent<UIScrollView>().RepositionLate();
        }
       
       
    }
    //研究所播放时间
    public void ResearchInfo(PBQueueTimeInfo info)
    {
        if (_Obj[1].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[1].transform, true);
        }         
        if (timePrefab == null)
        {
            timePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime", false, true, true) as GameObject;
        }
        time = NGUITools.AddChild(_Obj[1], timePrefab).GetComponent<CommQueueTime>();
        // Named by queue type, e.g. type 2 gives BQueueTime02.
        time.gameObject.name = "BQueueTime" + string.Format("{0:d2}", info.type); 
        time.transform.localPosition = new Vector3(341f, -28.5f, 0);
        time.QueueTimeInfo(info,0);
    }
    //任务时间队列界面
    public void QuestionInfo(List<PBQueueTimeInfo> TempInfo)
    {
        if (_Obj[2].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[2].transform, true);
        }         
        // Adds the free rows first, so child indices 0 and 1 below refer to those rows when timers
        // of type 3 and 4 hide them.
        QuestFree(0);
        if (timePrefab == null)
        {
            timePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime", false, true, true) as GameObject;
        }
        if(_LightLine[0].gameObject.activeSelf == false)
        {
            _LightLine[0].gameObject.SetActive(false); 
        }
        
        foreach (var item in TempInfo)
        {
            time = NGUITools.AddChild(_Obj[2], timePrefab).GetComponent<CommQueueTime>();
            time.gameObject.name = "CQueueTime" + string.Format("{0:d2}", item.type); 
            time.QueueTimeInfo(item,0); 
            // Types 3, 4 and 5 each get a fixed slot about 60 units apart; a timer of any other
            // type keeps the position AddChild gave it.
            if (item.type == 3)
            {
                time.transform.localPosition = new Vector3(342f, -22.5f, 0);
                // A type 3 timer hides the first free row, and a type 4 timer hides the second.
                _Obj[2].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (item.type == 4)
            {
                time.transform.localPosition = new Vector3(342f, -82.2f, 0);
                _Obj[2].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            if (item.type == 5)
            {
                time.transform.localPosition = new Vector3(342f, -142.5f, 0);
            }
        }
    }
    //维修队列或制造队列界面
    public void RepairOrMakingInfo(List<PBQueueTimeInfo> TempInfo)
    {
        
        if (_Obj[3].gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(_Obj[3].transform, true);
        }     
        // Rebuilds the free rows first, so the child indices hidden below start with those rows.
        MakingFree();
        if (timePrefab == null)
        {
            timePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CommQueueTime", false, true, true) as GameObject;
        }
        foreach (var item in TempInfo)
        {
            time = NGUITools.AddChild(_Obj[3], timePrefab).GetComponent<CommQueueTime>();
            time.gameObject.name = "DQueueTime" + string.Format("{0:d2}", item.type); 
            time.QueueTimeInfo(item,0);
            // Timers of types 7, 11, 12, 9 and 10 get fixed slots from y 35.1 up to 266.5; types
            // 7, 11 and 12 hide the free rows at child indices 0, 1 and 2.
            if (item.type == 7)
            {
                time.transform.localPosition = new Vector3(342f, 35.1f, 0);
                _Obj[3].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (item.type == 11)
            {
                time.transform.localPosition = new Vector3(342f, 92.4f, 0);
                _Obj[3].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            if (item.type == 12)
            {
                time.transform.localPosition = new Vector3(342f, 150.2f, 0);
                _Obj[3].gameObject.transform.GetChild(2).gameObject.SetActive(false);
            }
            if (item.type == 9)
            {
                time.transform.localPosition = new Vector3(342f, 209.5f, 0);
                // When MakingFree made a single row, that row was initialised with 9 and sits at
                // index 0. childCount here also counts the timer rows already added in this loop.
                if (_Obj[3].gameObject.transform.childCount > 3)
                {
                    _Obj[3].gameObject.transform.GetChild(3).gameObject.SetActive(false);
                }
                else _Obj[3].gameObject.transform.GetChild(0).gameObject.SetActive(false);
                
            }
            if (item.type == 10)
            {
                time.transform.localPosition = new Vector3(342f, 266.5f, 0);
                
            }
          
        }
       
    }
    //免费加速开启
    public void BuildingFree(int type=0)
    {
     
        GameObject obj = _Obj[0];
        // type 1 targets the research container with one free row initialised with 6; any other
        // value targets the building container with two rows.
        if (type == 1)
        {
             obj = _Obj[1];
        }
        if (obj.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, true);
        }
        if (type == 1)
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList", false, true, true) as GameObject;
            }      
            GameObject time_obj = NGUITools.AddChild(obj, freetimePrefab);
            freeTime = time_obj.GetComponent<CityFreeTime>();
            freeTime.FreeInit(6);
            time_obj.transform.localPosition = new Vector3(298.5f, -89.5f, 0);
        }
        else
        {
            int i = 0;
            // m runs 0 and 1, giving two rows; i follows m and picks each row's y position. These
            // rows get no FreeInit call.
            for (int m = 0; m <= 1; m++)
            {
                if (freetimePrefab == null)
                {
                    freetimePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList", false, true, true) as GameObject;
                }
                GameObject time_obj = NGUITools.AddChild(obj, freetimePrefab);
                if (i == 0)
                {
                    time_obj.transform.localPosition = new Vector3(298.5f, -78.5f, 0);
                }
                if (i == 1)
                {
                    time_obj.transform.localPosition = new Vector3(298f, -136.5f, 0);
                }
                
                i++;
            }
        }
        
    }
    //任务加速开启
    public void QuestFree(int type =0)
    {
       
        GameObject obj = _Obj[2];
        if (obj.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, true);
        }
        int i = 0;
        // count is the highest loop index: 1 gives two rows, and 2, when VIP is active, gives
        // three.
        int count = 1;
        if (QueueTimeUI.Instance != null && QueueTimeUI.Instance.isVipActive == true)
         count = 2;    
        if (_LightLine[0].gameObject.activeSelf == false)
        {
            _LightLine[0].gameObject.SetActive(false);
        }
        
        for (int m = 0; m <= count; m++)
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList", false, true, true) as GameObject;
            }
            GameObject time_obj = NGUITools.AddChild(obj, freetimePrefab);
            // Resets the background height to 140 on every pass; only the third row raises it to
            // 200, so the final height follows the row count.
            _TableTex3.GetComponent<UIWidget>().SetDimensions(488, 140);
            if (i == 0)
            {              
                time_obj.transform.localPosition = new Vector3(298.5f, -80.5f, 0);
                freeTime = time_obj.GetComponent<CityFreeTime>();
                // The rows are initialised with 13, 14 and 5 in that order.
                freeTime.FreeInit(13);
            }
            if (i == 1)
            {
                time_obj.transform.localPosition = new Vector3(298f, -134.5f, 0);
                
                freeTime = time_obj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(14);
            }
            if (i == 2)
            {
                time_obj.transform.localPosition = new Vector3(298f, -194.5f, 0);

                freeTime = time_obj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(5);
                _TableTex3.GetComponent<UIWidget>().SetDimensions(488, 200);
            }
         
            i++;
        }
        
    }
    //维修制造加速开启
    public void MakingFree()
    {
        GameObject obj = _Obj[3];
        if (obj.gameObject.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, true);
        }      

        _Line4.gameObject.SetActive(false);
        int i2 = 0;
        // i2 is the highest row index. It becomes 3 (four rows) if any building is type 1 above
        // level 1 or type 31, 32 or 33 at level 1 or more. Wounded troops make it 4 (five rows)
        // whatever the buildings. Otherwise it stays 0 (one row).
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
			if ((item.type == 1 && item.level > 1) || (item.type == 31 && item.level > 0) 
				|| (item.type == 32 && item.level > 0) || (item.type == 33 && item.level > 0))
            {
                i2 = 3;
            }
        }
        if (Game.HospitalMgr.WoundTroopInfo.Count > 0)
        {
            i2 = 4;
        }
        int i = 0;
        for (int m = 0; m <= i2; m++)
        {
            if (freetimePrefab == null)
            {
                freetimePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/CityFreeList", false, true, true) as GameObject;
            }
            GameObject time_obj = NGUITools.AddChild(obj, freetimePrefab);
            if (i == 0)
            {
                
                time_obj.transform.localPosition = new Vector3(298.5f, -22.5f,0);
                // With a single row, that row is initialised with 9; otherwise the first row is
                // initialised with 31 and 9 moves to the fourth row.
                if (i2 == 0)
                {
                    freeTime = time_obj.GetComponent<CityFreeTime>();
                    freeTime.FreeInit(9);
                }
                else
                {
                    freeTime = time_obj.GetComponent<CityFreeTime>();
                    freeTime.FreeInit(31);
                }
                
            }       
            if (i == 1)
            {
                
                time_obj.transform.localPosition = new Vector3(298f, 35.3f, 0);
                freeTime = time_obj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(32);
            }
            if (i == 2)
            {
                
                time_obj.transform.localPosition = new Vector3(298f, 93.5f, 0);
                freeTime = time_obj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(33);
            }
            if (i == 3)
            {
                time_obj.transform.localPosition = new Vector3(298f, 151.5f, 0);
                freeTime = time_obj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(9);
             }
            if (i == 4)
            {
                // This fifth row exists only when wounded troops set i2 to 4.
                time_obj.transform.localPosition = new Vector3(298f, 208.1f, 0);
                freeTime = time_obj.GetComponent<CityFreeTime>();
                freeTime.FreeInit(10);
            }

            i++;
        }
        
    }
}
