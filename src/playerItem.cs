/*
 * Fills one player row (avatar, name with any alliance tag, power, kills) from a PBPlayerInfo and
 * opens that player's attribute view when clicked. playerItems must run before OnClick, since
 * OnClick relies on the RoleId and UserId it stores.
 */
using UnityEngine;
using net_pb;

public class playerItem : MonoBehaviour {

	long RoleId;
	long UserId;
	public UITexture IconSprite;	//头像
	public UILabel NameLabel;		//名字
	public UILabel PowerLabel;		//战力
	public UILabel KillsLabel;		//击杀数
	PBPlayerInfo PlayerInfo;

	public void playerItems(PBPlayerInfo sendList)
	{
		PlayerInfo = new PBPlayerInfo ();
		PlayerInfo = sendList;
		UserId = PlayerInfo.user_id;
		RoleId = PlayerInfo.role_id;

		string path = "Textures/HeadIcons/"+PlayerInfo.avatar;
		IconSprite.mainTexture = Resources.Load(path) as Texture;
		// A non-empty tag is bracketed before the name, so tag "ABC" and name "Tom" show as
		// "(ABC)Tom".
		if (PlayerInfo.alliance_tag != string.Empty) {
			NameLabel.text = "("+PlayerInfo.alliance_tag+")"+PlayerInfo.role_name;
		} else {
			NameLabel.text = PlayerInfo.role_name;
		}
		PowerLabel.text = GameCoinUtil.ToQianFenHaoString (PlayerInfo.power);
		KillsLabel.text = GameCoinUtil.ToQianFenHaoString (PlayerInfo.kills);
	}

	public void OnClick()
	{
		// Other players get the alliance attribute window; the client's own role instead clears
		// every window and panel and opens its own attribute panel.
		if (RoleId != Singleton<Game>.Instance.ClientRoleInfo.role_id) {
			ComponentBase AttrbuteBase = WorldUIMain.Instance.OpenWindowsBase ("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne", false);
			RoleOtherAttrbute Attrbute = (RoleOtherAttrbute)AttrbuteBase;
			Attrbute.InitOtherAttrbute (RoleId, UserId, false, true);
		} else {
			WorldUIMain.Instance.CloseAllWindows ();
			WorldUIMain.Instance.CloseAllUIPanel ();
			WorldUIMain.Instance.OpenCommonUIPanelBase ("Prefabs/RoleAttrbutePrefab/RoleAttrbute",0);
		}

	}

}
