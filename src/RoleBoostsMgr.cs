/*
 * Stores the role's boost values received from the server. Raw lists are kept by boost type, and
 * each type also gets a map from boost id to count. RoleBoostsDictionary rebuilds everything from
 * a full message, while UpdateTypeBoost rebuilds only the alliance map. The sum methods read these
 * maps directly, and RoleBoostsBufferMgr reads them through Game.RoleBoostsMgr.
 */
using System.Collections.Generic;
using net_pb;

public class RoleBoostsMgr
{
    /// <summary>
    /// Raw boost lists keyed by boost type, as received in the last full load.
    /// </summary>
    private Dictionary<int, List<net_pb.PBBoostsCount>> _roleBoosts = new Dictionary<int, List<net_pb.PBBoostsCount>>();
    public Dictionary<int, List<net_pb.PBBoostsCount>> RoleBoosts
    {
        get { return _roleBoosts; }
        set { _roleBoosts = value; }
    }
    /// <summary>
    /// Hero boost values keyed by boost id; the other maps below have the same shape for their own
    /// type.
    /// </summary>
    private Dictionary<int, int> _HeroBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> HeroBoosts
    {
        get { return _HeroBoosts; }
        set { _HeroBoosts = value; }
    }
    private Dictionary<int, int> _SexyGirlBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> SexyGirlBoosts
    {
        get { return _SexyGirlBoosts; }
        set { _SexyGirlBoosts = value; }
    }
    private Dictionary<int, int> _EquipBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> EquipBoosts
    {
        get { return _EquipBoosts; }
        set { _EquipBoosts = value; }
    }
    private Dictionary<int, int> _CommonBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> CommonBoosts
    {
        get { return _CommonBoosts; }
        set { _CommonBoosts = value; }
    }
    private Dictionary<int, int> _ALLIANCEBoosts = new Dictionary<int, int>();
    public Dictionary<int, int> ALLIANCEBoosts
    {
        get { return _ALLIANCEBoosts; }
        set { _ALLIANCEBoosts = value; }
    }

    public RoleBoostsMgr()
    {
       
    }



    public void RoleBoostsDictionary(List<net_pb.S2CBoosts> RoleBoost)
    {
        // All six tables are cleared together, so a full load never mixes with earlier values.
        if (RoleBoosts != null)
        {
            RoleBoosts.Clear();
            HeroBoosts.Clear();
            SexyGirlBoosts.Clear();
            EquipBoosts.Clear();
            CommonBoosts.Clear();
            ALLIANCEBoosts.Clear();
        }

        foreach (net_pb.S2CBoosts boostitem in RoleBoost)
        {
            // Dictionary.Add throws on a repeated key, so each type may appear only once per
            // message and each id only once within a type.
            RoleBoosts.Add(boostitem.type, boostitem.boosts_count);
            ChoseBoostsDictionary(boostitem);
        }
    }

    private void ChoseBoostsDictionary(net_pb.S2CBoosts boosts)
    {
        // Types other than the five handled here stay in RoleBoosts but go into no per-id map.
        if (boosts.type == (int)RoleBoostsType.HERO)
        {
            foreach (net_pb.PBBoostsCount heroboost in boosts.boosts_count)
            {
                HeroBoosts.Add(heroboost.id, heroboost.count);
            }
        }
        else if (boosts.type == (int)RoleBoostsType.SEXY_GIRL)
        {
            foreach (net_pb.PBBoostsCount sexygirlboost in boosts.boosts_count)
            {
                SexyGirlBoosts.Add(sexygirlboost.id, sexygirlboost.count);
            }
        }
        else if (boosts.type == (int)RoleBoostsType.EQUIPMENT)
        {
            foreach (net_pb.PBBoostsCount equipboost in boosts.boosts_count)
            {
                EquipBoosts.Add(equipboost.id, equipboost.count);
            }
        }
        else if (boosts.type == (int)RoleBoostsType.COMMON)
        {
            foreach (net_pb.PBBoostsCount commonboost in boosts.boosts_count)
            {
                CommonBoosts.Add(commonboost.id, commonboost.count);
            }
        }
        else if (boosts.type == (int)RoleBoostsType.ALLIANCE)
        {
            foreach (net_pb.PBBoostsCount allianceboost in boosts.boosts_count)
            {
                ALLIANCEBoosts.Add(allianceboost.id, allianceboost.count);
            }
        }
    }

    /// <summary>
    /// 更新对应类型
    /// </summary>
    /// <param name="info"></param>
    public void UpdateTypeBoost(net_pb.S2CBoosts info)
    {
        // Other types in info are ignored here, and RoleBoosts keeps the alliance list from the
        // last full load.
        if (info.type == (int)RoleBoostsType.ALLIANCE)
        {
            ALLIANCEBoosts.Clear();
            foreach (net_pb.PBBoostsCount allianceboost in info.boosts_count)
            {
                ALLIANCEBoosts.Add(allianceboost.id, allianceboost.count);
            }
        }
    }

    /// <summary>
    /// 返回对应的加成总和
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int BoostsOnceTotalValue(int boostId)
    {
        // A plain sum over the five maps, without BufferMgr values or the id 26 scaling that
        // RoleBoostsBufferMgr applies. Example: hero 100 plus equipment 50 gives 150.
        int total = 0;
        if (HeroBoosts.ContainsKey(boostId))
        {
            total += HeroBoosts[boostId];
        }
        if (SexyGirlBoosts.ContainsKey(boostId))
        {
            total += SexyGirlBoosts[boostId];
        }
        if (EquipBoosts.ContainsKey(boostId))
        {
            total += EquipBoosts[boostId];
        }
        if (CommonBoosts.ContainsKey(boostId))
        {
            total += CommonBoosts[boostId];
        }
        if (ALLIANCEBoosts.ContainsKey(boostId))
        {
            total += ALLIANCEBoosts[boostId];
        }
        return total;
    }

    /// <summary>
    /// 将领 + 装备加成
    /// </summary>
    /// <param name="boostId"></param>
    /// <returns></returns>
    public int GetHeroAndEquipmentBoost(int boostId)
    {
        // Ignores the other three maps and returns 0 when neither map holds the id.
        int total = 0;
        if (HeroBoosts.ContainsKey(boostId))
        {
            total += HeroBoosts[boostId];
        }
        if (EquipBoosts.ContainsKey(boostId))
        {
            total += EquipBoosts[boostId];
        }
        return total;

    }



}
