using UnityEngine;

/// <summary>
/// One player found by the chat search: head, name with alliance tag and power, and a button that
/// sends a friend invitation.
/// </summary>
public class ChatSearchResult : MonoBehaviour
{
    public UITexture photo;
    public UILabel des;
    public UILabel power;
    public GameObject Invite;

    net_pb.PBPlayerInfo player;

    public void InitChatsearchresult(net_pb.PBPlayerInfo info)
    {
        player = info;
        if (photo != null)
        {
            photo.mainTexture = Resources.Load("Textures/HeadIcons/" + info.avatar) as Texture;
        }
        if (!string.IsNullOrEmpty(info.alliance_tag))
        {
            des.text = "[" + info.alliance_tag + "]" + info.role_name;
        }
        else
        {
            des.text = info.role_name;
        }
        if (power != null)
        {
            power.text = info.power.ToString();
        }
        if (Invite != null)
        {
            Invite.SetActive(info.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id);
        }
    }

    void ClickInvite()
    {
        GameSendMsg.C2SFriendInvite(player.role_id, player.user_id, player.role_name, player.alliance_name, player.avatar);
        if (Invite != null)
        {
            Invite.SetActive(false);
        }
    }
}
