/*
 * One row in the title list: it shows a title's name, description and icon, plus a button whose
 * text depends on the role's current title. Clicking the button either clears the current title
 * straight away or, after a confirmation box, requests this row's title for the role.
 */
using net_pb;
using UnityEngine;

public class RoleTitlePanelList : MonoBehaviour
{
    public int TitleId;
    public UILabel TitleName;                       //名称
    public UILabel TitleInfo;                       //备注
    public UITexture TitleIcon;                     //头衔的图片
    public UILabel TitleBtnLab;                     //显示按钮的文字

    private long UserId;                                 
    private long RoleId;
    private string RoleName;
    private int roleTitle;

    /// <summary>
    /// Set true only when this row is the role's current title. Otherwise it stays false, and the
    /// button asks for confirmation before sending.
    /// </summary>
    bool bol;                       //用来判断是使用还是取消的按钮

    void Start()
    {

    }

    public void InitRoleTitlePanelList(int titleId, int rTitleId,long userId, long roleId, string roleName)
    {
        TitleId = titleId;
        UserId = userId;
        RoleId = roleId;
        RoleName = roleName;
        roleTitle = rTitleId;

        TitleName.text = ExlField_Title.GetTitleName(titleId);
        TitleInfo.text = ExlField_Title.GetTitleInfo(titleId);
        string temp = ExlField_Title.GetRes(titleId);
        // Resources.Load returns null when nothing is at that path, and the as cast gives null for
        // an asset that is not a texture.
        TitleIcon.mainTexture = Resources.Load(temp) as Texture;
        // rTitleId 0 means the role has no title, and every row then gets text 1573. Otherwise the
        // matching row gets 1571 and the others get 1572.
        if (rTitleId != 0)
        {
            if (titleId == rTitleId)
            {
                TitleBtnLab.text = ExlDataMgr.GetText(1571);//"取消头衔";
                bol = true;
            }
            else
            {
                TitleBtnLab.text = ExlDataMgr.GetText(1572); //"使用头衔";
            }
        }

        //为人物实在没有称号的时候
        if (rTitleId == 0)
        {
            TitleBtnLab.text = ExlDataMgr.GetText(1573);
        }
    }

    public void InitTitleChange(PBTitle info)
    {
        // A non-empty roleName is appended in brackets after the title name, as in Name(Holder).
        if (info.roleName == string.Empty)
        {
            TitleName.text = ExlField_Title.GetTitleName(info.title);
        }
        else
        {
            TitleName.text = ExlField_Title.GetTitleName(info.title) + "(" + info.roleName + ")";
        }
    }

    public void ClickSetTitleBtn()
    {
        // Clearing sends title id 0 with no confirmation box.
        if (bol)
        {
            LittleLoading.Open();
            GameSendMsg.C2SSetTitle(UserId, RoleId, RoleName, 0);            
        }
        else
        {
            MessageCase msg = new MessageCase();
            GameObject tempobj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            if (tempobj != null)
            {
                string tempStr = string.Empty;
                // The confirmation text formats text 1574 with the same label the button shows for
                // a role without a title or with one.
                if (roleTitle == 0)
                {
                    tempStr = ExlDataMgr.GetText(1573);
                }
                else
                {
                    tempStr = ExlDataMgr.GetText(1572); 
                }

                msg.Show(string.Format(ExlDataMgr.GetText(1574),tempStr), tempobj, delegate(object arg)
                {
                    LittleLoading.Open();
                    // The callback sends this row's TitleId, together with the user, role and name
                    // stored when the row was filled.
                    GameSendMsg.C2SSetTitle(UserId, RoleId, RoleName, TitleId);
                }, null, null, null, string.Empty, 0);
            }
        }
    }

}
