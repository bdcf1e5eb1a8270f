/*
 * Fills a plane detail panel from AirPlane and AttackType table rows: the attack type's translated
 * name, a grid of enemy and friendly target cells, and two columns of buff items. Init is the
 * entry point; it stores the row, then calls AttackAreaShow and SetBuff, which rebuild their
 * widgets on each call. Buff items come from a pool in BuffetItemList that GetFreeBufferItem
 * either reuses or grows. The AtkBufferNum and AddBufferNum counters it increments place each item
 * within its column. The stored item, plane info and row are passed on when the player opens
 * another detail window or the remake window.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class AirInfo : ComponentBase
{
    public UILabel PlaneAtkAreaLabel;
    public GameObject AtkAreaParent;
    public GameObject AtkBufferParent;
    public GameObject AddBufferParent;
  

    PBPlaneInfo curPlaneInfo;
    ExlRow AirInfo_Row;
    PBItem airItem;
    /// <summary>
    /// Pool of every buff item created so far. Items are hidden rather than destroyed, so the list
    /// only grows.
    /// </summary>
    List<GameObject> BuffetItemList = new List<GameObject>();
    List<int> qualitylist = new List<int>();
    bool IsOnAC;
    GameObject BufferItem;
    /// <summary>
    /// Count of items placed in each column during the current SetBuff. GetFreeBufferItem
    /// increments it before the caller reads it for positioning.
    /// </summary>
    int AtkBufferNum;
    int AddBufferNum;
    GameObject attackAreaGridPre;

    /// <summary>
    /// Prefabs are loaded once per component and then cloned for each grid cell and buff item.
    /// </summary>
    void Awake()
    {
        attackAreaGridPre = GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true, true) as GameObject;
        BufferItem = GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false, true, true) as GameObject;
    }
    /// <summary>
    /// The QueueTimeFinish handler is added on enable and removed on disable, so a disabled panel
    /// receives no queue events.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.QueueTimeFinish += QueueFinish;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;
    }
    void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {
        }
    }
    /// <summary>
    /// IsOnAC is stored even when row is null, but then nothing else changes and the panel keeps
    /// its previous content. AirInfo_Row must be set before SetBuff, which reads it.
    /// </summary>
    public void Init(PBItem airItem, PBPlaneInfo planeinfo, ExlRow row, bool IsOnAC)
    {

        this.IsOnAC = IsOnAC;
        if (row == null)
        { return; }
        curPlaneInfo = planeinfo;
        int attackid = (int)row.GetRowField(ExlField_AirPlane.AttackWay);
        ExlRow AttackRow = ExlDataMgr.AttackType.GetRowById(attackid);
        string attackway = ExlDataMgr.GetTranslation(AttackRow.GetRowField(ExlField_AttackType.Info).ToString());
        PlaneAtkAreaLabel.text = attackway;
        AttackAreaShow((int)row.GetRowField(ExlField_AirPlane.AttackWay));
        AirInfo_Row = row;
        SetBuff();
        this.airItem = airItem;
    }

    /// <summary>
    /// The three comma-separated fields are parallel lists indexed by k: buff id, activation flag
    /// and quality. A buff goes to the attack column when GetBufferObjById returns 1, and otherwise
    /// to the add column. Active buffs (flag 1) are shown with quality 0 and name style 1 or 2,
    /// depending on column; the rest use their listed quality and style 3.
    /// </summary>
    private void SetBuff()
    {
        // Hides the items from the previous call so they can be reused for this row.
        foreach (GameObject go in BuffetItemList)
        {
            go.SetActive(false);
        }
        AtkBufferNum = 0;
        AddBufferNum = 0;


        string Buff_DataID = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();
        string[] Buff_GetArr = Buff_DataID.Split(',');
        string Buff_Actiave = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        string[] Buff_ActiaveArr = Buff_Actiave.Split(',');
        string Buff_Quality = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();
        string[] Buff_QualityArr = Buff_Quality.Split(',');
   
        // The loop length comes from the activation list, so the id and quality lists need at
        // least as many entries.
        for (int k = 0; k < Buff_ActiaveArr.Length; k++)
        {
            if (int.Parse(Buff_ActiaveArr[k]) == 1)
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(Buff_GetArr[k])) == 1)
                {
                    GameObject childb = GetFreeBufferItem(1);
                    // The counter already includes this item, so y = -75 * (n - 1). The first item
                    // sits at 0, the second at -75 and the third at -150.
                    childb.transform.localPosition = new Vector3(0, 75 * (AtkBufferNum-1)* -1, 0);
                    AirBufferItem bufferitemb = childb.GetComponent<AirBufferItem>();
                    bufferitemb.InitAirBufferItem(int.Parse(Buff_GetArr[k]), true, 0, false, 0);
                    bufferitemb.showName(1);
                } else 
                {
                    GameObject childb = GetFreeBufferItem(2);
                    childb.transform.localPosition = new Vector3(0, 75 * (AddBufferNum-1) * -1, 0);
                    AirBufferItem bufferitemb = childb.GetComponent<AirBufferItem>();
                    bufferitemb.InitAirBufferItem(int.Parse(Buff_GetArr[k]), true, 0, false, 0);
                    bufferitemb.showName(2);
                }
            }
            else 
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(Buff_GetArr[k])) == 1)
                {
                    GameObject child = GetFreeBufferItem(1);
                    child.transform.localPosition = new Vector3(0, 75 * (AtkBufferNum-1) * -1, 0);
                    AirBufferItem bufferitem = child.GetComponent<AirBufferItem>();
                    bufferitem.InitAirBufferItem(int.Parse(Buff_GetArr[k]), false, int.Parse(Buff_QualityArr[k]), false, 0);
                    bufferitem.showName(3);
                } 
                else
                {
                    GameObject child = GetFreeBufferItem(2);
                    child.transform.localPosition = new Vector3(0, 75 * (AddBufferNum-1) * -1, 0);
                    AirBufferItem bufferitem = child.GetComponent<AirBufferItem>();
                    bufferitem.InitAirBufferItem(int.Parse(Buff_GetArr[k]), false, int.Parse(Buff_QualityArr[k]), false, 0);
                    bufferitem.showName(3);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first hidden pooled item, re-parented under the column for type (1 is attack,
    /// any other value is add). If none is hidden, it clones a new item there and adds it to the
    /// pool. Either way, the matching column counter goes up by one.
    /// </summary>
    private GameObject GetFreeBufferItem(int type)
    {
        GameObject go = null;
        foreach (GameObject childgo in BuffetItemList)
        {
            if (!childgo.activeSelf)
            {
                childgo.SetActive(true);
                if (type == 1)
                {
                    childgo.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                } else 
                {
                    childgo.transform.parent = AddBufferParent.transform;
                    // The add column keeps its own AddBufferNum counter, so its items start at the
                    // top of that column.
                    AddBufferNum++;
                }
                return childgo;
            }
        }
   
        if (type == 1)
        {
            go = NGUITools.AddChild(AtkBufferParent, BufferItem);
              AtkBufferNum++;
        } else {
            go = NGUITools.AddChild(AddBufferParent, BufferItem);
            AddBufferNum++;
        }
       
        BuffetItemList.Add(go);
        return go;
    }

    /// <summary>
    /// Only appends to qualitylist; no icon is produced here.
    /// </summary>
    public void GetqualityIcon(int quality)
    {
        qualitylist.Add(quality);
    }

    /// <summary>
    /// Comparison for descending order: QualitySort(5, 2) returns -1, so 5 sorts before 2.
    /// </summary>
    private int QualitySort(int x, int y)
    {
        if (x > y)
        {
            return -1;
        }

        if (x < y)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Clears the grid and draws one cell per x,y pair in the semicolon-separated Enemy_Show and
    /// Friend_Show fields. A side is skipped when its Eff field is the string -1. Cells sit at (78
    /// * (x - 1), -34 * y); for example, the pair 2,3 lands at (78, -102).
    /// </summary>
    private void AttackAreaShow(int typeId)
    {
        NGUITools.ClearChildren(AtkAreaParent.transform, false);

        ExlRow eRow = ExlDataMgr.AttackType.GetRowById(typeId);
        if (eRow != null)
        {
            if (eRow.GetRowField(ExlField_AttackType.Enemy_Eff).ToString() != "-1")
            {
                string[] EnemyArea = eRow.GetRowField(ExlField_AttackType.Enemy_Show).ToString().Split(';');
                for (int i = 0; i < EnemyArea.Length; i++)
                {
                    string[] mjgrid = EnemyArea[i].Split(',');
                    int sx = int.Parse(mjgrid[0]);
                    int sy = int.Parse(mjgrid[1]);
                    float py = (sy - 1) * -7.5f;
                    GameObject enemyGo = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    enemyGo.GetComponent<UISprite>().spriteName = "TY-feijigongjishiyitu_hongdian_02";
                    enemyGo.name = "EnemyGrid" + i;
                    enemyGo.transform.localPosition = new Vector3(78.0f * (sx - 1), -34.0f * sy, 0);
                }
            }
            if (eRow.GetRowField(ExlField_AttackType.Friend_Eff).ToString() != "-1")
            {
                string[] Friendsarea = eRow.GetRowField(ExlField_AttackType.Friend_Show).ToString().Split(';');
                for (int j = 0; j < Friendsarea.Length; j++)
                {
                    string[] fjgrid = Friendsarea[j].Split(',');
                    int sx = int.Parse(fjgrid[0]);
                    int sy = int.Parse(fjgrid[1]);
                    GameObject enemyGo = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    enemyGo.GetComponent<UISprite>().spriteName = "TY-feijigongjishiyitu_landian_02";
                    enemyGo.name = "FriendGrid" + j;
                    enemyGo.transform.localPosition = new Vector3(78.0f * (sx - 1), -34.0f * sy, 0);
                }
            }
        }
    }

    /// <summary>
    /// Opens a fresh AirInfo window and fills it with this panel's data, with IsOnAC forced to
    /// false. Nothing happens if the window fails to open.
    /// </summary>
    public void OnClickAsk()
    {
        ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirInfo", 0);

        if (com == null) { return; }
        AirInfo airInfo = (AirInfo)com;
        airInfo.Init(airItem, curPlaneInfo, AirInfo_Row, false);
    }

    /// <summary>
    /// Passes this panel's IsOnAC through to the remake window unchanged.
    /// </summary>
    public void AirRemakeClick()
    {
     
        ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirRemakeUI", false);
       
        AirRemakeUI airRemakeUI = (AirRemakeUI)com;
        airRemakeUI.InitAirRemakeUI(airItem, AirInfo_Row, IsOnAC);
    }
}
