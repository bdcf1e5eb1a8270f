/*
 * Edit popup for one wanted-pirate slot: the player scrolls a left list to pick a pirate type and
 * a right list to pick a level, and Close sends the choice to the server. InitPirateFindEditUI
 * must be called after the popup is created. It fills the right list with the levels valid for the
 * current type and centers both lists. When the left list finishes centering, InitType rebuilds
 * the level list for the new type. The chosen level is tracked both by polling the scroll offset
 * every frame and by the right list's finish callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class PirateFindEditUI : ComponentBase 
{
    public UISprite Nember;
    public UILabel Title;
    public UICenterOnChild LeftTable;
    public UICenterOnChild RightTable;
    public UIWrapContent Right;
    public GameObject[] Lefts;

    private GameObject FindPirateLvPrefab;
    private GameObject RightCenterObj;
    private int FormationID;
    private int PirateType = 1;
    private int PirateLV = 5;
    private float LastY;
    private float CurrentY;
    /// <summary>
    /// Level rows currently under RightTable; InitPirateFindEditUI2 rebuilds it, and the
    /// scroll-matching code reads it to find the centered level.
    /// </summary>
    private List<PirateFindLv> LvList = new List<PirateFindLv>();
    private Color Blue = new Color(94f/255f, 131f/255f, 141f/255f);

    void Awake()
    {
        FindPirateLvPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindLv", false, true, true);
        for (int i = 0; i < Lefts.Length; i++)
        {
           // Entry i is labeled with the world name of pirate id i*21+10, one id from each block
           // of 21. For example, entry 2 uses id 52.
           Lefts[i].GetComponentInChildren<UILabel>().text = ExlField_PirateData.GetPirateWorldName((i) * 21 + 10);
        }

        if (Game.AndroidBackBtnMgr != null)
        {
            // Back acts as Cancle; the matching PopUI is in OnDisable.
            Game.AndroidBackBtnMgr.PushUI(this, Cancle);
        }
    }

    void Update()
    {
        InitLevelInUpdate();
    }

    void OnEnable()
    {
        LeftTable.onFinished += InitType;
        RightTable.onFinished += InitLevel;
    }

    void OnDisable()
    {
        LeftTable.onFinished -= InitType;
        RightTable.onFinished -= InitLevel;
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    private void InitType()
    {
        // With nothing centered the type falls back to 1. Otherwise it is the 1-based position in
        // Lefts of the centered entry, matched by name, so duplicate names resolve to the last
        // match.
        PirateType = 1;
        if (LeftTable.centeredObject != null)
        {
            for (int i = 0; i < Lefts.Length; i++)
            {
                if (Lefts[i].name == LeftTable.centeredObject.name)
                {
                    PirateType = i + 1;
                }
            }
        }
        // Rebuilding with the current PirateLV keeps that level centered if it is valid for the
        // new type.
        InitPirateFindEditUI2(PirateLV);
    }

    private void InitLevelInUpdate()
    {
        // Rows are rescanned only in frames where the scroll parent's y has changed since the
        // previous frame.
        LastY = CurrentY;
        CurrentY = RightTable.transform.parent.localPosition.y;
        if (LastY != CurrentY)
        {
            for (int i = 0; i < LvList.Count; i++)
            {
                // A row counts as centered when its y plus the scroll offset lies within 25 units
                // of zero, half the 50-unit row spacing. For example, a row at -150 with offset
                // 160 gives 10 and is picked.
                float f = LvList[i].transform.localPosition.y + CurrentY;
                if (f > -25 && f < 25)
                {
                    PirateLV = LvList[i].Level;
                }
            }
        }
    }

    private void InitLevel()
    {
        if (RightTable.centeredObject != null)
        {
            // Uses the row chosen by the centering component, which is expected to carry a
            // PirateFindLv.
            PirateLV = RightTable.centeredObject.GetComponent<PirateFindLv>().Level;
        }
        else
        {
            for (int i = 0; i < LvList.Count; i++)
            {
                // With no centered object, any row within 25 units of the stored offset sets the
                // level, and the last such row wins.
                float f = LvList[i].transform.localPosition.y - CurrentY;
                if (f > -25 && f < 25)
                {
                    PirateLV = LvList[i].Level;
                }
            }
        }
    }

    public void InitPirateFindEditUI(int formationid, int PirateType, int Piratelv)
    {
        // formationid is a 1-based slot number, used both in the badge sprite name and as an
        // offset into the text ids.
        Nember.spriteName = "TY-biandui_"+formationid;
        Title.text = ExlDataMgr.GetText(2000225 + formationid);
        FormationID = formationid;
        this.PirateType = PirateType;
        PirateLV = Piratelv;
        InitPirateFindEditUI2(Piratelv);
        SetSenter();
    }

    void SetSenter()
    {
        // PirateType is 1-based, so it must lie between 1 and Lefts.Length.
        LeftTable.CenterOn(Lefts[PirateType - 1].transform);
        if (RightCenterObj != null)
        {
            RightTable.CenterOn(RightCenterObj.transform);
        }
    }

    private void InitPirateFindEditUI2(int Piratelv = 0)
    {
        // This local shadows the field. The field is set through this. so that SetSenter and the
        // centering call below can use it.
        GameObject RightCenterObj = null;
        int MinLv = ExlField_PirateRnd.GetMinLevel();
        int MaxLv = ExlField_PirateRnd.GetMaxLevel();
        int MiniLv = ExlField_WantedPirate.GetPirateMiniLv(PirateType);
        int MaxiLv = ExlField_WantedPirate.GetPirateMaxLv(PirateType);
        // The level range is the overlap of the global pirate level range and the range for this
        // type. For example, global 1..21 and type range 5..15 give 5..15. If the ranges do not
        // overlap, no rows are made.
        if (MinLv < MiniLv)
        {
            MinLv = MiniLv;
        }
        if (MaxLv > MaxiLv)
        {
            MaxLv = MaxiLv;
        }
        NGUITools.ClearChildren(RightTable.transform, false);
        LvList.Clear();
        int count = 0;
        for (int i = MinLv; i <= MaxLv; i++)
        {
            RightCenterObj = NGUITools.AddChild(RightTable.gameObject, FindPirateLvPrefab);
            RightCenterObj.name = "RightobjLV" + i ;
            // Rows are stacked downward 50 units apart, starting at 0.
            RightCenterObj.transform.localPosition = new Vector3(0, -(count * 50), 0);
            count++;
            if (i == MinLv)
            {
                this.RightCenterObj = RightCenterObj;
            }

            PirateFindLv lv = RightCenterObj.GetComponent<PirateFindLv>();
            lv.InitPirateFindLv(i);
            LvList.Add(lv);
            // The field first points at the lowest row and is replaced by the row for Piratelv
            // when that level is in range.
            if (i == Piratelv)
            {
                this.RightCenterObj = RightCenterObj;
            }
        }
        // The wrap content sorts and places the new children before centering.
        Right.SortBasedOnScrollMovement();
        Right.WrapContent();
        if (this.RightCenterObj != null)
        {
            RightTable.CenterOn(this.RightCenterObj.transform); 
        }
    }

    public void Close()
    {
        LittleLoading.Open(3F);
        // The server gets one combined id, (type - 1) * 21 + level. For example, type 3 with level
        // 5 sends 47, which reverses the split done in PirateFindUI.AddPirateFindEditUI.
        GameSendMsg.C2SPirateWantedUpdate(FormationID, (PirateType - 1) * 21 + (PirateLV));
        Destroy(this.gameObject);
    }

    public void Cancle()
    {
        // Destroys the popup without sending anything.
        Destroy(this.gameObject);
    }
}
