/*
 * Shows one alliance row in a search result list and, when clicked, asks the server for that
 * alliance's full details. AllianceItems fills the labels and keeps the alliance id and country
 * id; OnClick opens a loading indicator and sends both ids. Every enabled row listens to
 * OtherAllianceInfo while enabled, and only the row whose stored id matches the reply opens the
 * information window.
 */
using UnityEngine;
using net_pb;

public class AllianceItem : MonoBehaviour {

    public UITexture AllianceIcon;
    public UILabel AllianceName;
    public UILabel AllianceLeader;
    public UILabel AlliancePower;
    public UILabel AllianceGiftLevel;
    public UILabel KillsNum;
    private long Id;
    private int CityId;
    
	private void Start () {

	}

    private void OnEnable() {
        Game.Instance.OtherAllianceInfo += OtherAllianceInfo;
    }

    private void OnDisable(){
        Game.Instance.OtherAllianceInfo -= OtherAllianceInfo;
    }

    private void OtherAllianceInfo(PBAlliance otherAInfo) {
        // Any enabled row closes the loading indicator on any reply, even when the reply belongs
        // to another row.
        LittleLoading.Close();
        if (otherAInfo.id == Id) {
            ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
            (panel as AllianceInformation).InitAllianceInfo(otherAInfo, 1);
        }
    }

    public void AllianceItems(PBAlliance allianList) {
        Id = allianList.id;
        CityId = allianList.country_id;
        AllianceName.text = "(" + allianList.tag + ")" + allianList.name;
        AllianceLeader.text = allianList.role_name;
        AlliancePower.text = GameCoinUtil.ToQianFenHaoString(allianList.power);
        int giftlevel = allianList.gift_level;
        // Gift label text and color come from the same gift-level lookups, so the color follows
        // the level.
        AllianceGiftLevel.text = ExlField_AllianceGiftLv.GetGiftGeneral(giftlevel);
        int quality = ExlField_AllianceGiftLv.GetGiftGeneralQua(giftlevel);
        AllianceGiftLevel.color = Game.DockMgr.GetQualityColor(quality);
        KillsNum.text = GameCoinUtil.ToQianFenHaoString(allianList.kills);
        string path = "Textures/AllianceIcon/" + allianList.symbol;
        AllianceIcon.mainTexture = GameAssetCache.LoadTexture(path);
    }


    private void OnClick() {
        // 显示联盟信息~~~~
        LittleLoading.Open();
        GameSendMsg.AllianceShowOtherInfo(Id, CityId);
    }
}
