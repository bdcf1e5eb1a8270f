/*
 * Fills a single row of name and value labels in one of several layouts. Each init method first
 * picks a striped background from the parity of the index it receives: even indices get the dark
 * stripe. InitRoleAttrbuteList draws type 1 from the role's stat array, type 2 from role boost
 * totals and type 3 from hero and equipment boosts. Other type values set only the background.
 * IntiRolePlayer fills an upgrade-level row, and InitUserRanking fills a ranking row.
 */
using UnityEngine;

public class RoleAttrbuteList : MonoBehaviour {
    public UILabel AttrbuteName;
    public UILabel AttrbuteNum;
    public UISprite AttrbuteBg;
    public GameObject BgSpr;
	void Start () {
	   
	}

    public void InitRoleAttrbuteList(ExlRow line, int Index, int Type)
    {
        if (Index % 2 == 0)
        {
            AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        else {
            AttrbuteBg.spriteName = "TY-gonggongdi";
        }
       
        if (Type == 1)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
            int state = (int)line.GetRowField(ExlField_RoleStats.StatsType);
            int otherType = (int)line.GetRowField(ExlField_RoleStats.OtherType);
            
            int id = (int)line.GetRowField(ExlField_RoleStats.StatsID);
            // Stats of type 2 keep only their name. The value label is left as it was.
            if (state == 2)
            {
                return;
            }
            // Kill rate as a rounded percentage of kills over kills plus losses. For example, 30
            // kills and 10 losses give 0.75, shown as "75%". With no kills and no losses it shows
            // "0".
            if (id==(int) AttrIndex.Stat_MAIN_KILL)
            {
                if (Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_NEW_KILL] + Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_NEW_LOST] == 0)
                {
                    AttrbuteNum.text = "0";
                }
                else
                {
                    AttrbuteNum.text = Mathf.Round((1.0f * Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_NEW_KILL] / (1.0f * (Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_NEW_KILL] + Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_NEW_LOST]))) * 100) + "%";
                }
            }
            else if (id == (int)AttrIndex.Stat_KD)
            {
                if (Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_DIE_NUM] + Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_ATTACKER_NUM] == 0)
                {
                    AttrbuteNum.text = "1";
                }
                else
                {
                    AttrbuteNum.text = System.Math.Round(1.0f * (Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_KILL_POWER] + Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_KILL_NUM]) / (Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_DIE_NUM] + Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_ATTACKER_NUM]), 2).ToString();
                }
            }
            else
            {
                AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[id]);
            }
        }
        else if (Type == 2)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            int id = (int)line.GetRowField(ExlField_RoleBoosts.ID);
            int valuetype = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);
            // ValueType 0 shows the raw total with thousands separators. Any other value is read
            // as hundredths of a percent, so 1250 becomes 12.5 before formatting and gets a "%"
            // suffix.
            if (valuetype == 0)
            {
                AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(RoleAttrbuteNum(id));
            }
            else {
                AttrbuteNum.text = GameCoinUtil.Tofraction(RoleAttrbuteNum(id) / 100f) + "%";
            }
        }
        else if (Type == 3)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            int id = (int)line.GetRowField(ExlField_RoleBoosts.ID);
            int valuetype = (int)line.GetRowField(ExlField_RoleBoosts.ValueType);
            if (valuetype == 0)
            {
                AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(HeroBoostsNum(id));
            }
            else
            {
                AttrbuteNum.text = GameCoinUtil.Tofraction(HeroBoostsNum(id) / 100f) + "%";
            }
        }
    }
    /// <summary>
    /// Upgrade-level row. Its name is the given description, a text and the row's Level. Its value
    /// is column 16 of the row, parsed as an integer and followed by a unit text. Odd indices use
    /// the "a0" sprite.
    /// </summary>
    public void IntiRolePlayer(ExlRow line, int Index, string recDesc)
    {
        if (Index % 2 == 0)
        {
            if (AttrbuteBg != null) {
                AttrbuteBg.spriteName = "TY-xinxishensedi";
            }
        }
        else {
            if (AttrbuteBg != null) { 
                 AttrbuteBg.spriteName = "a0"; 
            }
        }

        AttrbuteName.text = recDesc + " " + ExlDataMgr.GetText(2000051) + line.GetRowField(ExlField_BuildingUpgradeCommon.Level).ToString();
        AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(int.Parse(line.GetRowField(16).ToString())) + ExlDataMgr.GetText(2000198);
    }

    public void InitUserRanking(ExlRow row, int index, int value, bool flag=false) {
        if (index % 2 == 0)
        {
            if (AttrbuteBg != null) {
                 AttrbuteBg.spriteName = "TY-xinxishensedi";
            }
        }
        else {
            if (AttrbuteBg != null) { 
                AttrbuteBg.spriteName = "TY-gonggongdi";
            }
        }
        AttrbuteName.text = ExlField_Stats.GetNameByStatsID(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()));
        // With flag set, the label shows one more than the stored value, so 0 shows as "1".
        // Without it, a placeholder text is shown.
        if (flag){
            AttrbuteNum.text = (value+1).ToString();
        }
        else {
            AttrbuteNum.text = ExlDataMgr.GetText(3405);
        }
    }

    /// <summary>
    /// 玩家属性
    /// </summary>
    private int RoleAttrbuteNum(int id)
    {
        return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(id);
    }

    /// <summary>
    /// 务英雄加成
    /// </summary>
    private int HeroBoostsNum(int boostsId)
    {
        return Game.RoleBoostsMgr.GetHeroAndEquipmentBoost(boostsId);
    }
}
