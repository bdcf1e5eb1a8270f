/*
 * Drives one row in the mail list. InitMailList fills the title, sender, icon, unread and gift
 * flags and send time from a S2CMaillInfo, choosing the title format by branch_type and the sender
 * display by group. The row keeps the MailUI it was given, so its checkbox can add or remove its
 * id from that UI's delete list. Clicking the row sends an open request through
 * GameSendMsg.MailOpen. For its whole lifetime the row listens to MailGetRewardSuc and then
 * refreshes its flags from the group cached in Game.MailMgr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime;
using net_pb;

/// <summary>
/// 邮件单个条目。
/// </summary>
public class MailList : MonoBehaviour
{
    #region 成员变量

    /// <summary>
    /// 邮件ID
    /// </summary>
    public long MailId;

    /// <summary>
    /// 邮件发送者头像
    /// </summary>
    public UITexture MailHead;

    /// <summary>
    /// 邮件发送者
    /// </summary>
    public UILabel LabName;

    /// <summary>
    /// 邮件标题
    /// </summary>
    public UILabel LabSub;

    /// <summary>
    /// 邮件描述
    /// </summary>
    public UILabel LabDec;

    /// <summary>
    /// 邮件时间1
    /// </summary>
    public UILabel LabTime;

    /// <summary>
    /// 邮件时间2
    /// </summary>
    public UILabel LabTime2;

    /// <summary>
    /// 邮件状态
    /// </summary>
    public UISprite MailStateFlag;

    /// <summary>
    /// 邮件礼物状态
    /// </summary>
    public UISprite MailGiftFlag;

    /// <summary>
    /// 保存邮件按钮
    /// </summary>
    public UISprite SavedMaillBtnSpr;

    /// <summary>
    /// 邮件多选框
    /// </summary>
    public UIToggle GouXuanToggle;

    /// <summary>
    /// 邮件界面ui
    /// </summary>
    private MailUI _mailUI;

    /// <summary>
    /// 邮件时间
    /// </summary>
    private long time;

    /// <summary>
    /// 邮件状态
    /// </summary>
    private int _mailState;

    /// <summary>
    /// 邮件是否有奖励
    /// </summary>
    private bool _haveReward;

    /// <summary>
    /// 邮件标记：UIMailMenu
    /// </summary>
    private int MailMark;

    /// <summary>
    /// 邮件子类型
    /// </summary>
    private int MailChildType;

    /// <summary>
    /// The position passed in by whoever builds the list; it is copied to Game.MailMgr.MailIndex
    /// when the row is clicked.
    /// </summary>
    private int MailIndex;

    /// <summary>
    /// 当前邮件组
    /// </summary>
    private int _curGroupId;

    /// <summary>
    /// 当前邮件组key
    /// </summary>
    private long _curArgId;

    /// <summary>
    /// 是否是多选
    /// </summary>
    private bool _isGouXuan;

    /// <summary>
    /// 邮件分类id
    /// </summary>
    private int _mailGroupType;


    #endregion

    #region 成员属性

    /// <summary>
    /// The send time after InitMailList multiplies MailInfo.time by 1000.
    /// </summary>
    public long CurTime
    {
        get { return time; }
    }

    public int MailState
    {
        get
        {
            return _mailState;
        }
        set
        {
            _mailState = value;
        }
    }

    public bool HaveReward
    {
        get
        {
            return _haveReward;
        }
        set
        {
            _haveReward = value;
        }
    }

    public int CurGroupId
    {
        get
        {
            return _curGroupId;
        }
        set
        {
            _curGroupId = value;
        }
    }

    public long CurArgId
    {
        get
        {
            return _curArgId;
        }
        set
        {
            _curArgId = value;
        }
    }

    public bool IsGouXuan
    {
        get { return _isGouXuan; }
    }

    public int MailGroupType
    {
        get { return _mailGroupType; }
    }

    #endregion


    #region 系统函数

    /// <summary>
    /// Subscribed in Awake and removed in OnDestroy rather than OnEnable/OnDisable, so the handler
    /// is called even while the row is inactive.
    /// </summary>
    private void Awake()
    {
        Singleton<Game>.Instance.MailGetRewardSuc += GetRewarSuc;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.MailGetRewardSuc -= GetRewarSuc;
    }

    #endregion


    #region 成员函数

    /// <summary>
    /// Looks up the group cached under (_curGroupId, _curArgId), finds this row's mail by MailId
    /// and reapplies its state and have_reward. If the group is not cached, or the mail is not in
    /// it, nothing changes.
    /// </summary>
    private void GetRewarSuc()
    {
        if (Game.MailMgr.CheckGroupListContainKey(_curGroupId, _curArgId))
        {
            MailGroupKey key = Game.MailMgr.GetGroupKey(_curGroupId, _curArgId);
            for (int i = 0; i < Game.MailMgr.MailGroupList[key].GroupMail.mails.Count; i++)
            {
                if (Game.MailMgr.MailGroupList[key].GroupMail.mails[i].id == MailId)
                {
                    MailInitStart(Game.MailMgr.MailGroupList[key].GroupMail.mails[i].state, Game.MailMgr.MailGroupList[key].GroupMail.mails[i].have_reward);
                }
            }
            
        }
    }


    /// <summary>
    /// State 0 shows the state flag and shows the gift flag only when there is a reward; any other
    /// state hides both flags. It also stores both values behind the MailState and HaveReward
    /// properties.
    /// </summary>
    public void MailInitStart(int State, bool havaReward)
    {
        _mailState = State;
        _haveReward = havaReward;
        if (State == 0)
        {
            MailStateFlag.gameObject.SetActive(true);

            if (!havaReward)
            {
                MailGiftFlag.gameObject.SetActive(false);
            }
            else
            {
                MailGiftFlag.gameObject.SetActive(true);
            }

        }
        else
        {
            //邮件状态
            MailStateFlag.gameObject.SetActive(false);
            //邮件礼物
            MailGiftFlag.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 邮件条目初始化。
    /// </summary>
    /// <param name="MailInfo"></param>
    /// <param name="mailUI"></param>
    public void InitMailList(S2CMaillInfo MailInfo, MailUI mailUI, int Index)
    {
        _mailUI = mailUI;
        MailIndex = Index;
        MailId = MailInfo.id;

        _curGroupId = MailInfo.group;
        _curArgId = MailInfo.arg;

        MailChildType = MailInfo.branch_type;
        // Every row starts with its checkbox unticked and hidden.
        OnClickMailUIOperate(false);

        //不同邮件，不同标题格式。
        if (MailInfo.branch_type == 5)
        {
            // The title must split on ';' into exactly two parts. The first part goes into the
            // format as it is, and the second is parsed as an int building type. With any other
            // count, LabSub keeps its earlier text.
            string [] sArray = MailInfo.title.Split(';');    
            if(sArray.Length == 2)
            {
                LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailChildType), sArray[0] , ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(sArray[1])));
            }
        }
        else if (MailInfo.branch_type == 68 || MailInfo.branch_type == 69
            || MailInfo.branch_type == 71 || MailInfo.branch_type == 72)
        {
            // params[0] is parsed as an int faction id; a value that is not numeric makes
            // int.Parse throw.
            LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), ExlField_PirateData.GetPirateFactionByID(int.Parse(MailInfo.@params[0])));
        }
        else if (MailInfo.branch_type == 11 || MailInfo.branch_type == 12 || MailInfo.branch_type == 66 || MailInfo.branch_type == 67)
        {
            // params[0] holds the attacker side and params[1] the defender side. Entries are
            // separated by '@' and fields by ','. Field 0 of each entry is parsed as a role id,
            // and fields 1 and 2 of the other side's first entry form the name shown in the title.
            string[] atkSplit = MailInfo.@params[0].Split('@');
            string[] defSplit = MailInfo.@params[1].Split('@');

            string[] atkSplit2 = atkSplit[0].Split(',');
            string[] defSplit2 = defSplit[0].Split(',');

            string fLostStr = string.Empty;

            for (int i = 0; i < atkSplit.Length; i++)
            {
                string[] temp = atkSplit[i].Split(',');
                for (int j = 0; j < temp.Length; j++)
                {
                    // If the player's role id appears on the attacking side and the first defender
                    // entry has exactly three fields, the title uses field 1 in parentheses before
                    // field 2. For example, "77,AB,Cd" gives "(AB)Cd"; when field 1 is empty, only
                    // "Cd" is used. A field 0 that is not numeric makes long.Parse throw.
                    if ((long.Parse(temp[0]) == Singleton<Game>.Instance.ClientRoleInfo.role_id) && (defSplit2.Length == 3))
                    {
                        fLostStr = string.IsNullOrEmpty(defSplit2[1]) ? (defSplit2[2]) : ("(" + defSplit2[1] + ")" + defSplit2[2]);
                    }
                }
            }

            for (int i = 0; i < defSplit.Length; i++)
            {
                string[] temp = defSplit[i].Split(',');
                for (int j = 0; j < temp.Length; j++)
                {
                    // The same check for the player on the defending side. It runs after the
                    // attacker loop, so if the id appears on both sides this result is kept. If
                    // the id appears on neither side, fLostStr stays empty.
                    if ((long.Parse(temp[0]) == Singleton<Game>.Instance.ClientRoleInfo.role_id) && (atkSplit2.Length == 3))
                    {
                        fLostStr = string.IsNullOrEmpty(atkSplit2[1]) ? (atkSplit2[2]) : ("(" + atkSplit2[1] + ")" + atkSplit2[2]);
                    }
                }
            }

            LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), fLostStr);
        }
        else if (MailInfo.branch_type == 65)
        {
            LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailChildType), MailInfo.@params[0]);
        }
        else if (MailInfo.branch_type == 20)
        {
            // With one parameter it is used alone; otherwise the first goes in parentheses before
            // the second, so ["AB","Cd"] gives "(AB)Cd".
            string allianceName = MailInfo.@params.Count == 1 ? (MailInfo.@params[0]) : ("(" + MailInfo.@params[0] + ")" + MailInfo.@params[1]);
            LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), allianceName);
        }
        else if (MailInfo.branch_type == 9998 || MailInfo.branch_type == 9999)
        {
            // These two types show the mail content followed by "..." instead of a title from the
            // table.
            LabSub.text = MailInfo.content + ("...");
        }
        else
        {
            LabSub.text = ExlField_Mail.GetMailTitle(MailChildType);
        }

        //不同邮件，不同发送者。
        if (MailInfo.group == 11 || MailInfo.group == 12)
        {
            // Groups 11 and 12 show the sender's name, with "(from_alliance)" in front when that
            // field is non-empty. When need_change is set, the name is replaced by text 1453 from
            // ExlDataMgr.
            string aString = String.Empty;
            if (MailInfo.from_alliance == String.Empty)
            {
                LabName.text = !MailInfo.need_change ? MailInfo.from : ExlDataMgr.GetText(1453);
            }
            else
            {
                LabName.text = "(" + MailInfo.from_alliance + ")" + (!MailInfo.need_change ? MailInfo.from : ExlDataMgr.GetText(1453));
            }

            // Group 11 loads the icon from Textures/HeadIcons/ using from_avatar; group 12 loads
            // it from Textures/AllianceIcon/ using to_avatar.
            if (MailInfo.group == 11)
            {
                aString = "Textures/HeadIcons/" + MailInfo.from_avatar;
            }
            else
            {
                aString = "Textures/AllianceIcon/" + MailInfo.to_avatar;
            }

            MailHead.mainTexture = GameAssetCache.LoadTexture(aString, true, true, true);
        }
        else
        {
            // All other groups take both the icon and the sender name from the mail table, keyed
            // by branch_type.
            MailHead.mainTexture = GameAssetCache.LoadTexture(ExlField_Mail.GetMailIcon(MailInfo.branch_type), true, true, true);
            LabName.text = ExlField_Mail.GetMailTypeName(MailChildType);
        }

        MailMark = MailInfo.mark;
        _mailState = MailInfo.state;
        _haveReward = MailInfo.have_reward;

        MailInitStart(_mailState, _haveReward);

        //发送时间梯度。
        time = MailInfo.time * 1000L;
        // time is MailInfo.time multiplied by 1000, so 5 becomes 5000 before formatting. LabTime
        // gets the clock part and LabTime2 the date part.
        LabTime.text = Game.FormatTime(time, "HH:mm:ss");
        LabTime2.text = Game.FormatTime(time, "yy/MM/dd"); 
    }

    /// <summary>
    /// {0}的常量表方法。
    /// </summary>
    /// <param name="oldStr"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    private string GetSubTitleName(string oldStr, List<string> args)
    {
        // Uses oldStr as a translation key and fills {0} and {1} from args. A null or empty oldStr
        // returns an empty string, and so does a list with more than two args.
        string str = string.Empty;

        if (oldStr == string.Empty || oldStr == null)
        {
            return string.Empty;
        }

        if (args == null || args.Count == 0)
        {
            str = ExlDataMgr.GetTranslation(oldStr);
        }
        else if (args.Count == 1)
        {
            str = string.Format(ExlDataMgr.GetTranslation(oldStr), args[0]);
        }
        else if (args.Count == 2)
        {

            str = string.Format(ExlDataMgr.GetTranslation(oldStr), args[0], args[1]);
        }

        return str;
    }

    /// <summary>
    /// UIMailMenu多选框事件。
    /// </summary>
    public void ToggleValueChange()
    {
        // Ticking adds MailId to the MailUI delete list and unticking removes it. _mailUI is set
        // only by InitMailList, so InitMailList must run first.
        if (GouXuanToggle.value == true)
        {
            _isGouXuan = true;
            _mailUI.SetDeleteMailIdAddList(MailId);
        }
        else
        {
            _isGouXuan = false;
            _mailUI.SetDeleteMailIdRemoveList(MailId);
        }
    }

    /// <summary>
    /// 邮件条目点击后。
    /// </summary>
    private void OnClick()
    {
        // Marks the mail as opened from the plain list rather than from a group list. It then
        // records this row's index, opens the loading overlay with 10 and sends the open request
        // for MailId.
        Game.MailMgr.IsOpenByGroupList = false;
        if (_mailUI != null)
        {
            _mailUI.CloseOptBtn();
        }

        Game.MailMgr.MailIndex = MailIndex;

        LittleLoading.Open(10);

        GameSendMsg.MailOpen(MailId);
    }

    /// <summary>
    /// 点击UIMailMenu。
    /// </summary>
    /// <param name="isActive"></param>
    public void OnClickMailUIOperate(bool isActive)
    {
        // Unticks the box before showing or hiding it, so entering or leaving multi-select always
        // starts with this row unticked.
        GouXuanToggle.value = false;
        GouXuanToggle.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 设置打勾。
    /// </summary>
    /// <param name="isGouXuan"></param>
    public void SetGouXuan(bool isGouXuan)
    {
        // Sets the field and the toggle together, so IsGouXuan matches the checkbox.
        _isGouXuan = isGouXuan;
        GouXuanToggle.value = isGouXuan;
    }


    #endregion
}
