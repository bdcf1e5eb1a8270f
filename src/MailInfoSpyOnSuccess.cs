/*
 * Shows the report of a successful scout. Init sets the share mode, times and watch level, then
 * InitMailInfo fills the header from Mail row 20 and reveals more sections as the watch level
 * rises: resources from level 2, then defence and per-slot ship info from level 5. The description
 * text is replaced at levels 2, 5, 8, 11 and 14. After visibility changes, RefreshTable re-lays
 * the table and resets its scroll view. Deletion works through a confirmation, MailGroupUI and the
 * MailDeleteOnce event. The panel can also be shared to the alliance or move the camera to the
 * scouted point.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailInfoSpyOnSuccess : ComponentBase {

    public long MailId;
    S2CMaillInfo MailInfo = new S2CMaillInfo();
    /// <summary>
    /// Watch level from the mail; every section threshold below compares against it.
    /// </summary>
    int WatchLevel;

    // 最上面的橙色邮件类型背景、邮件类型名字
    public UITexture MailTypeTextureBg;
    public UILabel MailTypeLabel;


    // 标题
    public UILabel MailTitleLabel;

    // 副标题
    public UILabel MailSubTitleLabel;
    // 时间
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;

    // 内容描述
    public UILabel MailDesLabel;

    /// <summary>
    /// Holds the report sections; its parent carries the UIScrollView that RefreshTable resets.
    /// </summary>
    public GameObject ObjParent;

    /// <summary>
    /// Shown instead of ObjParent when the watch level is zero or below.
    /// </summary>
    public UILabel TipLabel;



    //胜利-资源
    public GameObject ResObj;
    public UILabel ResOilLab;
    public UILabel ResElectricLab;
    public UILabel ResUraniumLab;

    public GameObject NodesTipsLab;


    public GameObject InfoTititle;
    //防卫信息
    public MailInfoSpyOnCVInfo CVInfoObj;
    //作战信息
    public GameObject ShipInfoObj;

    /// <summary>
    /// One entry per ship slot; each receives the same lists and picks out its own GridID.
    /// </summary>
    public MailInfoSpyOnShipInfoList[] ShipInfoList;

    public GameObject BottomBtnPanel;


    private int curGroupId;
    private long curArgId;

    int EnemyWorldUnitX;
    int EnemyWorldUnitY;


    int MailMark;

    void OnEnable()
    {
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;

    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

	

   /// <summary>
   /// A shared copy hides the bottom buttons, so a shared report offers no delete or share.
   /// </summary>
   public void Init(S2CMaillInfo info,bool isShare = false)
    {
        LittleLoading.Close();
        if (!isShare)
        {
            BottomBtnPanel.SetActive(true);
        }
        else
        {
            BottomBtnPanel.SetActive(false);
        }

        MailInfo = info;

    
        curGroupId = info.group;
        curArgId = info.arg;

        // The 1000L literal makes the product long before it is passed to Game.FormatTime.
        long timestamp = info.time * 1000L;
        MailTimeLab.text = Game.FormatTime(timestamp, "HH:mm:ss");
        MailTimeLab2.text = Game.FormatTime(timestamp, "yy/MM/dd");

        WatchLevel = MailInfo.accessory.watchMail.watch_level;

        MailId = MailInfo.id;

        MailMark = MailInfo.mark;

        // At level zero or below there is nothing to show but the tip.
        if(WatchLevel <= 0)
        {
            TipLabel.gameObject.SetActive(true);
            ObjParent.gameObject.SetActive(false);
        }
        else
        {
            TipLabel.gameObject.SetActive(false);
            ObjParent.gameObject.SetActive(true);
        }
        


        InitMailInfo();
    }


    void InitMailInfo()
    {

         
        // All optional sections start hidden; the level checks below turn on only those the level
        // allows.
        ResObj.SetActive(false);
        CVInfoObj.gameObject.SetActive(false);
        ShipInfoObj.SetActive(false);

        // Every successful scout uses row 20, whatever its branch type.
        ExlRow line = ExlDataMgr.Mail.GetRowById(20);
        if (line != null)
        {
            EnemyWorldUnitX = MailInfo.accessory.watchMail.point.x;
            EnemyWorldUnitY = MailInfo.accessory.watchMail.point.y;
            MailTypeLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.MailTypeName).ToString()); 

            // The tag is compared exactly with string.Empty; a non-empty tag is wrapped in
            // parentheses before the name, e.g. "(ABC)Bob".
            if(MailInfo.accessory.watchMail.aliance_tag == string.Empty)
            {
                string name = MailInfo.accessory.watchMail.name;
                MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString()), name);
            }
            else
            {
                string name = "(" + MailInfo.accessory.watchMail.aliance_tag + ")" + MailInfo.accessory.watchMail.name;
                MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString()), name);
            }


            // For an is_wonder target, fixed text 1399 replaces the coordinate subheading.
            if (MailInfo.accessory.watchMail.is_wonder)
            {
                MailSubTitleLabel.text = ExlDataMgr.GetText(1399);
            }
            else
            {
                MailSubTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString()), EnemyWorldUnitX, EnemyWorldUnitY);
            }

            string imagePath = "Textures/MailInfoImage/" + line.GetRowField(ExlField_Mail.Picture).ToString();
            MailTypeTextureBg.mainTexture = Resources.Load(imagePath) as Texture;
        }

        //	防卫信息 等待	bool	是否正在作战2	站点	int	以2位为一组：1：木材/2：石油/3：电力/4：铀;获得的资源数量2	站点	bool	剩余防卫舰船是否显示5	侦察信息 防卫用舰种	int

        NodesTipsLab.gameObject.SetActive(true);

        // The tips label is shown by default and hidden once level 2 unlocks the resource section.
        if (WatchLevel >= 2)
        {
            NodesTipsLab.gameObject.SetActive(false);

            MailDesLabel.text = ExlDataMgr.GetText(1468);
            MailSpyResList();
        }

        // The description is overwritten at each threshold passed, so the last one wins; e.g.
        // level 9 passes 5 and 8 and ends on text 1470, while level 15 ends on 1472.
        if (WatchLevel >= 5)
        {
            InfoTititle.gameObject.SetActive(true);
            MailDesLabel.text = ExlDataMgr.GetText(1469);
            // 显示作战信息
            
            //防卫信息
            if (WatchLevel >= 8)
            {
                MailDesLabel.text = ExlDataMgr.GetText(1470);
                if (WatchLevel >= 11)
                {
                    MailDesLabel.text = ExlDataMgr.GetText(1471);

                    if (WatchLevel >= 14)
                    {
                        MailDesLabel.text = ExlDataMgr.GetText(1472);

                    }
                }
            }


            // The defence panel appears only when the mail carries defence data.
            if (MailInfo.accessory.watchMail.defend != null)
            {
                CVInfoObj.gameObject.SetActive(true);
                CVInfoObj.Init(MailInfo);
            }

            ShipInfoObj.SetActive(true);

            // The order per slot matters: Init sets the ship count and radar level, InitDefend
            // writes the base count, and the alert and support numbers then append to it.
            for (int i = 0; i < ShipInfoList.Length; i++)
            {
                
                if (MailInfo.accessory.watchMail.defend != null)
                {
                    ShipInfoList[i].Init(MailInfo.accessory.watchMail.defend.ship, MailInfo.accessory.watchMail.watch_level);
                }
                if (MailInfo.accessory.watchMail.defend != null)
                {
                    ShipInfoList[i].InitDefend();
                }
                ShipInfoList[i].InitShipInAlertPrepareNum(MailInfo.accessory.watchMail.ship);
                ShipInfoList[i].InitShipInSupportNum(MailInfo.accessory.watchMail.ship_help);
               
            }
            
        }
        
      // Runs at every level, including when sections stay hidden, so the layout matches what is
      // visible.
      RefreshTable();
    }

    /// <summary>
    /// Repositions the table first, then resets the parent's scroll view, keeps it within bounds
    /// and reclips it. Needs a UITable on ObjParent and a UIScrollView on its parent.
    /// </summary>
    private void RefreshTable()
    {
        ObjParent.GetComponent<UITable>().Reposition();
        ObjParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        ObjParent.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        ObjParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetClipping();
    }
    //侦察的战局资源列表
    void MailSpyResList()
    {
        // Repeats the caller's level check; the resource panel appears only when at least one
        // reward exists.
        if (MailInfo.accessory.watchMail.rewards != null && WatchLevel >= 2)
        {
            if (MailInfo.accessory.watchMail.rewards.reward.Count > 0)
            {

                ResObj.gameObject.SetActive(true);
            }
            foreach (var reward in MailInfo.accessory.watchMail.rewards.reward)
            {
                // Reward type 4 fills oil, 3 electricity and 2 uranium; other types are ignored,
                // and a repeated type overwrites the earlier value.
                if (reward.type == 4)
                {
                    ResOilLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                }
                else if (reward.type == 3)
                {
                    ResElectricLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                }
                else if (reward.type == 2)
                {
                    ResUraniumLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                }

            }
        }
    }

    //点击删除按钮
    public void ClickDeleteMailBtn()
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

        LittleLoading.Open(10);
        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// Closes the top panel with its closing effect once the delete event arrives.
    /// </summary>
    void S2CMailDeleteOnceSuccess(PBLongs ays)
    {

        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
    //分享到联盟 
    public void OnClickShareBtn()
    {
        // Outside an alliance, message -11217 is pushed and no share is sent.
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11217, false);
            return;
        }
        GameSendMsg.MailShare(MailId);
    }

    //点击目标坐标点
    public void OnClickEnemyPoint()
    {
        // Panels are closed and the scene is switched before the camera moves to the converted
        // world unit.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> sceneInfo = new List<int>();
        sceneInfo.Add(1); //切换镜头到主城
        sceneInfo.Add(0);// 0为随机得到中转镜头
        WorldUIMain.Instance.OnSceneChange(sceneInfo, true);

        WorldUnit unit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
    
    }
   
}
