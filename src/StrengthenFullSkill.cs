/*
 * Shows a skill at its full level. InitFullSkill fills the title with level/level, sets the icon
 * and backgrounds, then finds the Skill row for that id and level and writes its bonus into
 * ThisRank, formatted by showAddition. Pressing the icon opens a description tip, and releasing it
 * closes the tip.
 */
using UnityEngine;

public class StrengthenFullSkill : ComponentBase
{
    public UILabel Title;        // 标题
    public UILabel ThisRank;     // 等级
    public UITexture Icon;       // 小图标
    public UISprite Bg;          // 背景图
    public UISprite BgFrame;     // 背景框

    string AllDesTitle;
    string AllDesTip;

    int Id;

    // 填充本界面
    public void InitFullSkill(string name, int id, int level, Texture icon, string bgname, string bgframename)
    {
        Id = id;

        // Both sides of the fraction are the level, so level 5 reads "name (5/5)".
        Title.text = name + " (" + level + "/" + level + ")";
        Icon.mainTexture = icon;
        Bg.spriteName = bgname;
        BgFrame.spriteName = bgframename;

        for (int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
        {
            ExlRow mSkill = ExlDataMgr.Skill.GetRowByIndex(i);
            // The scan does not stop at a match. ThisRank first gets the raw BonusNum, then
            // showAddition replaces it, unless BonusID is -1, which returns at once.
            if (mSkill != null && (int)mSkill.GetRowField(ExlField_Skill.SkillID) == id && (int)mSkill.GetRowField(ExlField_Skill.Skill_Lv) == level)
            {
                ThisRank.text = mSkill.GetRowField(ExlField_Skill.BonusNum).ToString();
                int boostid = (int)mSkill.GetRowField(ExlField_Skill.BonusID);
                int boostnum = (int)mSkill.GetRowField(ExlField_Skill.BonusNum);
                if (boostid == -1)
                {
                    return;
                }
                showAddition(boostid, boostnum);
            }
        }
    }

    // 显示加成属性
    void showAddition(int id, int num)
    {
        int type = ExlField_RoleBoosts.GetValueType(id);
        // 直接读数值
        if (type == (int)PropertyValue.TYPE_NORMAL)
        {
            ThisRank.text = ExlField_RoleBoosts.GetBoostsName(id) + " " + GameCoinUtil.ToQianFenHaoString(num);
        }
        else if (type == (int)PropertyValue.TYPE_INT)
        {
            // Integer division: 1250 shows as 12%. Other value types keep the raw number set by
            // the caller.
            ThisRank.text = ExlField_RoleBoosts.GetBoostsName(id) + " " + num / 100 + "%";
        }
    }

    // 按下关闭按钮
    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }

    // 本技能的详细Tip
    public void ClickIcon()
    {
        AllDesTip = ExlField_SkillType.GetTips(Id);
        AllDesTitle = ExlField_SkillType.GetSkillName(Id);
        DesTipMgr.OnenTip(AllDesTitle, AllDesTip, gameObject, new Vector3(80, -30, 0), true);
    }

    /// <summary>
    /// Paired with ClickIcon as the release that ends the press.
    /// </summary>
    public void ClickIconUp()
    {
        DesTipMgr.CloseTip();
    }
}
