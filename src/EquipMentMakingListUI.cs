/*
 * Fills one craftable-equipment row with its icon, name and tip, and on its craft button hands
 * that row's data to Game.EquipmentMgr. Init stores the making-table row, the equipment id and the
 * icon path. ClickCraftBtn later copies these into the manager and then closes the last UI panel
 * twice. The handoff is skipped while Game.QueTimeMgr holds any queue entry of type
 * ET_EquipmentMaking.
 */
using UnityEngine;

public class EquipMentMakingListUI : MonoBehaviour {


    public UILabel DesLab;
    public UILabel TypeNameLab;
    public UITexture Icon;
    public UIImageButton CollectBtn;

    /// <summary>
    /// Making-table row passed to Init; the craft click copies it into Game.EquipmentMgr.LineRow.
    /// </summary>
    private ExlRow EquipLine;
    public static ExlRow EquipMentLine;

    public static string Str;

    /// <summary>
    /// Icon resource path from ExlField_EquipMent.GetRes, kept so the manager receives the same
    /// path that loaded Icon.
    /// </summary>
    private string    ResStr;

    public static int EquipIndex;


    /// <summary>
    /// Equipment id from Init, used both as the icon key and as the manager's EquipInfoID.
    /// </summary>
    private int index;

    /// <summary>
    /// Line supplies the shown name and EquipMent the tip; i is the equipment id that selects the
    /// icon.
    /// </summary>
    public void Init( ExlRow Line, ExlRow EquipMent, int i) {


        EquipLine = Line;
        index = i;

        Icon.mainTexture = Resources.Load(ExlField_EquipMent.GetRes(i)) as Texture;
        ResStr = ExlField_EquipMent.GetRes(i);

        TypeNameLab.text = Line.GetRowField(ExlField_EquipMentMaking.EquipName).ToString();

        DesLab.text          = EquipMent.GetRowField(ExlField_EquipMent.EquipTip).ToString();



    }


    public void ClickCraftBtn() {

        QueTimeListIsCraft();

    }

    /// <summary>
    /// Proceeds unless a making job is queued. With an empty queue, or one holding only other
    /// types, it sets the manager fields (level and material quality start at 1) and closes two
    /// panels. A single ET_EquipmentMaking entry makes it return with nothing changed.
    /// </summary>
    private void QueTimeListIsCraft() {

        System.Collections.Generic.List<net_pb.PBQueueTimeInfo> buildingQueTimeList2 = new System.Collections.Generic.List<net_pb.PBQueueTimeInfo>();
        buildingQueTimeList2.Clear();
        buildingQueTimeList2 = Game.QueTimeMgr.QueueTimeList;

        if (buildingQueTimeList2.Count == 0) {
            Game.EquipmentMgr.LineRow      = EquipLine;
            Game.EquipmentMgr.IconRes      = ResStr;
            Game.EquipmentMgr.EquipInfoID  = index;
            Game.EquipmentMgr.EquipLevel   = 1;
            Game.EquipmentMgr._MaterialQualityId = 1;

            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        } else {

            foreach (var QueTimeProto in Game.QueTimeMgr.QueueTimeList) {

                if (QueTimeProto.type == (int)net_pb.EnumAsset.ET_EquipmentMaking) {
                    return;
                }
            }

            // Reached only when no entry is a making job, so the first entry matches and the
            // handoff runs exactly once.
            foreach (var QueTimeProto in Game.QueTimeMgr.QueueTimeList) {

                if (QueTimeProto.type != (int)net_pb.EnumAsset.ET_EquipmentMaking) {
                    Game.EquipmentMgr.LineRow = EquipLine;
                    Game.EquipmentMgr.IconRes = ResStr;
                    Game.EquipmentMgr.EquipInfoID = index;
                    Game.EquipmentMgr.EquipLevel = 1;
                    Game.EquipmentMgr._MaterialQualityId = 1;

                    WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
                    WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
                    return;

                }
            }
        }

    }




}
