/*
 * Handles clicks on a rally marker tied to one role id, given through `InitRoleID`.
 */
using UnityEngine;


public class WorldRallyMark : MonoBehaviour
{
    private long Roleid;

    public void InitRoleID(long roleid)
    {
        Roleid = roleid;
    }
    public void OnClick()
    {
        // With no alliance state the click goes straight to `ShowTips`.
        if (!Game.AlliancesMgr.AllianceState)//投奔别人联盟联盟状态变成除了未入盟状态时会出现当前状态对本人联盟成员操作
        {
            ShowTips();
            return;
        }
        int dockLv = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int needLv = int.Parse(ExlField_GameConfig.GetArg1(118));
        // The rally defence view needs the `ArtiDock` building at or above the level in config
        // entry 118. For example, a required level of 5 with a dock at level 4 pushes message
        // -120004 with 5 as its argument.
        if (dockLv >= needLv)
        {
            // Only roles in the player's own alliance open the defence detail. Others fall through
            // to `ShowTips`.
            if (Game.AlliancesMgr.isInMyAlliance(Roleid))
            {
                ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyDefenceDetail", 0);
                if (cb == null)
                    return;
                (cb as HallOfWarUI).InitRallyDefence();
                return;
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120004, false, needLv);
        }

        ShowTips();

    }
    void ShowTips()
    {
    }


}
