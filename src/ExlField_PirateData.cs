/*
 * Maps the pirate table's columns, including its numbered groups, and answers per-pirate lookups
 * by row ID. The static constructor fills the single indices first and then the numbered ones:
 * Cell1..Cell9 go into Cell, and DropItemN, NumN and ProN for N from 1 to 20 go into parallel
 * arrays. Getters read one row with GetRowById, translate text columns through
 * ExlDataMgr.GetTranslation, and fall back to string.Empty or 0 when the row is missing.
 * GetCVTroopList turns one row into a list of S2CGridWarShip entries from net_pb.
 */
using System.Collections.Generic;
using net_pb;

public class ExlField_PirateData
{
    public static readonly int ID;
    public static readonly int Pirate_LV;
    public static readonly int SceneShow;
    public static readonly int Faction;
    public static readonly int PirateQua;
    public static readonly int PirateName;
    public static readonly int PirateHead;
    public static readonly int Description;
    public static readonly int CV_LV;
    public static readonly int CV_ID;
    public static readonly int CV_HP;
    public static readonly int CV_Command;
    public static readonly int Command;
    public static readonly int Level1;
    public static readonly int Level2;
    public static readonly int Level3;
    /// <summary>
    /// CellNum must stay declared above Cell, because static initializers run in text order. The
    /// array is sized 9 only because CellNum is already set. If the two were swapped, Cell would
    /// get length 0 and the constructor's first Cell write would throw IndexOutOfRangeException.
    /// </summary>
    public static readonly int CellNum = 9;
    public static readonly int[] Cell = new int[CellNum];           //布阵编码
    public static readonly int DropRes1;
    public static readonly int ResNum1;
    public static readonly int DropRes2;
    public static readonly int ResNum2;
    public static readonly int DropRes3;
    public static readonly int ResNum3;
    public static readonly int DropChip;

    public static readonly int ChipNum;
    public static readonly int ChipPro;

    public static readonly int DropComponent;

    public static readonly int ComponentNum;
    public static readonly int ComponentPro;

    /// <summary>
    /// DrapNum likewise precedes the three drop arrays, so each array gets 20 slots, one per
    /// numbered column group.
    /// </summary>
    public static readonly int DrapNum = 20;
    public static readonly int[] DropItem = new int[DrapNum];
    public static readonly int[] Num = new int[DrapNum];
    public static readonly int[] Pro = new int[DrapNum];

    static ExlField_PirateData()
    {
        ExlData d = ExlDataMgr.PirateData;
        if (d != null)
        {
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("Pirate_LV", out Pirate_LV);
            d.GetFieldByName("CV_LV", out CV_LV);
            d.GetFieldByName("SceneShow", out SceneShow);
            d.GetFieldByName("Faction", out Faction);
            d.GetFieldByName("PirateQua", out PirateQua);
            d.GetFieldByName("PirateName", out PirateName);
            d.GetFieldByName("PirateHead", out PirateHead);
            d.GetFieldByName("Description", out Description);
            d.GetFieldByName("CV_ID", out CV_ID);
            d.GetFieldByName("CV_HP", out CV_HP);
            d.GetFieldByName("CV_Command", out CV_Command);
            d.GetFieldByName("Command", out Command);
            d.GetFieldByName("Level1", out Level1);
            d.GetFieldByName("Level2", out Level2);
            d.GetFieldByName("Level3", out Level3);
            for (int i = 0; i < CellNum; i++)
            {
                // Cell[i] receives the index of the column "Cell{i+1}", so Cell[0] is Cell1 and
                // Cell[8] is Cell9.
                d.GetFieldByName(string.Format("Cell{0}", i + 1), out Cell[i]);
            }
            d.GetFieldByName("DropRes1", out DropRes1);
            d.GetFieldByName("ResNum1", out ResNum1);
            d.GetFieldByName("DropRes2", out DropRes2);
            d.GetFieldByName("ResNum2", out ResNum2);
            d.GetFieldByName("DropRes3", out DropRes3);
            d.GetFieldByName("ResNum3", out ResNum3);
            d.GetFieldByName("DropChip", out DropChip);
            d.GetFieldByName("ChipNum", out ChipNum);
            d.GetFieldByName("ChipPro", out ChipPro);
            d.GetFieldByName("DropComponent", out DropComponent);
            d.GetFieldByName("ComponentNum", out ComponentNum);
            d.GetFieldByName("ComponentPro", out ComponentPro);
            for (int i = 0; i < DrapNum; i++)
            {
                // The three arrays are parallel: slot i of DropItem, Num and Pro all refer to
                // group i+1, so slot 0 holds DropItem1, Num1 and Pro1.
                d.GetFieldByName(string.Format("DropItem{0}", i + 1), out DropItem[i]);
                d.GetFieldByName(string.Format("Num{0}", i + 1), out Num[i]);
                d.GetFieldByName(string.Format("Pro{0}", i + 1), out Pro[i]);
            }
        }
    }

    /// <summary>
    /// 根据海盗ID获取海盗阵营
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetPirateFactionByID(int id)
    {
        ExlRow r = ExlDataMgr.PirateData.GetRowById(id);
        if (r != null)
        {
            // Faction holds a translation key, and the translated text is returned; SceneShow and
            // PirateName below are handled the same way.
            return ExlDataMgr.GetTranslation(r.GetRowField(Faction).ToString());
        }
        return string.Empty;
    }

    public static string GetPirateWorldName(int id)
    {
        ExlRow r = ExlDataMgr.PirateData.GetRowById(id);
        if (r != null)
        {
            return ExlDataMgr.GetTranslation(r.GetRowField(SceneShow).ToString());
        }
        return string.Empty;
    }

    public static string GetPirateHeadIconByID(int id)
    {
        ExlRow r = ExlDataMgr.PirateData.GetRowById(id);
        if (r != null)
        {
            // The head icon column is returned as stored, without translation.
            return r.GetRowField(PirateHead).ToString();
        }
        return string.Empty;
    }

    public static string GetPirateNameByID(int id)
    {
        ExlRow r = ExlDataMgr.PirateData.GetRowById(id);
        if (r != null)
        {
            return ExlDataMgr.GetTranslation(r.GetRowField(PirateName).ToString());
        }
        return string.Empty;
    }

    /// <summary>
    /// CV_ID, CV_LV and CV_HP are read by three near-identical getters, each of which returns 0 for
    /// a missing row.
    /// </summary>
    public static int GetCVIdByPirateId(int pirateId)
    {
		int ret = 0;
        ExlRow tR_Table_Row = ExlDataMgr.PirateData.GetRowById(pirateId);
		if (tR_Table_Row!=null)
		{
			ret = (int)tR_Table_Row.GetRowField(CV_ID);
		}
		
		return ret;
    }

    public static int GetCVLvByPirateId(int pirateId)
    {
		int ret = 0;
        ExlRow tR_Table_Row = ExlDataMgr.PirateData.GetRowById(pirateId);
		if (tR_Table_Row!=null)
		{
			ret = (int)tR_Table_Row.GetRowField(CV_LV);
		}
		
		return ret;
    }

    public static int GetCVHp(int pirateId)
    {
		int ret = 0;
        ExlRow tR_Table_Row = ExlDataMgr.PirateData.GetRowById(pirateId);
		if (tR_Table_Row!=null)
		{
			ret = (int)tR_Table_Row.GetRowField(CV_HP);
		}
		
		return ret;
    }

    public static List<S2CGridWarShip> GetCVTroopList(int pirateId)
    {
        // An empty list is returned when the pirate row is missing; otherwise the list holds
        // exactly six entries.
        List<S2CGridWarShip> list = new List<S2CGridWarShip>();
        ExlRow tR_Table_Row = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (tR_Table_Row != null)
		{
            // The loop covers gridId 4 through 9. Every entry takes its warship ID from column
            // Cell5 (Cell[4]) and its count from CV_Command, so the six entries differ only in
            // gridId.
            for (int i = 4; i < 4+6; ++i)
            {
                S2CGridWarShip troop = new S2CGridWarShip();
                troop.gridId = i;
                troop.warShipId = (int)tR_Table_Row.GetRowField(Cell[4]);//根据表格配置先写死
                troop.num = (int)tR_Table_Row.GetRowField(CV_Command);
                list.Add(troop);
            }
		}
        return list;
    }

    /// <summary>
    /// Returns the Pirate_LV column, or 0 when the row is missing.
    /// </summary>
    public static int GetLvByID(int pirateId)
    {
        int ret = 0;
        ExlRow tR_Table_Row = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (tR_Table_Row != null)
        {
            ret = (int)tR_Table_Row.GetRowField(Pirate_LV);
        }

        return ret;
    }
}
