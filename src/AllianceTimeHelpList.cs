/*
 * Fills one row of the alliance help list for a timed queue (building or research) that a member
 * asked help for. InitTimeHelpList stores the request's role, user, queue type and index, looks up
 * the member's name and rank, builds the description from the request's info string, and shows the
 * help progress. The stored fields are what ClickHelpBtn sends back to the server, so
 * InitTimeHelpList must run first.
 */
using net_pb;
using UnityEngine;

public class AllianceTimeHelpList : MonoBehaviour
{
    public UITexture RankLevel;
    public UILabel Name;
    public UILabel Desc;
    public UISlider HelpSlider;
    public UILabel HelpSliderNum;

    //帮助按钮
    public UIButton HelpBtn;

    private long RoleId;
    private long UserId;
    private int QueueType;
    private int Index;

    private void Start()
    {

    }

    /// <summary>
    /// Finds the member whose role_id matches RoleId and shows the alliance tag before their name,
    /// plus their rank icon; if no member matches, both widgets keep what they showed before.
    /// </summary>
    private void AllianceMemberInfo()
    {

        foreach (PBAllianceMember info in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (info.role_id== RoleId)
            {
                Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + info.role_name;
                AllianceUI.SelectRankIcon(RankLevel,info.rank);

                return;
            }
        }
    }

    public void InitTimeHelpList(PBAllianceHelpInfo timeHelp)
    {
        HelpBtn.gameObject.SetActive(true);
        // Your own requests get no help button, since the player can't help themselves.
        if (timeHelp.role_id==Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            HelpBtn.gameObject.SetActive(false);
        }

        RoleId = timeHelp.role_id;
        UserId = timeHelp.user_id;
        QueueType = timeHelp.queue_type;
        Index = timeHelp.queue_index;
        
        AllianceMemberInfo();
        InitDesc(timeHelp.info);
        // The slider shows the fraction of helps received, e.g. 3 of 10 gives 0.3 and the label
        // "3/10".
        HelpSlider.value = (float)timeHelp.cur_help / (float)timeHelp.help_max;
        HelpSliderNum.text = timeHelp.cur_help + "/" + timeHelp.help_max;
    }
    
    private void InitDesc(string info)
    {
      
          if(QueueType==1)//队列类型，1建筑，2科技
        {
            // Building info is ';'-separated: field 1 is the building id and field 2 is the first
            // value passed into text 41.
            string[] strInfo = info.Split(';');
            string buildName = ExlField_Building.GetBuildingName(int.Parse(strInfo[1]));
            Desc.text = string.Format(ExlDataMgr.GetText(41), strInfo[2], buildName);
        }
        else if (QueueType == 2)
        {
            // Research info is '#'-separated, with the skill id in field 0.
            string[] strInfo = info.Split('#');
            string skillName = ExlField_SkillType.GetSkillName(int.Parse(strInfo[0]));
            Desc.text = string.Format(ExlDataMgr.GetText(42), skillName);
        }
        else
        {
            Desc.text = ExlDataMgr.GetText(43);
        }
    }

    private void ClickHelpBtn()
    {

        //C2S
        GameSendMsg.AllianceHelpTime(RoleId,QueueType, Index, UserId,0);
    }
}
