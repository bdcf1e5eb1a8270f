/*
 * Window for starting a rally against a target. The player picks a gathering time with radio
 * buttons, and the rally kind is set by the wonder and PVE flags. `OnRally` checks alliance
 * membership and closes open windows. It then opens a formation picker when the player has several
 * warship formations, or the single formation's info window when there is one.
 */
using UnityEngine;
using net_pb;

public class WorldRallyUI : ComponentBase
{
    public UIRadioButton[] raidobtns;
    private int type = 0;
    private net_pb.PBRss rss;

    private bool isWonderRally = false;
    private bool isPVE = false;

    /// <summary>
    /// Resets the kind flags each time the window is shown. `Init`, called after showing, then sets
    /// them again.
    /// </summary>
    void OnEnable()
    {
        isPVE = false;
        isWonderRally = false;
    }

    public void Init(PBRss rss, bool isWonderRally = false, bool isPVE = false)
    {
        // The first radio button is selected and `type` is reset to 0, so the button and the
        // chosen time agree.
        for (int i = 0; i < raidobtns.Length; i++)
        {
            if (i == 0)
            {
                raidobtns[i].Set(true);
            }
            else
            {
                raidobtns[i].Set(false);
            }
        }
        type = 0;
        this.rss = rss;
        this.isWonderRally = isWonderRally;
        this.isPVE = isPVE;
    }


    //集结
    void OnRally()
    {
        if (!Game.AlliancesMgr.AllianceState)//投奔别人联盟联盟状态变成除了未入盟状态时会出现当前状态对本人联盟成员操作
        {
            ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false);
            return;
        }

        WorldUIMain.Instance.CloseWindowsBase(null);   

        

        // Radio index mapped to gathering seconds: 0 → 60, 1 → 600, 2 → 1800, 3 → 3600, 4 → 10800,
        // 5 → 28800. Any other index leaves 0.
        int time = 0;
        if (type == 0)
        {
            time = 1 * 60;
        }
        else if (type == 1)
        {
            time = 1 * 10 * 60;
        }
        else if (type == 2)
        {
            time = 1 * 30 * 60;
        }
        else if (type == 3)
        {
            time = 1 * 60 * 60;
        }
        else if (type == 4)
        {
            time = 3 * 60 * 60;
        }
        else if (type == 5)
        {
            time = 8 * 60 * 60;
        }

        if (Game.DockMgr.WarShipFormation.Count > 1)
        {
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI", false);
            WorldArmSendFormationUI ui = (WorldArmSendFormationUI)cb;
            // The wonder flag is checked before the PVE flag, so a call with both set makes a
            // wonder rally.
            if (isWonderRally)
            {
                ui.InitRally(rss, time, WorldMarchEnum.QijiRally, 0);
            }
            else if(isPVE)
            {
                ui.InitRally(rss, time, WorldMarchEnum.PVERally, 0);
            }
            else
            {
                ui.InitRally(rss, time, WorldMarchEnum.CityRally, 0);
            }

        }
        // Exactly one of the two branches runs when there is at least one formation. With no
        // formations, neither window opens.
        if (Game.DockMgr.WarShipFormation.Count == 1)
        {
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", false);
            DockFormationInfo ui = (DockFormationInfo)cb;

            if (isWonderRally)
            {
                ui.InitRallySendArmy(rss, time, WorldMarchEnum.QijiRally, 0);
            }
            else if(isPVE)
            {
                ui.InitRallySendArmy(rss, time, WorldMarchEnum.PVERally, 0);
            }
            else
            {
                ui.InitRallySendArmy(rss, time, WorldMarchEnum.CityRally, 0);
            }
            // With a single formation, that formation is shown directly instead of offering a
            // choice.
            ui.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true, false,-1);

        }
    }
    /// <summary>
    /// Receives the index of the clicked radio button. `OnRally` reads it later.
    /// </summary>
    void OnRadioBtnClick(int id)
    {
        type = id;
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
