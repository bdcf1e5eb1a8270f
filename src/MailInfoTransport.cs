/*
 * Shows a resource transport or plunder mail. InitMailInfoResource copies the ids and branch type,
 * then MailResourceState picks texts from the Mail table by branch type and builds the other
 * player's name for types 8 and 10. It then fills the resource labels from the transport rewards
 * and loads the header image; the time labels are set afterwards. Deletion goes through a
 * confirmation box and MailGroupUI. The MailDeleteOnce event, attached only while the component is
 * enabled, closes the loading indicator and the panel.
 */
using UnityEngine;
using net_pb;

public class MailInfoTransport : ComponentBase {
    public long MailId;
    S2CMaillInfo MailInfo = new S2CMaillInfo();

    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLabel;
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;
    public UILabel MailDesLabel;

    /// <summary>
    /// Passed to MailGroupUI.DeleteClickAfter when deletion is confirmed.
    /// </summary>
    private int curGroupId;
    private long curArgId;

    public UITexture MailTypeTextureBg;
    public GameObject ResourcesObj;
    public UILabel ResEectricLab;
    public UILabel ResOilLab;
    public UILabel ResUraniumLab;

    int MailMark;

    /// <summary>
    /// Branch type from the mail. Types 8, 9 and 10 get special handling; other types get only the
    /// shared type name, title, reward labels and image.
    /// </summary>
    private int MailChildType;
    void OnEnable()
    {
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }
    public void InitMailInfoResource(S2CMaillInfo info)
    {
        LittleLoading.Close();

        MailInfo = info;
        MailId = MailInfo.id;

        curGroupId = info.group;
        curArgId = info.arg;
    
        MailChildType = MailInfo.branch_type;

        MailResourceState();
        // The 1000L literal keeps the product long before formatting.
        long timestamp = info.time * 1000L;
        MailTimeLab.text = Game.FormatTime(timestamp, "HH:mm:ss");
        MailTimeLab2.text = Game.FormatTime(timestamp, "yy/MM/dd");
        MailMark = MailInfo.mark;
    
    }

    void MailResourceState()
    {
        // Hidden by default; only types 8 and 10 show it.
        ResourcesObj.SetActive(false);

        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
        MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);

        if (MailChildType == 8 || MailChildType == 9)
        {
            MailSubTitleLabel.text = ExlField_Mail.GetMailSubTitle(MailChildType);
            
            if (MailChildType == 8) //掠夺资源成功
            {
                ResourcesObj.SetActive(true);
                string name = string.Empty;

                // An empty tag gives the bare role name; otherwise the result is "(tag)name", e.g.
                // "(ABC)Bob".
                if (MailInfo.accessory.transport.allianceTag == string.Empty)
                {
                    name = MailInfo.accessory.transport.roleName;

                }
                else
                {
                    name = "(" + MailInfo.accessory.transport.allianceTag + ")" + MailInfo.accessory.transport.roleName;
                }

                MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), name);
            }
            else //掠夺资源失败
            {
                // Type 9 colors the title red and uses a text with no name.
                MailTitleLabel.color = Color.red;
               
                MailDesLabel.text = ExlField_Mail.GetMailText(MailChildType);
            }
        }
        else if (MailChildType == 10)  //掠夺方
        {
            ResourcesObj.SetActive(true);
            string name = string.Empty;
            if (MailInfo.accessory.transport.allianceTag == string.Empty)
            {
                name = MailInfo.accessory.transport.roleName;
               
            }
            else
            {
                name = "(" + MailInfo.accessory.transport.allianceTag + ")" + MailInfo.accessory.transport.roleName;
            }
     
            // Type 10 puts the name into both the subtitle and the text.
            MailSubTitleLabel.text = string.Format(ExlField_Mail.GetMailSubTitle(MailChildType), name);
            MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), name);
        }


        MailRewardList();

        string imagePath = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(MailChildType);
        MailTypeTextureBg.mainTexture = Resources.Load(imagePath) as Texture;

    }

    void MailRewardList()
    {
        // Labels are reset to "0" so resources absent from the rewards show zero.
        ResOilLab.text = "0";
        ResEectricLab.text = "0";
        ResUraniumLab.text = "0";

        if (MailInfo.accessory.transport != null)
        {
            foreach (var reward in MailInfo.accessory.transport.rewards.reward)
            {
                MailResourcesCount(reward);
            }
        }
 
    }

    void MailResourcesCount(PBReward reward)
    {
        // Type 4 fills oil, 3 electricity and 2 uranium; a repeated type overwrites the earlier
        // value.
        if (reward.type == 4)
        {
            ResOilLab.text = GameCoinUtil.CoinFormat(reward.arg1);
        }
        if (reward.type == 3)
        {
            ResEectricLab.text = GameCoinUtil.CoinFormat(reward.arg1);
        }
        if (reward.type == 2)
        {
            ResUraniumLab.text = GameCoinUtil.CoinFormat(reward.arg1);
        }
    }

    //点击删除按钮
    public void OnClickDeleteMailBtn()
    {
        MessageCase message = new MessageCase();
        message.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI,
            new MessageCase.OnOK(ClickDelete2), null, null);
    }

    void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }

        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// Runs on Game.MailDeleteOnce; closes the top panel without the closing effect.
    /// </summary>
    void S2CMailDeleteOnceSuccess(PBLongs ays)
    {

        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }
}
