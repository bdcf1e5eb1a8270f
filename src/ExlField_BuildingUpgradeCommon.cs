/*
 * Keeps column keys for whichever building upgrade table was last passed to Init, in writable
 * static fields shared by every caller. Init has to run before any key is read, and each call
 * replaces every key, so code using these fields reads them for the most recently loaded table.
 */
using UnityEngine;

public class ExlField_BuildingUpgradeCommon
{
    public static int Level;
    public static int NeedBuilding;
    public static int NeedBuildingLv;
    public static int NeedItem;
    public static int NeedItemNum;
    public static int NeedRes_1;
    public static int NeedNum_1;
    public static int NeedRes_2;
    public static int NeedNum_2;
    public static int NeedRes_3;
    public static int NeedNum_3;
    public static int Power;
    public static int OriginalTime;
    public static int Boosts_1;
    public static int BoostsNum_1;
    public static int Boosts_2;
    public static int BoostsNum_2;
    public static int Boosts_3;
    public static int BoostsNum_3;
    public static int UnlockSkill_1;
    public static int UnlockSkill_2;
    public static int UnlockSkill_3;
    public static int Num_1;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;

    /// <summary>
    /// Looks the table up by name and stores each column key. There is no null check on the result,
    /// so the named table has to exist in ExlDataMgr before this is called.
    /// </summary>
    public static void Init(string upgradeDataName)
    {
        ExlData temp = ExlDataMgr.GetDataByName(upgradeDataName);
        temp.GetFieldByName("Level", out Level);
        temp.GetFieldByName("NeedBuilding", out NeedBuilding);
        temp.GetFieldByName("NeedBuildingLv", out NeedBuildingLv);
        temp.GetFieldByName("NeedItem", out NeedItem);
        temp.GetFieldByName("NeedItemNum", out NeedItemNum);
        temp.GetFieldByName("NeedRes_1", out NeedRes_1);
        temp.GetFieldByName("NeedNum_1", out NeedNum_1);
        temp.GetFieldByName("NeedRes_2", out NeedRes_2);
        temp.GetFieldByName("NeedNum_2", out NeedNum_2);
        temp.GetFieldByName("NeedRes_3", out NeedRes_3);
        temp.GetFieldByName("NeedNum_3", out NeedNum_3);
        temp.GetFieldByName("Power", out Power);
        temp.GetFieldByName("OriginalTime", out OriginalTime);
        temp.GetFieldByName("Boosts_1", out Boosts_1);
        temp.GetFieldByName("Boosts_2", out Boosts_2);
        temp.GetFieldByName("Boosts_3", out Boosts_3);

        // BoostsNum_n comes from column Num_n. Num_1 is later read from that same column, so
        // BoostsNum_1 and Num_1 end up holding the same key.
        temp.GetFieldByName("Num_1", out BoostsNum_1);
        temp.GetFieldByName("Num_2", out BoostsNum_2);
        temp.GetFieldByName("Num_3", out BoostsNum_3);

        temp.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
        temp.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
        temp.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
        temp.GetFieldByName("Num_1", out Num_1);

        temp.GetFieldByName("Info_1", out Info_1);
        temp.GetFieldByName("Info_2", out Info_2);
        temp.GetFieldByName("Info_3", out Info_3);
    }
}
