/*
 * Shows one friend-invitation entry: Init fills the avatar and name from an S2CFriendApply, and
 * the click handlers send accept, reject or revoke requests for that invite id. ShowButtons
 * reveals accept/refuse and enables the photo click, while ShowButtons2 reveals only revoke and
 * leaves photo clicks disabled.
 */
using UnityEngine;
using net_pb;

public class ChatYaoqing : MonoBehaviour {
    public GameObject Accept;
    public GameObject Refuse;
    public GameObject Revoke;
    public UITexture photo;
    public UILabel des;
    long id;
    string Avatar;

    /// <summary>
    /// Stays false from Awake until ShowButtons runs, so ClickPhoto does nothing otherwise.
    /// </summary>
    bool CanClick;
    long UserId;

	// Use this for initialization
	void Start () {
	}

    void Awake()
    {
        CanClick = false;
    }
	
	// Update is called once per frame
    void Update () {
	
	}

    public void Init(S2CFriendApply friend) {
        UserId = friend.user_id;
        Avatar = friend.avatar;
        string url = "Textures/HeadIcons/" + friend.avatar;
        photo.mainTexture = Resources.Load(url) as Texture;
        id = friend.invite_id;
        // A tag is prefixed in brackets, e.g. tag "AB" and name "Li" give "[AB]Li".
        if (friend.alliance_Tag != string.Empty)
        {
            des.text ="[" + friend.alliance_Tag + "]" + friend.name;
        }
        else
        {
            des.text = friend.name;
        }
    }

    public void ShowButtons() {
        Accept.SetActive(true);
        Refuse.SetActive(true);
        CanClick = true;
    }

    public void ShowButtons2() {
        Revoke.SetActive(true);
    }

    void ClickAccept() {
        GameSendMsg.C2SFriendAccept(id);
    }

    void ClickRefuse() {
        GameSendMsg.C2SFriendReject(id);
    }

    void ClickRevoke() {
        GameSendMsg.C2SFriendRevoke(id);
    }

    /// <summary>
    /// 查看好友
    /// </summary>
    public void ClickPhoto()
    {
        if (!CanClick)
        {
            return;
        }
        ComponentBase component = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", 0);
        // The window may fail to open, in which case nothing is initialised.
        if (component == null)
        {
            return;
        }
        RoleOtherAttrbute otherAtt = ((Component)component).GetComponent<RoleOtherAttrbute>();
        otherAtt.InitOtherAttrbute(id,UserId,true,true);
    }
}
