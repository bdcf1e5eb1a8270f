/*
 * One row in the wanted-pirate list: it works out which pirate id the slot targets, shows its
 * level, name and icon, and later shows the distance to the base the search found. Below a
 * configured CVBase level the id comes from the recommended quest or a default table. Above it,
 * the id comes from the player's wanted list, and count records how many earlier slots target the
 * same id. PirateFindUI calls InitPirateFindItem and then RefreshUnit with the found location.
 * Holding a press for over half a second without the row moving opens the edit popup, and
 * GoToPirate moves the world view to the base.
 */
using System;
using UnityEngine;

public class PirateFindItem : MonoBehaviour 
{
    public UISprite Numspr;
    public UITexture PirateIcon;
    public UILabel Lv;
    public UILabel Title;
    public UILabel Dis;

    [HideInInspector]
    public int Index;
    [HideInInspector]
    public int PirateFindId;
    [HideInInspector]
    public int FindPirateLevel;
    [HideInInspector]
    public int num;
    [HideInInspector]
    public int count;

    private WorldUnit unit;
    private bool StartCount;
    private float CountDown; 
    private int CVBaseLv;
    private float y;
    private int DisNum;
    private PirateFindUI FindUI;

    void OnEnable()
    {
        StartCount = false;
        CountDown = 0;
    }

    public void InitPirateFindItem(PirateFindUI findui, int numcount)
    {
        // All public results are cleared first because PirateFindUI reuses items, and a stale
        // PirateFindId would skip the fallback below.
        count = 0;
        Index = 0;
        PirateFindId = 0;
        FindPirateLevel = 0;
        num = 0;
        FindUI = findui;
		Index = numcount;
        Numspr.gameObject.SetActive(false);
        CVBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase); 
        Dis.text = string.Empty;
        if (CVBaseLv < int.Parse(ExlField_GameConfig.GetArg1(109)))
        {
            // Only the first slot follows the recommended quest, and only for quest types 1020 and
            // 1026, whose Arg1 holds the pirate id.
            if ((AjustQuest.Instance != null) && (numcount == 0))
            {
                GameDebug.Log("取任务ID", "MyDebug=");
                ExlRow Line = ExlDataMgr.EmpireQuest.GetRowById(AjustQuest.Instance.RecommonedID);
                if (Line != null)
                {
                    int questType = (int)Line.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
                    if (questType == 1020)
                    {
                        PirateFindId = int.Parse(Line.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
                    }
                    if (questType == 1026)
                    {
                        PirateFindId = int.Parse(Line.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
                    }
                }
            }
            // Any slot still without an id takes the default id for its 1-based position.
            if (PirateFindId == 0)
            {
                PirateFindId = ExlField_WantedByDefault.GetPirateID(Index + 1);
            }
        }
        else
        {
            if (Game.PirateMgr.WantedPirate.Count > Index)
            {
                PirateFindId = Game.PirateMgr.GetPirateIdByKey(Index + 1);
                // count is how many earlier slots hold the same id. For example, wanted ids 43,
                // 43, 43 give counts 0, 1 and 2 to slots 0, 1 and 2.
                for (int i = 0; i < Index; i++)
                {
                   if (Game.PirateMgr.GetPirateIdByKey(i+1) == PirateFindId)
                   {
                       count++;
                   }
                }
            }
            else
            {
                PirateFindId = ExlField_WantedPirate.GetPirateMiniLv(1); 
            }
        }
        
        ExlRow Line1 = ExlDataMgr.PirateData.GetRowById(PirateFindId);
        if (Line1 != null)
        {
            // The id splits into a level from 1 to 21 and a zero-based block. For example, id 43
            // gives level 1 and num 2, while id 42 gives 42 % 21 = 0, which maps to level 21, with
            // num 1.
            FindPirateLevel = PirateFindId % 21;
            if (FindPirateLevel == 0)
            {
                FindPirateLevel = 21;
            }
            num = (PirateFindId - 1) / 21;
            Lv.text = ExlDataMgr.GetText(2147)+ FindPirateLevel;
            Title.text = ExlDataMgr.GetTranslation(Line1.GetRowField(ExlField_PirateData.SceneShow).ToString());

            PirateIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_WorldBuilding.GetPirateRes(FindPirateLevel, num),true,true,true);
            PirateIcon.MakePixelPerfect();
        }
    }

    public void RefreshUnit(WorldUnit newunit)
    {
        unit = newunit;
        // A non-null unit's coordinates are also copied into the guide manager's pirate position.
        if (UIGuideMgr.Instance != null && newunit != null)
        {
            #region 通缉增加限位
            UIGuideMgr.Instance.PirateUnit.x = newunit.x;
            UIGuideMgr.Instance.PirateUnit.y = newunit.y;
            #endregion
        }
        if (unit != null)
        {
            // Distance text appears only for a unit with positive coordinates; otherwise Dis stays
            // empty, as set in InitPirateFindItem.
            if (unit.x > 0 && unit.y > 0)
            {
                // The player's position is converted from land to unit coordinates before the
                // distance is measured.
                WorldUnit CurPos =  World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x,
                    Singleton<Game>.Instance.ClientRoleInfo.point.y);
                DisNum = World.GetDistance(unit.x, unit.y, CurPos.x, CurPos.y); 
                Dis.text = ExlDataMgr.GetText(2000231) + DisNum ;
            }
        }
    }

    void Update()
    {
        if (StartCount)
        {
            // A press is cancelled if the row's world y changes, so dragging the scroll list does
            // not open the editor.
            if (y != transform.position.y)
            {
                StartCount = false;
                CountDown = 0;
                return;
            }
            CountDown += RealTime.deltaTime;
            // Time is counted with RealTime. After 0.5 s held still, the edit popup opens once and
            // the press state resets.
            if (CountDown>0.5)
            {
                EditPirateTarget();
                StartCount = false;
                CountDown = 0;
            }
        }
    }

    public void ClickDown()
	{
        // Below CVBase level 8, presses are ignored and the slot cannot be edited.
        if (CVBaseLv < 8)
        {
            return;
        }
        StartCount = true;
        y = transform.position.y;
	}

    public void GoToPirate()
    {
        StartCount = false;
        CountDown = 0;
        Game.C2CGuide();
        // Outside the world scene it only closes the panels and switches scene, without moving to
        // the base.
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OnSceneChange(null, true);
            return;
        }

        WorldUIMain.Instance.CloseAllUIPanel();
        // A zero coordinate is treated as no base found.
        if (unit == null || unit.x == 0 || unit.y == 0)
        {
            GameDebug.Log("没有找到通缉的海盗基地", "MyDebug=");
            return;
        }

        WorldUnit CurPos =  new WorldUnit();
		CurPos.x = World.Instance.GetCurrentUnitX();
		CurPos.y = World.Instance.GetCurrentUnitY();
		int sqrt = World.GetDistance(unit.x, unit.y, CurPos.x, CurPos.y);

		// Move speed is distance / 20, clamped to 0.5..1. For example, distance 6 gives 0.3,
		// raised to 0.5, and distance 30 gives 1.5, lowered to 1. SetSendToGetRes is called only
		// when the distance is 20 or less.
		float MoveSpeed = sqrt / 20f;
        if (MoveSpeed < 0.5f)
            MoveSpeed = 0.5f;
        if (MoveSpeed > 1f)
            MoveSpeed = 1F;
        else
        {
            World.Instance.SetSendToGetRes();   
        }

        World.Instance.GotoPositionByUnit(unit.x, unit.y, true, false, MoveSpeed); 
        World.Instance.ShowEffectWhenMoveEnd(unit); 
    }

    private WorldUnit GetMoveStartPoint(int startx, int starty, int endx, int endy)
    {
        WorldUnit unit = new WorldUnit();
        float len = 1000 / Mathf.Sqrt((float)(startx - endx) * (float)(startx - endx) + (starty - endy) * (starty - endy));
        unit.x = (int)(startx + (endx - startx) * len);
        unit.y = (int)(starty + (endy - starty) * len);
        return unit;
    }

    private void EditPirateTarget()
    {    
        // FindUI is set in InitPirateFindItem, and Index tells the window which slot to edit.
        if (FindUI != null)
        {
            FindUI.AddPirateFindEditUI(Index);
        }
    }

}
