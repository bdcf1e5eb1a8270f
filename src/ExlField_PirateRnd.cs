
/// <summary>
/// Column indexes for the pirate random table. Every getter looks up the row whose ID is
/// Game.PirateMgr.StrongHoldLevelForPirate, not an ID passed in.
/// </summary>
public class ExlField_PirateRnd
{
    /// <summary>
    /// Column indices resolved once by name in the static constructor; if ExlDataMgr.PirateRnd is
    /// null at that moment, they stay 0.
    /// </summary>
    public static readonly int ID;
    public static readonly int Pirate_MIN;
    public static readonly int Pirate_MAX;
    public static readonly int Pro;
    public static readonly int Pirate_Atc;

    static ExlField_PirateRnd()
    {
        ExlData d = ExlDataMgr.PirateRnd;
        if (d != null)
        {
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("Pirate_MIN", out Pirate_MIN);
            d.GetFieldByName("Pirate_MAX", out Pirate_MAX);
            d.GetFieldByName("Pro", out Pro);
            d.GetFieldByName("Pirate_Atc", out Pirate_Atc);

        }
    }

    public static int GetMaxLevel()
    {
        int maxLevel = 0;
        // The key is read on every call, so results follow changes to StrongHoldLevelForPirate
        // without any caching here.
        ExlRow tR_Table_Row = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (tR_Table_Row != null)
        {
            maxLevel = (int)tR_Table_Row.GetRowField(Pirate_MAX);
        }
        // Returns 0 when no row exists for the current level, as GetMinLevel and GetAttackLevel
        // also do.
        return maxLevel;
    }

    public static int GetMinLevel()
    {
        int minLevel = 0;
        ExlRow tR_Table_Row = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (tR_Table_Row == null) return 0;
        minLevel = (int)tR_Table_Row.GetRowField(Pirate_MIN);
        return minLevel;
    }

    public static string GetPro()
    {
        string pro = string.Empty;
        ExlRow tR_Table_Row = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (tR_Table_Row == null) return string.Empty;
        // Pro is returned in its text form, not parsed into a number; string.Empty signals a
        // missing row.
        pro = tR_Table_Row.GetRowField(Pro).ToString();
        return pro;
    }

    public static int GetAttackLevel()
    {
        int attackLevel = 0;
        ExlRow tR_Table_Row = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (tR_Table_Row == null) return 0;
        // Pirate_Atc gives the attack level for the current stronghold level.
        attackLevel = (int)tR_Table_Row.GetRowField(Pirate_Atc);
        return attackLevel;
    }
}
