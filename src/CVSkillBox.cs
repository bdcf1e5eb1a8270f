/*
 * Shows the detail window for one skill of one CV entry and sends the request to raise its level.
 * InitRefresh stores the lock state chosen by the caller and fills the window. While the window is
 * enabled, every CVSkillUpdateEvent then calls Refresh, which redraws with the event's ids and
 * level but keeps that stored state. Both paths run InitRefreshLater, which reads the skill's
 * config row and caches it in _line for GetSkillAtt. It then draws either the locked layout
 * (prerequisites and max-level effect) or the unlocked layout (current and next effect, or the
 * max-level panel). OnClickUpdateBtn relies on the skill points and max flag that the last redraw
 * left behind.
 */
using UnityEngine;
using net_pb;

public class CVSkillBox : ComponentBase
{
    public UITexture SkillIcon;
    public UISprite SkillQualityBg1;
    public UISprite SkillQualityBg2;

    public UILabel SkillNameLabel;
    public UILabel SkillDetailLabel;
    public GameObject TxAnimationObj;

    //Unlock
    public GameObject UnlockPanel;
    public UILabel NextSkillDetail;
    public UIButton UnLockOKBtn;
    public UILabel UnLockOKBtnLabel;

    //Lock
    public GameObject LockPanel;
    public UILabel NeedSkillTitle;
    public UILabel NeedSkill;
    public UILabel SkillMaxDesLab;

    public GameObject MaxLvPanel;

    /// <summary>
    /// Skill points of the CV entry, copied from Game.CVMgr.CVInfoList on each redraw;
    /// OnClickUpdateBtn checks this value, not the CVSkillPanel count that sets the button state.
    /// </summary>
    int curSkillId;
    int curSkillPointNum;
    bool isMultiLink;
    int curCVProduceId;
    /// <summary>
    /// Set only when an unlocked skill is drawn at its max level, where it blocks OnClickUpdateBtn;
    /// every redraw resets it to false first.
    /// </summary>
    bool isMax;
    /// <summary>
    /// Config row of the shown skill; GetSkillAtt reads its value id list, so it must be assigned
    /// before that method runs.
    /// </summary>
    ExlRow _line;

    /// <summary>
    /// True after InitRefresh and false after an event Refresh; the level-up effect object is shown
    /// only in the second case, so opening the window does not play it.
    /// </summary>
    bool isClick = false;
    /// <summary>
    /// Only InitRefresh changes this, so redraws triggered by the update event keep the state the
    /// window was opened with.
    /// </summary>
    SKILLSTATE tempState = SKILLSTATE.LOCK;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a hidden box from being redrawn by
    /// skill updates.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.CVSkillUpdateEvent += Refresh;
        TxAnimationObj.SetActive(false);
    }

    void OnDisable()
    {
        TxAnimationObj.SetActive(false);
        Singleton<Game>.Instance.CVSkillUpdateEvent -= Refresh;
    }

    void Start()
    {
        TxAnimationObj.SetActive(false);
    }

    public void InitRefresh(int cvproduceId, int skillId, int skilllv, SKILLSTATE state)
    {
        tempState = state;
        isClick = true;
        InitRefreshLater(cvproduceId, skillId, skilllv);
    }

    public void Refresh(int cvproduceId, int skillId, int skilllv)
    {
        isClick = false;
        InitRefreshLater(cvproduceId, skillId, skilllv);
    }

    public void InitRefreshLater(int cvproduceId, int skillId, int skilllv)
    {
        curCVProduceId = cvproduceId;
        // If several entries share the produce id, the last one wins; if none matches, the
        // previous point count stays.
        foreach (var item in Game.CVMgr.CVInfoList)
        {
            if (item.produceId == curCVProduceId)
            {
                curSkillPointNum = item.skillPoint;
            }
        }

        curSkillId = skillId;
        isMax = false;

        ExlRow row = ExlDataMgr.CVSkillType.GetRowById(skillId);
        // With no config row the method stops here, after curSkillId and isMax were already
        // updated, and the panels keep their previous content.
        if (row == null)
        {
            return;
        }
        _line = row;
        int maxLv = int.Parse(row.GetRowField(ExlField_CVSkillType.SkillMaxLv).ToString());
        int boostsId = int.Parse(row.GetRowField(ExlField_CVSkillType.BonusId).ToString());
        SkillIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_CVSkillType.Res).ToString());

        int skilll = int.Parse(row.GetRowField(ExlField_CVSkillType.SkillQuality).ToString());
        setSkillQua(skilll);

        TxAnimationObj.SetActive(false);

        if (tempState == SKILLSTATE.LOCK)
        {
            LockPanel.SetActive(false);
            UnlockPanel.SetActive(false);
            MaxLvPanel.SetActive(false);
            setLockUnlock(false);

            int curCVInfoId = Game.CVMgr.GetCVInfoId(curCVProduceId);
            int linkSkillId = 0;
            int firstLinkSkillId = 0;
            int linkSkillId2 = 0;
            int linkSkillId3 = 0;
            int unlockLevel = 0;
            // The prerequisite list holds one id or three; with one id, -1 means there is no
            // prerequisite. Other counts leave all ids at 0 and isMultiLink at its last value.
            string[] linkStr = ExlField_CVSkill.GetSkillLine(curCVInfoId, skillId).
                GetRowField(ExlField_CVSkill.LinkSkillId).ToString().Split(',');
            if (linkStr.Length == 1)
            {
                isMultiLink = false;
                linkSkillId = int.Parse(linkStr[0]);
            }
            else if (linkStr.Length == 3) 
            {
                isMultiLink = true;
                firstLinkSkillId = int.Parse(linkStr[0]);
                linkSkillId2 = int.Parse(linkStr[1]);
                linkSkillId3 = int.Parse(linkStr[2]);
            }

            SkillDetailLabel.gameObject.SetActive(false);

            if (linkSkillId == -1)//没有前置技能
            {
                // A skill without prerequisites is drawn like a learnable one: name with level,
                // e.g. "Name  [0/5]", plus the next-level effect as a preview.
                SkillNameLabel.text =ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVSkillType.SkillName).ToString())+"  [" + skilllv + "/" + maxLv + "]";

                UnlockPanel.SetActive(true);
                NextSkillDetail.gameObject.SetActive(true);
                NextSkillDetail.text = GetSkillAtt(boostsId, skilllv, true);
                NextSkillDetail.color=new Color(255f/255f,192f/255f,0f);

            }
            else
            {
                SkillNameLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVSkillType.SkillName).ToString());

                //计算该技能满级后能产生的效果
                int valueId = (int)row.GetRowField(ExlField_CVSkillType.BonusId);
                string valueName = ExlField_RoleBoosts.GetBoostsName(valueId);
                int valueType = ExlField_RoleBoosts.GetValueType(valueId);
                string valueStr = string.Empty;
                // Value type 0 shows a flat number and 1 a percentage; any other type leaves the
                // text as just the name and a plus sign.
                if (valueType == 0)
                {
                    valueStr = GetSkillMaxValID(skillId, 0);
                }
                else if (valueType ==1)
                {
                    valueStr = GetSkillMaxValID(skillId, 1);
                }
                
                SkillMaxDesLab.text =valueName+"+"+valueStr;

                if (isMultiLink)
                {
                    LockPanel.SetActive(true);
                    unlockLevel = (int)ExlField_CVSkill.GetSkillLine(curCVInfoId, skillId).
                        GetRowField(ExlField_CVSkill.UnlockLv);
                    int lv1 = Game.CVMgr.GetSkillLv(curCVProduceId, firstLinkSkillId);
                    int lv2 = Game.CVMgr.GetSkillLv(curCVProduceId, linkSkillId2);
                    int lv3 = Game.CVMgr.GetSkillLv(curCVProduceId, linkSkillId3);
                    string skillname1 = string.Empty;
                    string skillname2 = string.Empty;
                    string skillname3 = string.Empty;

                    ExlRow row1 = null;
                    row1 = ExlDataMgr.CVSkillType.GetRowById(firstLinkSkillId);
                    if (row1 != null)
                    {
                        skillname1 = ExlDataMgr.GetTranslation(row1.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    row1 = ExlDataMgr.CVSkillType.GetRowById(linkSkillId2);
                    if (row1 != null)
                    {
                        skillname2 = ExlDataMgr.GetTranslation(row1.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    row1 = ExlDataMgr.CVSkillType.GetRowById(linkSkillId3);
                    if (row1 != null)
                    {
                        skillname3 = ExlDataMgr.GetTranslation(row1.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    NeedSkillTitle.text = ExlDataMgr.GetText(5021);
                    // All three prerequisites are listed against the same unlock level, e.g. "A
                    // 2/3; \nB 0/3; C 1/3"; the name of an id with no config row stays empty.
                    NeedSkill.text = skillname1 + " " + lv1 + "/" + unlockLevel + "; \n"
                        + skillname2 + " " + lv2 + "/" + unlockLevel + "; "
                        + skillname3 + " " + lv3 + "/" + unlockLevel;
                }
                else
                {
                    LockPanel.SetActive(true);
                    unlockLevel = (int)ExlField_CVSkill.GetSkillLine(curCVInfoId, skillId).
                        GetRowField(ExlField_CVSkill.UnlockLv);
                    int lv1 = Game.CVMgr.GetSkillLv(curCVProduceId, linkSkillId);

                    ExlRow row1 = null;
                    row1 = ExlDataMgr.CVSkillType.GetRowById(linkSkillId);
                    string skillname1 = string.Empty;
                    if (row1 != null)
                    {
                        skillname1 = ExlDataMgr.GetTranslation(row1.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    NeedSkillTitle.text = ExlDataMgr.GetText(1625);
                    NeedSkill.text = skillname1 + " " + lv1 + "/" + unlockLevel;
                }

            }
        }
        else
        {
            // Any state other than LOCK draws the unlocked layout with the skill tinted normally.
            LockPanel.SetActive(false);
            setLockUnlock(true);

            SkillNameLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVSkillType.SkillName).ToString())+"   [" + skilllv + "/" + maxLv + "]";
            // At level 0 there is no current effect to show, so only the next-level line is
            // visible.
            if (skilllv <= 0)
            {
                SkillDetailLabel.gameObject.SetActive(false);
            }
            else
            {
                SkillDetailLabel.gameObject.SetActive(true);
                SkillDetailLabel.text = GetSkillAtt(boostsId, skilllv);
            }
            
            // Below max level the next-level effect and upgrade panel are shown. At max, the
            // current-effect label turns green and shows the max-level value, and isMax blocks
            // further upgrade clicks.
            if (skilllv < (int)row.GetRowField(ExlField_CVSkillType.SkillMaxLv))
            {
                NextSkillDetail.gameObject.SetActive(true);
                if (!isClick)
                {
                    TxAnimationObj.SetActive(true);
                }
                NextSkillDetail.text =GetSkillAtt(boostsId, skilllv, true);
                NextSkillDetail.color = new Color(255f / 255f, 192f / 255f, 0f);
               
                MaxLvPanel.SetActive(false);
                UnlockPanel.SetActive(true);
            }
            else
            {
                NextSkillDetail.gameObject.SetActive(false);
                SkillDetailLabel.color = Color.green;
                SkillDetailLabel.text =GetSkillAtt(boostsId, skilllv, true);
                UnlockPanel.SetActive(false);
                MaxLvPanel.SetActive(true);
                isMax = true;
            }
        }
        // The button follows CVSkillPanel's point count when that panel exists; otherwise the
        // button keeps whatever state it had.
        if (CVSkillPanel.Instance != null)
        {
            if (CVSkillPanel.Instance.SkillPointCount <= 0)
            {
                UnLockOKBtn.isEnabled = false;
                UnLockOKBtnLabel.color = new Color(172f / 255f, 172f / 255f, 172f / 255f);
            }
            else
            {
                UnLockOKBtn.isEnabled = true;
                UnLockOKBtnLabel.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Reads the last id in the skill's ValueId list, the same entry GetSkillAtt uses at full
    /// level, and formats its bonus. Type 0 gives the raw number and type 1 a percent where 10000
    /// means 100%, e.g. 250 gives "2.5%". An unknown type or a missing row returns an empty string.
    /// </summary>
    string GetSkillMaxValID(int skillId, int valType)
    {
        string valueStr = string.Empty;
        ExlRow row = ExlDataMgr.CVSkillType.GetRowById(skillId);
        if (row !=null)
        {
            string[] strAry = row.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
            if (valType==0)
            {
                int valueId = int.Parse(strAry[strAry.Length - 1]);
                valueStr = ExlField_CVSkillValue.GetBonusNumById(valueId).ToString();
            }
            else if (valType == 1)
            {
                int valueId = int.Parse(strAry[strAry.Length - 1]);
                int value = ExlField_CVSkillValue.GetBonusNumById(valueId);
                valueStr = (value * 1.0f/10000* 1.0f*100) + "%";
            }
        }
        return valueStr;
    }
    /// <summary>
    /// Maps quality 1 to 6 onto a matching pair of corner and frame sprites; any other value leaves
    /// the previous sprites in place.
    /// </summary>
    public void setSkillQua(int quality)
    {
        if (quality == 1)
        {
            SkillQualityBg1.spriteName = "FJ-hongsejiao_01";
            SkillQualityBg2.spriteName = "FJ-tongyong_hong";
        }
        else if (quality == 2)
        {
            SkillQualityBg1.spriteName = "FJ-lansejiao_01";
            SkillQualityBg2.spriteName = "FJ-tongyong_lan";
        }
        else if (quality == 3)
        {
            SkillQualityBg1.spriteName = "FJ-lvsejiao_01";
            SkillQualityBg2.spriteName = "FJ-tongyong_lv";
        }
        else if (quality == 4)
        {
            SkillQualityBg1.spriteName = "FJ-jinsejiao_01";
            SkillQualityBg2.spriteName = "FJ-tongyong_jin";
        }
        else if (quality == 5)
        {
            SkillQualityBg1.spriteName = "FJ-baisejiao_01";
            SkillQualityBg2.spriteName = "FJ-tongyong_bai";
        }
        else if (quality == 6)
        {
            SkillQualityBg1.spriteName = "FJ-zisejiao_01";
            SkillQualityBg2.spriteName = "FJ-tongyong_zi";
        }
    }

    /// <summary>
    /// A black tint turns the icon and frames into a silhouette for locked skills; white restores
    /// their own colours.
    /// </summary>
    void setLockUnlock(bool isUnLock)
    {
        if (!isUnLock)
        {
            SkillIcon.color = Color.black;
            SkillQualityBg1.color=Color.black;
            SkillQualityBg2.color=Color.black;
        }
        else
        {
            SkillIcon.color = Color.white;
            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
        }
       
    }

    /// <summary>
    /// Looks up the bonus in _line's ValueId list, one id per level. For level n the current value
    /// comes from entry n-1, and with isNext the next value comes from entry n at level n+1. Level
    /// 0 uses entry 0 at level 1. A level equal to the list length uses the last entry whether or
    /// not isNext is set. Example with five ids: level 2 gives entry 1, or entry 2 with isNext;
    /// level 5 gives entry 4.
    /// </summary>
    string GetSkillAtt(int bonusId, int skilllv, bool isNext = false)
    {
        string getAttAndValue = string.Empty;
        string getAttType = ExlField_RoleBoosts.GetBoostsName(bonusId);
        int getAttValue = 0;
        if (_line == null)
        {
            return getAttAndValue;
        }
        string[] strArray = _line.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
        for (int i = 0; i < strArray.Length; i++)
        {
            // The loop matches only when skilllv is an index or equals the list length; a level
            // above the length matches nothing and the value stays 0.
            if (skilllv == i || skilllv == strArray.Length)
            {
                if (skilllv == 0)//未解锁
                {
                    //未解锁时效果
                    getAttValue = ExlField_CVSkillValue.GetBonusNum(int.Parse(strArray[0]), 1);
                }
                else if (skilllv <= (strArray.Length - 1))//学过没满级
                {
                    if (!isNext)
                    {
                        getAttValue = ExlField_CVSkillValue.GetBonusNum(int.Parse(strArray[skilllv - 1]), skilllv);
                    }
                    else
                    {
                        getAttValue = ExlField_CVSkillValue.GetBonusNum(int.Parse(strArray[skilllv]), skilllv + 1);
                    }
                }
                else if (skilllv == strArray.Length)//满级
                {
                    getAttValue = ExlField_CVSkillValue.GetBonusNum(int.Parse(strArray[skilllv - 1]), skilllv);
                }
            }
        }
        if (ExlField_RoleBoosts.GetValueType(bonusId)==0)
        {
            getAttAndValue = getAttType + " + " + getAttValue;
        }
        else if (ExlField_RoleBoosts.GetValueType(bonusId) == 1)
        {
            // Type 1 values are in units of 1/10000, e.g. 1500 is shown as 15%.
            getAttAndValue = getAttType + " " + (getAttValue * 1.0f / 10000) * 100+ "%";
        }
       
        return getAttAndValue;
    }

    /// <summary>
    /// Does nothing at max level. With no points it pushes a message; otherwise it hides the effect
    /// and sends the upgrade request, and the window is redrawn only when CVSkillUpdateEvent calls
    /// Refresh.
    /// </summary>
    public void OnClickUpdateBtn()
    {
        if (!isMax)
        {
            if (curSkillPointNum <= 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120009);
            }
            else
            {
                TxAnimationObj.SetActive(false);
                GameSendMsg.C2SCVSkillUP(curCVProduceId, curSkillId);
            }
            
        }
    }

    public void OnClickCancelCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
