/*
 * Window listing the wanted-pirate slots open at the current CVBase level; it starts a search for
 * the world base each slot targets. InitPirateFindUI sets the layout for few or many slots and
 * reuses or creates one PirateFindItem per slot. It then builds a FindPirateInfo for every pooled
 * item and hands the list to the pirate manager. A slot reuses an earlier stored result only when
 * that base still matches and is not on cooldown. While enabled, the window rebuilds on
 * WantedPirateUpdateEve, and a long-pressed item calls AddPirateFindEditUI to open the edit popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

public class PirateFindUI : ComponentBase 
{
    public UIWidget Height;
    public UILabel Tips;
    public UIScrollView SV;
    public UIGrid grid;
    public GameObject OneUI;
    public GameObject MoreUI;
    public GameObject[] Back;

    /// <summary>
    /// Pool of item rows under the grid. Rows are hidden rather than destroyed, and Getitem reuses
    /// a hidden row before creating a new one.
    /// </summary>
    private List<PirateFindItem> PirateFindItemList = new List<PirateFindItem>();
    private GameObject PirateFindItemPrefab;
    private GameObject PirateFindEditUIPrefab;
    private Vector3 LowPosition = new Vector3(-125, 10, 0);
    private Vector3 HighPosition = new Vector3(-125, 150, 0);

    public void InitAwake()
    {
        // Scrolling starts disabled and is turned on only when a fifth slot is filled.
        SV.enabled = false;
        if (PirateFindItemPrefab == null)
        {
            PirateFindItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindItem", false, true, true);
        }
        if (PirateFindEditUIPrefab == null)
        {
            PirateFindEditUIPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindEditUI", false, true, true);
        }

        for (int i = 0; i < Back.Length; i++)
        {
            // All background panels start hidden; InitPirateFindUI shows one for each pair of
            // slots.
            Back[i].SetActive(false);
        }
    }

    public void OnEnable()
    {
        InitAwake();
        Singleton<Game>.Instance.WantedPirateUpdateEve += InitPirateFindUI;
    }

    public void OnDisable()
    {
        Singleton<Game>.Instance.WantedPirateUpdateEve -= InitPirateFindUI; 
    }

    public void InitPirateFindUI()
    {
        SetHight();
        int Lv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // The tip changes at the CVBase level in config row 109, the same level at which
        // PirateFindItem switches from default to wanted ids.
        if (Lv < int.Parse(ExlField_GameConfig.GetArg1(109)))
        {
            Tips.text = ExlDataMgr.GetText(2000224);
        }
        else
        {
            Tips.text = ExlDataMgr.GetText(2000225);
        }
        for (int i = 0; i < PirateFindItemList.Count; i++)
        {
            // Every pooled item is hidden first, so only the slots filled below show again.
            // InitPirateUnit still walks the whole pool, hidden items included.
            PirateFindItemList[i].gameObject.SetActive(false);
        }
        int CVBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        int num = ExlField_GameConfig.GetWantedPirateCount(CVBaseLv);
        for (int i = 0; i < num; i++)
        {
            PirateFindItem item = Getitem();
            item.InitPirateFindItem(this,i);
            if (Game.DockMgr.WarShipFormation.Count > 2)
            {
                // With more than two formations, slot i shows Back[i / 2], one panel per pair. For
                // example, slots 2 and 3 share Back[1].
                Back[i / 2].SetActive(true);
            }
            if (i == 4)
            {
                SV.enabled = true;
            }
        }
        grid.Reposition();
        InitPirateUnit();
    }

    private void SetHight()
    {
        int Lv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        int num = ExlField_GameConfig.GetWantedPirateCount(Lv);
        // Two or fewer slots use the compact layout at the lower grid position; more slots switch
        // to the taller 560-high layout.
        if (num <= 2)
        {
            this.OneUI.SetActive(true);
            this.MoreUI.SetActive(false);
            grid.transform.localPosition = LowPosition;
        }
        else
        {
            grid.transform.localPosition = HighPosition;
            Height.height = 560;
            this.OneUI.SetActive(false);
            this.MoreUI.SetActive(true);
        }
    }

    private void InitPirateUnit()
    {
        LittleLoading.Open(3f);
        List<FindPirateInfo> FindPirateinfo = new List<FindPirateInfo>();
        for (int i = 0; i < PirateFindItemList.Count; i++)
        {
            FindPirateInfo info = new FindPirateInfo();
            info.unit = new WorldUnit();
            // Each info copies its item's slot data. OldCount keeps the item's count even when
            // count is reset below.
            info.PirateFindId = PirateFindItemList[i].PirateFindId;
            info.Index = PirateFindItemList[i].Index;
            info.FindPirateLevel = PirateFindItemList[i].FindPirateLevel;
            info.num = PirateFindItemList[i].num;
            info.count = PirateFindItemList[i].count;
            info.OldCount = PirateFindItemList[i].count;
            info.Geted = false;
            for (int j = 0; j < Game.PirateMgr.info.Count; j++)
            {
                // A stored result is reused only if it was found (Geted) and has the same slot,
                // id, level, block and count.
                if (Game.PirateMgr.info[j].Index == PirateFindItemList[i].Index
                    && Game.PirateMgr.info[j].PirateFindId == info.PirateFindId
                    && Game.PirateMgr.info[j].FindPirateLevel == info.FindPirateLevel
                    && Game.PirateMgr.info[j].num == info.num
                    && Game.PirateMgr.info[j].OldCount== info.OldCount
                    && Game.PirateMgr.info[j].Geted
                )
                {
                    // When the stored base still checks out, the slot takes its location, count
                    // drops to 0, and the search through stored entries ends.
                    if (JudgeOk(Game.PirateMgr.info[j].unit, info.num, info.FindPirateLevel))
                    {
                        info.unit = Game.PirateMgr.info[j].unit;
                        info.count = 0;
                        info.Geted = true;
                        break;
                    }
                    else
                    {
                        // Otherwise every later found entry with the same id, level and block is
                        // marked not found, so it cannot be reused by another slot.
                        for (int k = j + 1; k < Game.PirateMgr.info.Count; k++)
                        {
                            if (Game.PirateMgr.info[j].PirateFindId == Game.PirateMgr.info[k].PirateFindId
                                && Game.PirateMgr.info[j].FindPirateLevel == Game.PirateMgr.info[k].FindPirateLevel
                                && Game.PirateMgr.info[j].num == Game.PirateMgr.info[k].num
                                && Game.PirateMgr.info[k].Geted
                            )
                            {
                                Game.PirateMgr.info[k].Geted = false;
                            }
                        }
                    }
                }
            }
            FindPirateinfo.Add(info);
        }
        // The distance is reset before the manager starts the search with the new list and picks
        // targets. FindOver then copies the stored units onto items by Index.
        Game.PirateMgr.FindPirateDis = 0;
        Game.PirateMgr.StartFindPirate(FindPirateinfo);
        Game.PirateMgr.FindPirateTarget();
        FindOver();
    }

    private bool JudgeOk(WorldUnit unit,int num,int lv)
    {
        // A base is accepted from the in-memory record keyed by "Pirate" + x + y when its
        // stronghold level, day, level and block all match. Both checks then defer to the cooldown
        // test.
        if (Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y) != null)
        {
            int level = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).Level;
            int pitatenum = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).num;
            int StrongholdLevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).StrongholdLevel;
            int DayTime = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).DayTime;

            if (StrongholdLevel == Game.PirateMgr.StrongHoldLevelForPirate
                && DayTime == Game.PirateMgr.GetDay()
                && level == lv
                && pitatenum == num)
            {
                return JudgeOk(unit);
            }
        }
        // If the in-memory record is absent or does not match, the PlayerPrefs entry under the
        // same key is tried. It must be JSON holding level, num, StrongholdLevel and DayTime, each
        // parsed as an int.
        string str = PlayerPrefs.GetString("Pirate" + unit.x + unit.y);
        if (!string.IsNullOrEmpty(str))
        {
            Hashtable hashtable = (Hashtable)NGUIJson.jsonDecode(str);
            int level = int.Parse(hashtable["level"].ToString());
            int pitatenum = int.Parse(hashtable["num"].ToString());
            int StrongholdLevel = int.Parse(hashtable["StrongholdLevel"].ToString());
            int DayTime = int.Parse(hashtable["DayTime"].ToString());
            if (StrongholdLevel == Game.PirateMgr.StrongHoldLevelForPirate
                && DayTime == Game.PirateMgr.GetDay()
                && level == lv
                && pitatenum == num)
            {
                return JudgeOk(unit);
            }
        }
        return false;
    }

    private bool JudgeOk(WorldUnit unit)
    {
        WorldLandData CurWorldLand = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (CurWorldLand != null && CurWorldLand.Data != null)
        {
            // Only land of type 11 is checked, and there a positive countdown from the pirate
            // manager rejects the base. Any other or unknown land is accepted.
            if (CurWorldLand.Data.landType == 11)
            {
                int time = Game.PirateMgr.GetCountDown(unit.x, unit.y); 
                if (time > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void FindOver()
    {
        // Closes the loading indicator opened in InitPirateUnit.
        LittleLoading.Close();
        for (int i = 0; i < Game.PirateMgr.info.Count; i++)
        {
            for (int j = 0; j < PirateFindItemList.Count; j++)
            {
                // Stored infos are matched to items by Index; when several infos share an Index,
                // the last one sets the unit.
                if (PirateFindItemList[j].Index == Game.PirateMgr.info[i].Index)
                {
                    PirateFindItemList[j].RefreshUnit(Game.PirateMgr.info[i].unit);
                }
            }
        }
    }

    private PirateFindItem Getitem()
    {
        // Reactivates the first hidden pooled item, or adds a new prefab instance under the grid.
        for (int i = 0; i < PirateFindItemList.Count; i++)
        {
            if (!PirateFindItemList[i].gameObject.activeSelf)
            {
                PirateFindItemList[i].gameObject.SetActive(true);
                return PirateFindItemList[i];
            }
        }
        GameObject obj = NGUITools.AddChild(grid.gameObject, PirateFindItemPrefab);
        PirateFindItem item = obj.GetComponent<PirateFindItem>();
        PirateFindItemList.Add(item);
        return item;
    }

    public void AddPirateFindEditUI(int i)
    {
        GameObject obj = NGUITools.AddChild(this.gameObject, PirateFindEditUIPrefab);
        PirateFindEditUI fu = obj.GetComponent<PirateFindEditUI>();

        // The level is id % 21, with 0 mapped to 21. For example, id 43 gives level 1 and type 3,
        // and slot i is passed as formation id i + 1.
        int lv = PirateFindItemList[i].PirateFindId % 21;
        if (lv == 0)
        {
            lv = 21;
        }

        // The type here is derived from PirateFindId, in blocks of 21 matching the level above.
        fu.InitPirateFindEditUI(i+1, (PirateFindItemList[i].PirateFindId - 1) / 21 + 1, lv);
    }

    //关闭界面
    public void Close()
    {
        // Closing is delegated to WorldUIMain with a null argument.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}

/// <summary>
/// Per-slot search record passed to the pirate manager. It holds the slot's id, level, block and
/// counts, plus the found unit and whether it was found.
/// </summary>
public class FindPirateInfo
{
    public WorldUnit unit;
    public int Index;
    public int PirateFindId;
    public int FindPirateLevel;
    public int num;
    public int count;
    public int OldCount;
    public bool Geted;
}
