/*
 * Combines the boost tables held by Game.RoleBoostsMgr with the buffer sums from BufferMgr into
 * totals per boost id. Each per-type method adds one table's value to the buffer sum. For boost id
 * 26 only, that total is then replaced by BoostsSpecialValue, which scales it by the buffer sum of
 * id 54 in parts per ten thousand. BoostsBufferOnceTotalValue applies the same rule across all
 * five tables.
 */
using System;
using net_pb;

public class RoleBoostsBufferMgr
{
    public RoleBoostsBufferMgr()
    {
    }

    /// <summary>
    /// 将领加成
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int HeroBufferBoosts(int boostId)
    {
        int total = 0;

        // A missing id contributes zero from the table, and the buffer sum is added either way.
        if (Game.RoleBoostsMgr.HeroBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.HeroBoosts[boostId];
        }
        total += BufferMgr.GetSumValueByID(boostId);

        // BoostsSpecialValue is 0 for every id except 26, so other ids keep the plain sum; for id
        // 26, a non-zero result overwrites it.
        if (BoostsSpecialValue(boostId, RoleBoostsType.HERO, 54) != 0)
        {
            total = BoostsSpecialValue(boostId, RoleBoostsType.HERO, 54);
        }

        return total;
    }

    /// <summary>
    /// 美女加成
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int SexyGirlBufferBoosts(int boostId)
    {
        int total = 0;

        if (Game.RoleBoostsMgr.SexyGirlBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.SexyGirlBoosts[boostId];
        }
        total += BufferMgr.GetSumValueByID(boostId);
        if (BoostsSpecialValue(boostId, RoleBoostsType.SEXY_GIRL, 54) != 0)
        {
            total = BoostsSpecialValue(boostId, RoleBoostsType.SEXY_GIRL, 54);
        }
        return total;
    }

    /// <summary>
    /// 通用加成
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int CommonBufferBoosts(int boostId)
    {
        int total = 0;

        if (Game.RoleBoostsMgr.CommonBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.CommonBoosts[boostId];
        }
        total += BufferMgr.GetSumValueByID(boostId);
        if (BoostsSpecialValue(boostId, RoleBoostsType.COMMON, 54) != 0)
        {
            total = BoostsSpecialValue(boostId, RoleBoostsType.COMMON, 54);
        }

        return total;
    }

    /// <summary>
    /// 返回对应的加成总和
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int BoostsBufferOnceTotalValue(int boostId)
    {
        // Also includes the equipment table, which the per-type methods never read.
        int total = 0;
        if (Game.RoleBoostsMgr.HeroBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.HeroBoosts[boostId];
        }
        if (Game.RoleBoostsMgr.SexyGirlBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.SexyGirlBoosts[boostId];
        }
        if (Game.RoleBoostsMgr.CommonBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.CommonBoosts[boostId];
        }
        if (Game.RoleBoostsMgr.EquipBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.EquipBoosts[boostId];
        }
        if (Game.RoleBoostsMgr.ALLIANCEBoosts.ContainsKey(boostId))
        {
            total += Game.RoleBoostsMgr.ALLIANCEBoosts[boostId];
        }

        total += BufferMgr.GetSumValueByID(boostId);

        // Example: the tables plus the buffer give 500 and buffer id 54 sums to 2000, so the total
        // is 500 * (1 + 0.2) = 600. The int cast truncates toward zero.
        if (boostId == 26)
        {
            total = (int)(total * (1 + BufferMgr.GetSumValueByID(54) / 10000f));
        }
        return total;
    }



    /// <summary>
    /// 特殊加成效果计算
    /// </summary>
    /// <param name="boostId"></param>
    /// <param name="Type"></param>
    /// <param name="specialId"></param>
    /// <returns></returns>
    private int BoostsSpecialValue(int boostId, RoleBoostsType Type, int specialId)
    {
        if (boostId != 26)//26 加成效果(加成效果*(1+增加加成效果/10000))
        {
            return 0;
        }
        int boostTotal = 0;
        // For EQUIPMENT or any other type, no table is read and the value starts from 0, so only
        // the buffer sum is scaled.
        switch (Type)
        {
            case RoleBoostsType.COMMON:
                Game.RoleBoostsMgr.CommonBoosts.TryGetValue(boostId, out boostTotal);
                break;
            case RoleBoostsType.HERO:
                Game.RoleBoostsMgr.HeroBoosts.TryGetValue(boostId, out boostTotal);
                break;
            case RoleBoostsType.SEXY_GIRL:
                Game.RoleBoostsMgr.SexyGirlBoosts.TryGetValue(boostId, out boostTotal);
                break;
            case RoleBoostsType.ALLIANCE:
                Game.RoleBoostsMgr.ALLIANCEBoosts.TryGetValue(boostId, out boostTotal);
                break;
        }

        boostTotal += BufferMgr.GetSumValueByID(boostId);
        if (boostId == 26)
        {
            // The float divisor keeps fractional factors, e.g. 2000 becomes 0.2.
            boostTotal = (int)(boostTotal * (1 + BufferMgr.GetSumValueByID(specialId) / 10000f));
        }
        return boostTotal;
    }
}
