/*
 * Shows one entry in the blocked-players list. Init stores the role id and shows power, the name
 * with an alliance-tag prefix, and an avatar loaded from Resources. Unblocking asks for
 * confirmation, then sends the request behind a 10-second loading overlay. Clicking the entry
 * opens the role detail window.
 */
using UnityEngine;

public class ChatBlockList : MonoBehaviour
{
    public UITexture HeadIcon;
    public UILabel Name;
    public UILabel PowerNum;
    private long roleId;
    private long userId;
    private string roleName;
    private string allianceTag;

    void Start()
    {
    }

    public void Init(net_pb.S2CFriendBlock friend)
    {
        roleId = friend.roleId;
        PowerNum.text = GameCoinUtil.ToQianFenHaoString(friend.power);
        if (friend.allianceTag != string.Empty)
        {
            // Tag "ABC" with name "Bob" gives "[ABC]Bob". roleName is kept for the unblock prompt.
            roleName = "[" + friend.allianceTag + "]" + friend.name;
            Name.text = roleName;
        }
        else
        {
            roleName = friend.name;
            Name.text = roleName;
        }
        string path = "Textures/HeadIcons/" + friend.avatar;
        HeadIcon.mainTexture = Resources.Load(path) as Texture;
    }

    public void OnClickUnBlock()
    {
        MessageCase Message = new MessageCase();
        // The confirm callback OnClickUnBlock2 runs only if the player accepts.
        Message.Show(string.Format(ExlDataMgr.GetText(1870), roleName), WorldUIMain.Instance.CenterCityUI, OnClickUnBlock2, null);
    }
    private void OnClickUnBlock2(object obj)
    {
        LittleLoading.Open(10f);
        GameSendMsg.C2SFriendUnblock(roleId);
    }
    //点击头像进行查看
    public void OnClick()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
        if (cb == null)
        {
            return;
        }
        RoleOtherAttrbute roleOtherAttrbute = (RoleOtherAttrbute)cb;
        roleOtherAttrbute.InitOtherAttrbute(roleId, userId);
    }
}
