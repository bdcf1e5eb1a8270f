/*
 * Shows a mail about a failed scouting action or about being scouted. Init copies the server mail
 * into fields, then picks a Mail table row by branch type and fills the type label, title,
 * subtitle, description and header image from translated templates. Coordinates read from the
 * mail's accessory go into the formatted text and are used by OnClickEnemyPoint, which closes all
 * panels and moves the camera there. Deleting goes through a confirmation box, notifies
 * MailGroupUI and sends the delete request. The MailDeleteOnce event, subscribed only while the
 * component is enabled, then closes the loading indicator and the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailInfoSpyOnFailure : ComponentBase {


    /// <summary>
    /// Set from the mail in Init and sent with the delete request.
    /// </summary>
    public long MailId;
    S2CMaillInfo MailInfo = new S2CMaillInfo();

    // 最上面的橙色邮件类型背景、邮件类型名字
    public UITexture MailTypeTextureBg;
    public UILabel MailTypeLabel;


    // 标题
    public UILabel MailTitleLabel;

    // 副标题
    public UILabel MailSubTitleLab;
    // 时间
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;


    // 内容描述
    public UILabel MailDesc;

    int MailMark;


    // 邮件的子类型
    private int MailChildType;
    /// <summary>
    /// Group and arg of the mail, handed to MailGroupUI.DeleteClickAfter when the player confirms
    /// deletion.
    /// </summary>
    private int curGroupId;
    private long curArgId;

    /// <summary>
    /// Target coordinates, filled in InitMailInfo only for branch types other than 15 and 16, and
    /// read by OnClickEnemyPoint.
    /// </summary>
    private int EnemyWorldUnitX;

    private int EnemyWorldUnitY;

    /// <summary>
    /// Pairs with OnDisable, so the delete callback is attached to the Game singleton only while
    /// this panel is active.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    public void Init(S2CMaillInfo info)
    {
        LittleLoading.Close();

        MailInfo = info;
        // Formats the same timestamp twice, with format modes 2 and 1, one per label.
        MailTimeLab.text = DateTimeExtend.ToTimeFormatString(info.time, 2);
        MailTimeLab2.text = DateTimeExtend.ToTimeFormatString(info.time, 1);

        MailId = MailInfo.id;
        curGroupId = info.group;
        curArgId = info.arg;
        
        MailChildType = MailInfo.branch_type;
        MailMark = MailInfo.mark;

        // Must run after MailChildType and MailInfo are set, because the row choice and every text
        // read them.
        MailInitSpyOnFailure();

    }

    void MailInitSpyOnFailure()
    {
        // Each listed branch type maps to the Mail row with the same id. Any other type leaves
        // line null, so InitMailInfo fills nothing and only the time labels show.
        ExlRow line = null;
            if (MailChildType == 15)
            {
                line = ExlDataMgr.Mail.GetRowById(15);
            }
            else if (MailChildType == 16)
            {
                line = ExlDataMgr.Mail.GetRowById(16);
            }
            else if (MailChildType == 17)
            {
                line = ExlDataMgr.Mail.GetRowById(17);
            }
            else if (MailChildType == 18)
            {
                line = ExlDataMgr.Mail.GetRowById(18);
            }
            else if (MailChildType == 19)
            {
                line = ExlDataMgr.Mail.GetRowById(19);
            }
            else if (MailChildType == 47)
            {
                line = ExlDataMgr.Mail.GetRowById(47);
            }
            else if (MailChildType == 48)
            {
                line = ExlDataMgr.Mail.GetRowById(48);
            }
            else if (MailChildType == 53)
            {
                line = ExlDataMgr.Mail.GetRowById(53);
            }
            else if (MailChildType == 54)
            {
                line = ExlDataMgr.Mail.GetRowById(54);
            }
            else if (MailChildType == 55)
            {
                line = ExlDataMgr.Mail.GetRowById(55);
            }
        
        InitMailInfo(line);
    }


    void InitMailInfo(ExlRow line)
    {
        if (line != null)
        {
            MailTypeLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.MailTypeName).ToString()); 
            // Types 15 and 16 use the heading as is; every other type passes the point's x and y
            // into the heading's placeholders.
            if (MailChildType == 15 || MailChildType == 16)
            {
                MailTitleLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString());
            }
            else
            {
                EnemyWorldUnitX = MailInfo.accessory.point.x;
                EnemyWorldUnitY = MailInfo.accessory.point.y;
                MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString()), EnemyWorldUnitX, EnemyWorldUnitY);
            }

            // Only 17, 18 and 19 format the subheading with coordinates; the other types show it
            // unformatted.
            if (MailChildType == 17 || MailChildType == 18 || MailChildType == 19) //是否包含开启坐标
            {
                EnemyWorldUnitX = MailInfo.accessory.point.x;
                EnemyWorldUnitY = MailInfo.accessory.point.y;
                MailSubTitleLab.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString()), EnemyWorldUnitX, EnemyWorldUnitY);
            }
            else
            {
                MailSubTitleLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString());
            }

                string name;
                if (MailChildType == 15 || MailChildType == 16) //别人侦察你
                {
                    // The alliance tag is added in parentheses only when it is non-empty, e.g. tag
                    // "ABC" and name "Bob" give "(ABC)Bob"; with no tag the result is just "Bob".
                    name = (!String.IsNullOrEmpty(MailInfo.accessory.beWatch.watcher_alliance_tag)? "(" + MailInfo.accessory.beWatch.watcher_alliance_tag + ")" : string.Empty) + MailInfo.accessory.beWatch.watcher_name;

                    MailDesc.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Text).ToString()),name);
                }
                else
                {
                    MailDesc.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Text).ToString());
                }
       
            // The Picture field names a texture under Resources; if nothing loads or the asset is
            // not a Texture, the "as" cast leaves mainTexture null.
            string imagePath = "Textures/MailInfoImage/" + line.GetRowField(ExlField_Mail.Picture).ToString();
            MailTypeTextureBg.mainTexture = Resources.Load(imagePath) as Texture;
        }

    }

    //点击删除按钮
    public void OnClickDeleteMailBtn()
    {
        // Shows text 1466 in a box on the center city UI; only OK continues to ClickDelete2.
        MessageCase message = new MessageCase();
        message.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI,
            new MessageCase.OnOK(ClickDelete2), null, null);
    }

    void ClickDelete2(object obj)
    {
        // MailGroupUI may not be open, so the list update runs only when an instance exists.
        if(MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }

        // The loading indicator stays up until S2CMailDeleteOnceSuccess closes it.
        LittleLoading.Open(10);
        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// Raised through Game.MailDeleteOnce; closes the top panel without the closing effect.
    /// </summary>
    void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }



    //点击目标坐标点
    public void OnClickEnemyPoint()
    {
        // Panels are closed and the scene is switched first, so the later camera move happens in
        // the new scene.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> sceneInfo = new List<int>();
        sceneInfo.Add(1); //切换镜头到主城
        sceneInfo.Add(0);// 0为随机得到中转镜头
        WorldUIMain.Instance.OnSceneChange(sceneInfo, true);

        // The mail stores view coordinates, which are converted to a world unit before the camera
        // moves.
        WorldUnit unit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);

    }
   
}
