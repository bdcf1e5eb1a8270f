/*
 * Shows one alliance member in the marketplace list: tag and name, power, avatar and rank icon. It
 * keeps the member's user and role ids so that clicking the row's help button opens the
 * resource-help window for that member.
 */
using UnityEngine;
using net_pb;

public class MarketplaceList : MonoBehaviour {

    public UILabel Name;
    public UILabel PowerLabel;
    public UITexture RoleIcon;
    public UITexture AllianceRoleLevel;

    public long AroleId = 0;
    public long AuserId = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitMarketplaceList(PBAllianceMember member)
    {
        AroleId = member.role_id;
        AuserId = member.user_id;
        Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + member.role_name;
        PowerLabel.text = GameCoinUtil.ToQianFenHaoString(member.power);
        string url1 = "Textures/HeadIcons/" + member.role_avatar;
        RoleIcon.mainTexture = GameAssetCache.LoadTexture(url1);
        AllianceUI.SelectRankIcon(AllianceRoleLevel, member.rank);
    }

    /// <summary>
    /// Opens the help window and passes the user id before the role id; it does nothing if the
    /// window fails to open.
    /// </summary>
    void ClickMarketHelpBtn()
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/TrafficResouHelp");

        if (componentBase == null) {
            return;
        }

        TrafficResouHelp component = (TrafficResouHelp)(object)componentBase;

        component.InitMarket(AuserId, AroleId, true);
    }


}
