/*
 * A window that lists every Buff table row flagged IfShow, plus a separate march row (PirateItem)
 * shown only while GetPirateAttackMarch returns a march. On enable it subscribes to march changes,
 * builds the rows through Init, and schedules a table reposition 0.1 s later. Init passes
 * PriOldTime, which BufferBtnState writes when it opens the window, to the march row as its
 * elapsed-time capture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BufferUI : ComponentBase
{
	public GameObject BufferUIRoot;

    public UIScrollView view;
    /// <summary>
    /// 0 means the march row applies no elapsed-time offset.
    /// </summary>
    public long PriOldTime = 0L;
    public BufferItem PirateItem;

    void Awake()
    {
    }
    #region
    //-------------野蛮人标记-------
    private void UpDataMarchChange(net_pb.PBMarchInfo info)
    {
        net_pb.PBMarchInfo PirateMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
        if (PirateMarch != null)
        {
            if (!PirateItem.gameObject.activeSelf)
            {
                PirateItem.gameObject.SetActive(true);
            }
            net_pb.PBBoostsLimitCount pb = new net_pb.PBBoostsLimitCount();
            pb.begin_time = (int)PirateMarch.curTime;
            pb.end_time = (int)PirateMarch.targetTime;
            pb.id = -1;
            ExlRow row = ExlField_Buff.GetRowByBoxId();
            // On a march change the capture is reset to 0, so the march row shows the full new
            // span with no elapsed correction.
            PriOldTime = 0L;
            PirateItem.Init(row,pb,PirateMarch, PriOldTime);
        }
        else
        {
            if (PirateItem.gameObject.activeSelf)
            {
                PirateItem.gameObject.SetActive(false);
            }
            // Only the branch that hides the march row repositions here.
            RefreshTable();
        }
    }
    #endregion
    void Start()
    {
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += UpDataMarchChange;
        Init();
        // Invoke looks the method up by its name string, so renaming RefreshTable breaks this call
        // without a compile error.
        Invoke("RefreshTable", 0.1f);
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= UpDataMarchChange;
    }
    public void Init()
    {
        GameObject goBufferUIItem = null;
        index = 100;
        net_pb.PBMarchInfo PirateMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
        if (PirateMarch != null)
        {
            if (!PirateItem.gameObject.activeSelf)
            {
                PirateItem.gameObject.SetActive(true);
            }
            net_pb.PBBoostsLimitCount pb = new net_pb.PBBoostsLimitCount();
            pb.begin_time = (int)PirateMarch.curTime;
            pb.end_time = (int)PirateMarch.targetTime;
            pb.id = -1;
            ExlRow row = ExlField_Buff.GetRowByBoxId();
            PirateItem.Init(row, pb, PirateMarch, PriOldTime);
        }
        else
        {
            if (PirateItem.gameObject.activeSelf)
            {
                PirateItem.gameObject.SetActive(false);
            }
        }
        List<ExlRow> LeftlistItem = new List<ExlRow>();
        // Index 0 is skipped, as are null rows and rows whose IfShow is 0.
        for (int i = 0; i < ExlDataMgr.Buff.GetRowCount(); ++i)
        {
            if (i == 0)
            {
                continue;
            }
            ExlRow row = ExlDataMgr.Buff.GetRowByIndex(i);
            if (row == null)
            {
                continue;
            }
            if ((int)row.GetRowField(ExlField_Buff.IfShow) == 0)
            {
                continue;
            }
            LeftlistItem.Add(row);
        }
        goBufferUIItem = GameAssetCache.LoadPrefab("Prefabs/BufferUI/BufferUIItem") as GameObject;
        // One list item per collected row. Items and rows are paired by position in the loop
        // below.
        List<BufferItem> LeftlistItems = CloneInner<BufferItem>(BufferUIRoot.GetComponent<UITable>(), LeftlistItem.Count, goBufferUIItem,1,false);
        for (int i = 0; i < LeftlistItem.Count; i++)
        {
            // Rows whose BoostsID has an active record get a countdown. The rest are initialized
            // without one.
            if(BufferMgr.itemUserBuff.ContainsKey((int)LeftlistItem[i].GetRowField(ExlField_Buff.BoostsID)))
            {
                SetGameObjectName(LeftlistItems[i].gameObject);
                LeftlistItems[i].Init(LeftlistItem[i],BufferMgr.itemUserBuff[(int)LeftlistItem[i].GetRowField(ExlField_Buff.BoostsID)],null,0);
            }
            else
            {
                SetGameObjectName(LeftlistItems[i].gameObject);
                LeftlistItems[i].Init(LeftlistItem[i]);
            }
        }
        if (view!=null)
        {
            view.RepositionLate();
        }
        BufferUIRoot.GetComponent<UITable>().RepositionLate();
    }
    /// <summary>
    /// The counter is reset at the start of each Init, so every initialization names rows from Item100. The
    /// 11th name is "Item001" while the guide check holds.
    /// </summary>
    private int index = 100;
    private void SetGameObjectName(GameObject obj) {
        if (UIGuideMgr.gettype() && index == 110)
        {
            obj.name = "Item001";
        }
        else {
            obj.name = "Item" + index;
        }
        // Increments on every call, in both branches.
        index++;
    }
    private void RefreshTable()
    {
        BufferUIRoot.GetComponent<UITable>().RepositionLate();
    }
}
