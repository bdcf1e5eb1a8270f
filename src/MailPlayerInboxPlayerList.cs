/*
 * Renders one message row in a thread. InitPlayerMail puts the avatar on the local or the remote
 * side by comparing the sender with the local role id. It also shows the content, shows the sender
 * name only in alliance threads, and writes a relative age. otherRoleId is kept so tapping the
 * other head opens that role's profile.
 */
using System;
using UnityEngine;
using net_pb;

public class MailPlayerInboxPlayerList : MonoBehaviour {

    public UILabel DesLabel;
    public UILabel NameLabel;
    public UILabel TimeLabel;
    public GameObject OtherHeadObj;
    public UITexture OtherHeadIcon;
    public GameObject MyHeadObj;
    public UITexture MyHeadIcon;

    long otherRoleId;

    void Start() {

    }



    public void InitPlayerMail(S2CMaillInfo mailInfo, bool isAlliance = false) {
        // The row object is named after the mail's timestamp.
        gameObject.name = mailInfo.time.ToString();

        // When the local player sent the mail, the other party is the recipient. Both branches
        // load from_avatar, which for an own mail is the local avatar.
        if (Game.Instance.ClientRoleInfo.role_id == mailInfo.fromer_id) {
            otherRoleId = mailInfo.to_id;
            OtherHeadObj.gameObject.SetActive(false);
            MyHeadObj.gameObject.SetActive(true);
            string toHeadPath = "Textures/HeadIcons/" + mailInfo.from_avatar;
            MyHeadIcon.mainTexture = GameAssetCache.LoadTexture(toHeadPath, true, true, true);

        } else {
            otherRoleId = mailInfo.fromer_id;
            OtherHeadObj.gameObject.SetActive(true);
            MyHeadObj.gameObject.SetActive(false);
            string fromHeadPath = "Textures/HeadIcons/" + mailInfo.from_avatar;
            OtherHeadIcon.mainTexture = GameAssetCache.LoadTexture(fromHeadPath, true, true, true);
        }
		DesLabel.text = mailInfo.content;
        if (isAlliance) {
            NameLabel.gameObject.SetActive(true);
            NameLabel.text = mailInfo.from;
        } else {
            NameLabel.gameObject.SetActive(false);
        }

        // Age in seconds, measured the same way as SetIsGag compares mute time.
        Int64 timego = Game.GetServerTimeSeconds() / 1000 - mailInfo.time;
        TimeGone(timego);
    }

    /// <summary>
    /// The component returned for this prefab is cast to RoleOtherAttrbute and opened for
    /// otherRoleId.
    /// </summary>
    public void OnClickOhterHead() {
        ComponentBase newPopLogin = WorldUIMain.Instance.OpenWindowsBase(
            "Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne", false);
        (newPopLogin as RoleOtherAttrbute).InitOtherAttrbute(otherRoleId, 0, false, true);
    }

    /// <summary>
    /// Picks the largest whole unit below the next bucket, using singular text for 1 and plural
    /// above 1. For example, 150 gives 2 minutes, 3599 gives 59 minutes and 90000 gives 1 day; an
    /// age of 0 or less shows 0.
    /// </summary>
    private void TimeGone(Int64 timego) {
        if (timego < 60) {
            if (timego > 1) {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1811), timego);
            } else {
                if (timego == 1) {
                    TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), timego);
                } else {
                    TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), 0);
                }
            }
        } else {
            if (timego < 3600) {
                timego = timego / 60;
                if (timego > 1) {
                    TimeLabel.text = string.Format(ExlDataMgr.GetText(1813), timego);
                } else {
                    TimeLabel.text = string.Format(ExlDataMgr.GetText(1814), timego);
                }
            } else {
                if (timego < 24 * 3600) {
                    timego = timego / 3600;
                    if (timego > 1) {
                        TimeLabel.text = string.Format(ExlDataMgr.GetText(1815), timego);
                    } else {
                        TimeLabel.text = string.Format(ExlDataMgr.GetText(1816), timego);
                    }
                } else {
                    timego = timego / (24 * 3600);
                    if (timego > 1) {
                        TimeLabel.text = string.Format(ExlDataMgr.GetText(1817), timego);
                    } else {
                        TimeLabel.text = string.Format(ExlDataMgr.GetText(1818), timego);
                    }
                }
            }
        }
    }
}
