/*
 * Holds the ids of unlock records the role has completed and answers questions about them.
 * AllUnlockOne replaces the whole list, and UnlockOne appends one id and notifies the game. The
 * check methods compare entries against the Unlock table and against building levels, troops and
 * item counts.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;


public class WarshipAcademyMgr
{
    private List<int> _UnlockShipWeaponList = new List<int>();
    public List<int> UnlockShipWeaponList
    {
        get { return _UnlockShipWeaponList; }
        set { _UnlockShipWeaponList = value; }
    }

    public WarshipAcademyMgr()
    {
    }

    /// <summary>
    /// 接收 装备 轮船列表
    /// </summary>
    /// <param name="ids"></param>
    public void AllUnlockOne(List<int> ids)
    {
        // Clear followed by AddRange copies the ids, so later changes to the caller's list do not
        // affect this one.
        _UnlockShipWeaponList.Clear();
        _UnlockShipWeaponList.AddRange(ids);
    }

    /// <summary>
    /// 单条解锁
    /// </summary>
    /// <param name="id"></param>
    public void UnlockOne(int id)
    {
        GameDebug.Log("收到1个解锁的武器：：：："+id,"MyDebug=");
        // There is no duplicate check, so an id received twice is stored twice.
        _UnlockShipWeaponList.Add(id);
        Game.S2CUnlockOk(id);//通知解锁ok
    }

    /// <summary>
    /// 判断是否可以解锁
    /// </summary>
    public bool CanIfUnlock(ExlRow line)
    {
        // A row counts as unlocked when its UnlockID is present in the list.
        int UnLockID = (int)line.GetRowField(ExlField_Unlock.UnlockID);

        foreach (int id in _UnlockShipWeaponList)
        {
            if (id == UnLockID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 通过武器  判断此武器是否解锁
    /// </summary>
    /// <param name="weaponId"></param>
    /// <returns></returns>
    public bool ContainsWeaponById(int weaponId)
    {
        if (weaponId <= 0)
        {
            return false;
        }

        int unlock = 0;
        for (int i = 0; i < _UnlockShipWeaponList.Count; i++)
        {
            unlock = _UnlockShipWeaponList[i];
            // Passes unlock type 2, so only records of that type tied to this weapon id count.
            if (ContainsByTypeAndId(unlock, 2, weaponId))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断此条解锁记录中 是否关联演示的武器
    /// </summary>
    /// <param name="unlockId"></param>
    /// <param name="unlockType"></param>
    /// <param name="sorWID"></param>
    /// <returns></returns>
    public bool ContainsByTypeAndId(int unlockId, int unlockType, int sorWID)
    {
        // Non-positive arguments or an absent row return false before any field is read. The type
        // and SorWID fields are parsed from their string form.
        if (unlockId <= 0 || unlockType <= 0 || sorWID <= 0)
        {
            return false;
        }
        ExlRow row = ExlDataMgr.Unlock.GetRowById(unlockId);
        if (row == null)
        {
            return false;
        }

        if (unlockType != int.Parse(row.GetRowField(ExlField_Unlock.UnlockType).ToString()))
        {
            return false;
        }
        if (sorWID != int.Parse(row.GetRowField(ExlField_Unlock.SorWID).ToString()))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 判断是否可以有条件解锁
    /// </summary>
    public bool JudgeCondition(int type, string id, int level)
    {
        // Type -1 has no condition, so id is not parsed.
        if (type == -1)
        {
            return true;
        }

        // For all other types, id must be numeric or int.Parse throws.
        int Id = int.Parse(id);

        if (type == 1)//建筑
        {
            int myLevel = Game.CityMgr.BuildLevel( (BuildingType)Id);
            if (myLevel >= level)
            {
                return true;
            }
            else { return false; }
        }
        else if (type == 2)//兵种
        {
            // For troops, level is ignored; owning a troop with that id is enough.
            foreach (net_pb.S2CTroopInfo My in Game.BarrackMgr.BarrackInfo)
            {
                if (My.id == Id)
                {
                    return true;
                }
            }
            return false;
        }
        else if (type == 3)//道具
        {
            // For items, level is the required count, e.g. level 5 needs at least five owned.
            int myNum = Game.ItemsMgr.ItemOwnCount(Id);
            if(myNum >= level)
            {
                return true;
            }
            else { return false; }
        }
        else
        { return false; }
    }
}
