/*
 * Reads the Building table's column keys once and offers lookups by building ID for names, icons,
 * prefab strings, tip and description values, effect IDs and info titles. Each lookup returns its
 * own fallback when the ID has no row: "null" for text fields, "0" for info titles, -1 for tip,
 * description and unlock or update effects, and 0 for deconstruct and click effect. Some getters
 * cast the cell to int and others parse its text.
 */
using UnityEngine;
public class ExlField_Building
{
    public static readonly int BuildingID;
    public static readonly int BuildingName;
    public static readonly int Upgrade;
    public static readonly int UnlockLv;
    public static readonly int BuildingNum;
    public static readonly int Deconstruct;
    public static readonly int InfoTitle_1;
    public static readonly int InfoTitle_2;
    public static readonly int InfoTitle_3;
    public static readonly int Res_1;
    public static readonly int Res_2;
    public static readonly int Res_3;
    public static readonly int InfoIf_1;
    public static readonly int InfoIf_2;
    public static readonly int InfoIf_3;
    public static readonly int Description;
    public static readonly int Tip;
    public static readonly int Place;
    public static readonly int Prefabs;
    public static readonly int BuildingTip;
    public static readonly int BuildingIcon;
    public static readonly int UnlockEffectId;
    public static readonly int UpdateEffectId;
    public static readonly int ClickMusic;
    public static readonly int LevelMusic;
    public static readonly int ClickEffectId;
    public static readonly int music;

    /// <summary>
    /// Runs once on first access; if ExlDataMgr.Building is null then, every key stays 0.
    /// </summary>
    static ExlField_Building()
    {
        ExlData temp = ExlDataMgr.Building;
        if (temp != null)
        {
            temp.GetFieldByName("BuildingID", out BuildingID);
            temp.GetFieldByName("BuildingName", out BuildingName);
    		temp.GetFieldByName("Upgrade", out Upgrade);
     		temp.GetFieldByName("UnlockLv", out UnlockLv);
      		temp.GetFieldByName("BuildingNum", out BuildingNum);
   		    temp.GetFieldByName("Deconstruct", out Deconstruct);
   		    temp.GetFieldByName("InfoTitle_1", out InfoTitle_1);
   		    temp.GetFieldByName("InfoTitle_2", out InfoTitle_2);
   		    temp.GetFieldByName("InfoTitle_3", out InfoTitle_3);
   		    temp.GetFieldByName("Res_1", out Res_1);
   		    temp.GetFieldByName("Res_2", out Res_2);
   		    temp.GetFieldByName("Res_3", out Res_3);
   		    temp.GetFieldByName("InfoIf_1", out InfoIf_1);
   		    temp.GetFieldByName("InfoIf_2", out InfoIf_2);
   		    temp.GetFieldByName("InfoIf_3", out InfoIf_3);
   		    temp.GetFieldByName("Description", out Description);
    		temp.GetFieldByName("Tip", out Tip);
    		temp.GetFieldByName("Place", out Place);
    		temp.GetFieldByName("Prefabs", out Prefabs);
            temp.GetFieldByName("BuildingTip", out BuildingTip);
            temp.GetFieldByName("BuildingIcon", out BuildingIcon);
            // The fields ending in Id come from columns without that suffix (UnlockEffect,
            // UpdateEffect, ClickEffect), and music comes from the column Music.
            temp.GetFieldByName("UnlockEffect", out UnlockEffectId);
            temp.GetFieldByName("UpdateEffect", out UpdateEffectId);
            temp.GetFieldByName("ClickMusic", out ClickMusic);
            temp.GetFieldByName("LevelMusic", out LevelMusic);
            
            temp.GetFieldByName("ClickEffect", out ClickEffectId);
            temp.GetFieldByName("Music", out music);
        }
    }
    /// <summary>
    /// Returns the BuildingIcon cell as raw text, or the string "null" when the ID has no row.
    /// </summary>
    public static string GetBuildingIcon(int index)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(index);
        if (temp != null)
        {
            return temp.GetRowField(BuildingIcon).ToString();
        }
        return "null";
    }
    /// <summary>
    /// Casts the Deconstruct cell directly to int; a missing row gives 0.
    /// </summary>
    public static int GetBuildingDeconstruct(int index)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(index);
        if (temp != null)
        {
            return (int)temp.GetRowField(Deconstruct);
        }
        return 0;
    }
    public static string GetBuildingName(int index)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(index);
        if (temp != null)
        {
            return ExlDataMgr.GetTranslation(temp.GetRowField(BuildingName).ToString());
        }
        return "null";
    }
    /// <summary>
    /// Tip and Description are returned as ints, not translated text, with -1 for a missing row.
    /// </summary>
    public static int GetBuildingTip(int index)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(index);
        if (temp != null)
        {
            return (int)temp.GetRowField(Tip);
        }
        return -1;
    }

    public static int GetBuildingDescription(int index)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(index);
        if (temp != null)
        {
            return (int)temp.GetRowField(Description);
        }
        return -1;
    }

    /// <summary>
    /// Returns the Prefabs cell untranslated, or "null" when the ID has no row.
    /// </summary>
    public static string GetBuildingPrefabsStr(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null)
        {
            return temp.GetRowField(Prefabs).ToString();
        }
        return "null";
    }

    /// <summary>
    /// Parses the cell's text, so any cell whose text is a whole number works; non-numeric text
    /// throws, and a missing row gives -1.
    /// </summary>
    public static int GetBuildingUnlockEffectId(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null) {
            return int.Parse(temp.GetRowField(UnlockEffectId).ToString());
        }
        return -1;
    }

    public static int GetBuildingUpdateEffectId(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null) {
            return int.Parse(temp.GetRowField(UpdateEffectId).ToString());
        }
        return -1;
    }

    /// <summary>
    /// The three info title getters translate the matching InfoTitle cell and return the string "0"
    /// when the building ID has no row.
    /// </summary>
    public static string GetInfoTitle1(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null) {
            return ExlDataMgr.GetTranslation(temp.GetRowField(InfoTitle_1).ToString());
        }
        return "0";

    }

    public static string GetInfoTitle2(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null) {
            return ExlDataMgr.GetTranslation(temp.GetRowField(InfoTitle_2).ToString());
        }
       
        return "0";
    }

    public static string GetInfoTitle3(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null) {
            return ExlDataMgr.GetTranslation(temp.GetRowField(InfoTitle_3).ToString());
        }
        return "0";
    }

    /// <summary>
    /// Parses the ClickEffect cell's text; a missing row gives 0, not -1.
    /// </summary>
    public static int GetClickEffectId(int buildId)
    {
        ExlRow temp = ExlDataMgr.Building.GetRowById(buildId);
        if (temp != null) {
            return int.Parse(temp.GetRowField(ClickEffectId).ToString());
        }
        return 0;
    }
}
