/*
 * Holds the player's ship troops from the server as a list of per-id records with a running total,
 * plus owned ship-part counts keyed by item id. Full troop messages replace the list and the
 * total. Partial messages go through BarrackTroopUpdate, which swaps a record and adjusts the
 * total by the difference. DeliverShip stores a built ship per type 1, 2 or 3, and PlayShipAnim
 * later consumes that slot, raising an add update only when the id is already listed with a
 * positive count. Parts are kept only from bags and item updates of type 8, and changes are
 * reported through Game's static notifiers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipFactoryMgr
{
    /// <summary>
    /// Total ship count: set from troopsNum on full loads and adjusted by BarrackTroopUpdate.
    /// </summary>
    public int BarracksNum = 0;
    List<net_pb.S2CTroopInfo> _BarrackInfo = new List<net_pb.S2CTroopInfo>();
    Dictionary<int, int> _shipWeaponPatchList = new Dictionary<int, int>();

    /// <summary>
    /// One pending delivered ship per type. DeliverShip fills these and PlayShipAnim2 clears them.
    /// </summary>
    net_pb.S2CTroopInfo animInfoBB = null;
    net_pb.S2CTroopInfo animInfoCC = null;
    net_pb.S2CTroopInfo animInfoDD = null;

    /// <summary>
    /// Incoming record handed from BarrackTroopUpdate to UpdateBarracks.
    /// </summary>
    net_pb.S2CTroopInfo barracksInfo = null;
    /// <summary>
    /// Type last passed to PlayShipAnim; PlayShipAnim2 uses it to clear the matching slot.
    /// </summary>
    int curShipType = 0;

    public List<net_pb.S2CTroopInfo> BarrackInfo
    {
        get
        {
            return _BarrackInfo;
        }
        set
        {
            _BarrackInfo = value;
        }
    }
    /// <summary>
    /// Returns the count of the first record with this id. A nonpositive id, a null list or no
    /// match gives -1, which keeps "unknown" apart from a stored count of 0.
    /// </summary>
    public int GetShipNumById(int shipId)
    {
        if (shipId > 0 && BarrackInfo != null)
        {
            foreach (var one in BarrackInfo)
            {
                if (one != null)
                {
                    if (one.id == shipId)
                    {
                        return one.count;   
                    }
                }
            }
        }
        return -1;
    }

    public Dictionary<int, int> ShipWeaponPatchList
    {
        get
        {
            return _shipWeaponPatchList;
        }
        set
        {
            _shipWeaponPatchList = value;
        }
    }


    void BarrackNum(net_pb.S2CTroop s2CTroop)
    {
        // The message's list object itself becomes BarrackInfo.
        BarracksNum = s2CTroop.troopsNum;
        BarrackInfo = s2CTroop.troops;
    }

    public void InitBarrackInfo(net_pb.S2CTroop s2CTroop)
    {
        BarrackNum(s2CTroop);
    }

    //全部更新
    public void UpdateBarrackAll(net_pb.S2CTroop s2CTroop)
    {
        _BarrackInfo = new List<net_pb.S2CTroopInfo>();
        BarrackNum(s2CTroop);
        // Listeners are told only after the list and total have been replaced.
        Game.S2CTroopAllUpdate();
    }
    //兵船单个改变
    public void UpdateBarrack6(net_pb.S2CTroop s2CTroop)
    {
        // Records in a partial message are merged one by one, in order.
        foreach (net_pb.S2CTroopInfo info in s2CTroop.troops)
        {
            BarrackTroopUpdate(info);
        }
    }
    /// <summary>
    /// 兵营计数，用来判断兵营红点
    /// </summary>
    /// <param name="info"></param>
    public void BarrackRealCount(net_pb.PBInt info)
    {
        Game.S2CBarrackRealCount(info);
    }
    /// <summary>
    /// 生产兵的时候，先存下来，等兵种造好弹出的时候用
    /// </summary>
    /// <param name="info"></param>
    public void DeliverShip(net_pb.S2CTroopInfo info)
    {
        // Types other than 1, 2 and 3 store nothing, but Game.S2CDeliverShip is still raised.
        int type = ExlField_Ship.GetShipTypeInt(info.id);
        if (type == 1)
        {
            animInfoBB = info;
        }
        else if (type == 2)
        {
            animInfoCC = info;
        }
        else if (type == 3)
        {
            animInfoDD = info;
        }
        Game.S2CDeliverShip(info);
    }

    public void PlayShipAnim(int shipType)
    {
        // Set before the type check, so PlayShipAnim2 clears the slot for this same type.
        curShipType = shipType;
        if (shipType == 1)
        {
            if (CheckCanGetShip(shipType))
                PlayShipAnim2(animInfoBB);
        }
        else if (shipType == 2)
        {
            if (CheckCanGetShip(shipType))
                PlayShipAnim2(animInfoCC);
        }
        else if (shipType == 3)
        {
            if (CheckCanGetShip(shipType))
                PlayShipAnim2(animInfoDD);
        }
    }

    void PlayShipAnim2(net_pb.S2CTroopInfo bInfo)
    {
        if (bInfo == null)
        {
            return;
        }
        // The add update fires only when the delivered id is already in the list and its count is
        // above 0. The slot is cleared either way.
        foreach (var troop in _BarrackInfo)
        {
            if (troop.id == bInfo.id)
            {
                if (bInfo.count > 0)
                {
                    Game.S2CBarracksTroopAddUpdate(bInfo);
                }
                break;
            }
        }
        switch (curShipType)
        {
            case 1:
                animInfoBB = null;
                break;
            case 2:
                animInfoCC = null;
                break;
            case 3:
                animInfoDD = null;
                break;
        }
    }
    /// <summary>
    /// 检查兵种是否可以派发，相当于B数据
    /// </summary>
    /// <returns></returns>
    bool CheckCanGetShip(int shipType)
    {
        // Types other than 1, 2 and 3 return true.
        switch (shipType)
        {
            case 1:
                if (animInfoBB == null)
                {
                    return false;
                }
                break;
            case 2:
                if (animInfoCC == null)
                {
                    return false;
                }
                break;
            case 3:
                if (animInfoDD == null)
                {
                    return false;
                }
                break;
        }
        return true;
    }
    
    /// <summary>
    /// 修改某一个兵营
    /// </summary>
    /// <param name="bInfo"></param>
    public void BarrackTroopUpdate(net_pb.S2CTroopInfo bInfo)
    {
        // For example, BarracksNum 50, a stored count of 10 for this id and an incoming 15 give
        // 55; the old record is then swapped for the new one.
        foreach (net_pb.S2CTroopInfo info in _BarrackInfo)
        {
            if (info.id == bInfo.id)
            {
                barracksInfo = bInfo;
                BarracksNum = BarracksNum - info.count + bInfo.count;
                UpdateBarracks(info);
                return;
            }
        }
        // A new ship id is added and its count added to BarracksNum, without raising an update.
        BarracksNum += bInfo.count;
        _BarrackInfo.Add(bInfo);
    }
    void UpdateBarracks(net_pb.S2CTroopInfo bInfo)
    {
        // The new record goes to the end of the list, and listeners receive the old one.
        // BarrackTroopUpdate returns right after this call, so changing the list inside its loop
        // never resumes the enumeration.
        _BarrackInfo.Remove(bInfo);
        _BarrackInfo.Add(barracksInfo);
        Game.S2CBarracksTroopUpdate(bInfo);
    }
    /// <summary>
    /// 舰船部件，战船派遣所需
    /// </summary>
    /// <param name="bag"></param>
    public void WeaponPatchListInit(net_pb.PBAllBags bag){
        // Only bags of type 8 are read, and each item's num overwrites any stored count.
        if (bag.type == 8)
        {
            foreach (net_pb.PBItem one in bag.items)
            {
                if (_shipWeaponPatchList.ContainsKey(one.item_id))
                {
                    _shipWeaponPatchList[one.item_id] = one.num;
                }
                else
                {
                    _shipWeaponPatchList.Add(one.item_id, one.num);
                }
            }
        }
    }

    public int ItemOwnCount(int ItemId)
    {
        // Linear scan over the dictionary; unknown ids give 0.
        foreach(KeyValuePair<int, int> one in _shipWeaponPatchList)
        {
            if(one.Key == ItemId)
            {
                return one.Value;
            }
        }
        return 0;
    }

    /// <summary>
    /// 判断兵种是否开启
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool GetIfUnlock(int id)
    {
        // An id counts as unlocked when any record with it exists, whatever its count.
        foreach (net_pb.S2CTroopInfo info in BarrackInfo)
        {
            if (info.id == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 通过兵ID获得兵的所有信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
	public net_pb.S2CTroopInfo GetS2CTroopInfoById(int id)
	{
		// Reads Game.BarrackMgr's list, not this instance's own.
		foreach (net_pb.S2CTroopInfo info in Game.BarrackMgr.BarrackInfo) 
		{
			if(info.id == id)
			{
				return info;
			}
		}
		return null;
	}

    /// <summary>
    /// 舰船部件，新增的部件数量读取并修改数量，新增
    /// </summary>
    /// <param name="item"></param>
    public void WeaponDebrisUpdate(net_pb.S2CItemUpdate item)
    {
        // Only type 8 updates are stored, and only they raise Game.S2CWeaponDebrisUpdate.
        if (item.type == 8)
        {
            if (_shipWeaponPatchList.ContainsKey(item.item_id))
            {
                _shipWeaponPatchList[item.item_id] = item.num;
            }
            else
            {
                _shipWeaponPatchList.Add(item.item_id, item.num);
            }
            Game.S2CWeaponDebrisUpdate();
        }
    }
}
