/*
 * One ship icon in the carousel: it loads the ship's texture, tints it black when the ship id is
 * not in the barrack list, and on click opens the DockSelectShipNum window for unlocked ships.
 */
using System;
using UnityEngine;

public class DockSelectShipList : MonoBehaviour
{
    public UITexture Icon;
    private bool Unlock;

    private DockSelectShip SelectShip;
    private DockFormationInfo Formationinfo;
    public int ID;
    private int GridID;
    private int Commond;
    
    DockSelectShipNum Selectshipnum;


    void Awake()
    {
        Unlock = false;
    }

    /// <summary>
    /// A non-null selectshipnum makes the item display-only, because OnClick then returns at once;
    /// DockSelectShip passes none.
    /// </summary>
    public void InitSelectShipList(ExlRow line, DockFormationInfo formationship, DockSelectShip selectship, int gridid, int commond, DockSelectShipNum selectshipnum = null)
    {
        Selectshipnum = selectshipnum;

        string image_path = line.GetRowField(ExlField_Ship.Res).ToString();
        Icon.mainTexture = GameAssetCache.LoadTexture(image_path, true, true, true);

        ID = Convert.ToInt32(line.GetRowField(ExlField_Ship.ShipId));

        GridID = gridid;
        Formationinfo = formationship;
        SelectShip = selectship;
        Commond = commond;
        SetNum();
    }

    private void SetNum()
    {
        Unlock = false;
        // Linear scan that stops at the first matching troop id; an empty barrack list leaves the
        // ship locked.
        foreach (net_pb.S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == ID)
            {
                Unlock = true; break;
            }
        }
        if (Unlock)
        {
            Icon.color = Color.white;
        }
        else
        {
            Icon.color = Color.black;
        }
    }

    void OnClick()
    {
        if (Selectshipnum != null)
        {
            return;
        }
        // A locked ship shows a message and does not open the number window.
        if (!Unlock)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120021, false);
            return;
        }
        ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockSelectShipNum");
        DockSelectShipNum panel = (DockSelectShipNum)component;
        panel.InitShipNum(Formationinfo, SelectShip, ID, GridID, Commond);
    }
}
