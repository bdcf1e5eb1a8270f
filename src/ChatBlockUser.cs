/*
 * A confirmation dialog for unblocking one player. InitBlock stores the role id and fills the
 * prompt for type 0. OK sends the unblock request behind a loading overlay, again only for type 0.
 * Any FriendBlockDelete event closes the overlay, and one for this dialog's role id destroys the
 * dialog.
 */
using UnityEngine;

public class ChatBlockUser : MonoBehaviour
{
    public UILabel des;

    private long RoleID;

    private string rolename;
    private int BlockType;

    void Start()
    {
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlock;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlock;
    }

    private void DeleteBlock(long info)
    {
        LittleLoading.Close();
        if (info == RoleID)
        {
            Destroy(this.gameObject);
        }
    }

    public void InitBlock(long id,string name ,int type=0)
    {
        RoleID = id;
        BlockType = type;
        rolename = name;
        // Other types leave the prompt text unchanged.
        if (type == 0)
        {
            des.text = string.Format(ExlDataMgr.GetText(1870), name);
        }
    }

    public void OnClickOK()
    {
        if (BlockType == 0)
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.C2SFriendUnblock(RoleID);
        }
    }

    public void OnClickCancle()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
