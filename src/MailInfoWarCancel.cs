using UnityEngine;

/// <summary>
/// 部队撤退Mail。
/// </summary>
public class MailInfoWarCancel : MonoBehaviour
{
    #region 成员变量

    /// <summary>
    /// Mail的id。
    /// </summary>
    public long MailId;

    /// <summary>
    /// Mail背景的图片。
    /// </summary>
    public UITexture MailTypeBgSpr;

    /// <summary>
    /// Mail标题。
    /// </summary>
    public UILabel Title;

    /// <summary>
    /// Mail的地点。
    /// </summary>
    public UILabel BattleatLab;

    /// <summary>
    /// Mail来自哪个服务器。
    /// </summary>
    public UILabel SvNLab;

    /// <summary>
    /// Mail的时间。
    /// </summary>
    public UILabel TimeLab;

    /// <summary>
    /// 描述Mail内容。
    /// </summary>
    public UILabel MailDecLab;

    /// <summary>
    /// 保存Mail的按钮。
    /// </summary>
    public UISprite SaveMailBtnSpr;

    /// <summary>
    /// Mail的标记， <see cref="UIMailMenu"/>
    /// </summary>
    private int MailMark;

    /// <summary>
    /// Mail子类型。
    /// </summary>
    private int MailChildType;

    /// <summary>
    /// 获取到的Mail信息。
    /// </summary>
    private net_pb.S2CMaillInfo MailInfo = new net_pb.S2CMaillInfo();

    #endregion

    #region 系统函数

    /// <summary>
    /// 脚本创建 或 该脚本的Gameobject被激活或生成。
    /// </summary>
    private void OnEnable()
    {
        // Subscribed on enable and removed on disable, so a hidden panel never reacts to a delete
        // reply meant for another screen.
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    /// <summary>
    /// 脚本销毁 或 该脚本的Gameobject被禁用。
    /// </summary>
    private void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    /// <summary>
    /// 每帧调用。
    /// </summary>
    private void Update()
    {

    }

    #endregion

    #region 成员函数

    /// <summary>
    /// 设置Mail标题。
    /// </summary>
    /// <param name="place">地区的string形式。</param>
    private void MailTitle(string place)
    {
        // Only child types 13 and 14 set the title and location; any other type leaves both labels
        // as they were.
        if (MailChildType == 13)
        {
            Title.text = ExlField_Mail.GetMailTitle(13);
            BattleatLab.text = place;
        }
        else if (MailChildType == 14)
        {
            Title.text = ExlField_Mail.GetMailTitle(14);
            BattleatLab.text = place;
        }
    }

    /// <summary>
    /// Fills the retreat mail from the server reply and closes the small loading indicator opened
    /// when the mail was requested.
    /// </summary>
    public void InitMailInfoWarCancel(net_pb.S2CMaillInfo ays)
    {
        LittleLoading.Close();

        MailInfo = ays;
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;

        //战争退兵标题：
        string placein = string.Format(ExlField_Mail.GetMailTypeName(13), MailInfo.accessory.point.x, MailInfo.accessory.point.y);
        // The location text always uses the type-13 name format, even for child type 14, filled
        // with the point's x and y.
        MailTitle(placein);

        //地区：此栏为空
        SvNLab.text = string.Empty;
        //时间：MailInfo.time
        TimeLab.text = MailInfo.time.ToTimeFormatString();

        //Mail背景图片：前面加Textures/MailInfoImage/
        string image = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(13);
        // Resources.Load returns null for a missing path, and the cast then leaves the background
        // texture empty.
        MailTypeBgSpr.mainTexture = Resources.Load(image) as Texture;

        MailMark = MailInfo.mark;
    }
    /// <summary>
    /// 左下角删除按钮事件。
    /// </summary>
    private void ClickDeleteMailBtn()
    {
    }

    /// <summary>
    /// Closes this panel first, then forwards the deleted ids to the mail list if it is still open;
    /// if it is not found, nothing else happens.
    /// </summary>
    private void S2CMailDeleteOnceSuccess(net_pb.PBLongs ays)
    {
        LittleLoading.Close();

        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
        
        // Found by the clone name Unity gives an instantiated prefab, so renaming that instance
        // breaks the forwarding.
        GameObject go = GameObject.Find("MailUI(Clone)");
        if (go == null)
        {
            return;
        }
        MailUI mu = go.GetComponent<MailUI>();
        mu.S2CMailDeleteOnceSuccess(ays);
    }

    #endregion
}
