/*
 * Reads the Buffers table's column keys once into read-only static fields. Three lookups by row ID
 * return the translated BuffName, the translated LockInfo or the raw Res text. Each gives the
 * literal string "null" when the ID has no row. ExlField_BuffData reads BuffObject from here to
 * link its rows to this table.
 */
using UnityEngine;

public class ExlField_Buffers
{
    public static readonly int BuffID;
    public static readonly int BuffObject;
    public static readonly int Effect;
    public static readonly int EffectType;
    public static readonly int ShowColor;
    public static readonly int ShowContext;
    public static readonly int ShowContextDepth;
    public static readonly int ShowAnim;
    public static readonly int ShowContextSize;
    public static readonly int ShowIconPrefab;
    public static readonly int ShowIconAtlas;
    public static readonly int ShowIcon;
    public static readonly int ShowIconSize;
    public static readonly int ShowIconDepth;
    public static readonly int BuffName;
    public static readonly int Resource;
    public static readonly int ResourceRole;
    public static readonly int BufferPamar1;
    public static readonly int BufferPamar2;
    public static readonly int BufferPamar3;
    public static readonly int LockInfo;
    public static readonly int Res;
    public static readonly int SoundRes;

    /// <summary>
    /// The instance constructor does nothing; all state is static.
    /// </summary>
    public ExlField_Buffers()
    {

    }
    /// <summary>
    /// Runs once, before the first static member is used. If ExlDataMgr.Buffers is still null then,
    /// every key, including the BuffObject key that BuffData relies on, stays 0.
    /// </summary>
    static ExlField_Buffers()
    {
        ExlData temp = ExlDataMgr.Buffers;
        if (temp != null)
        {
            temp.GetFieldByName("BuffID", out BuffID);
            temp.GetFieldByName("BuffObject", out BuffObject);
            temp.GetFieldByName("Effect", out Effect);
            temp.GetFieldByName("EffectType", out EffectType);
            temp.GetFieldByName("ShowColor", out ShowColor);
            temp.GetFieldByName("ShowContext", out ShowContext);
            temp.GetFieldByName("ShowContextDepth", out ShowContextDepth);
            temp.GetFieldByName("ShowAnim", out ShowAnim);
            temp.GetFieldByName("ShowContextSize", out ShowContextSize);
            temp.GetFieldByName("ShowIconPrefab", out ShowIconPrefab);
            temp.GetFieldByName("ShowIconAtlas", out ShowIconAtlas);
            temp.GetFieldByName("ShowIcon", out ShowIcon);
            temp.GetFieldByName("ShowIconSize", out ShowIconSize);
            temp.GetFieldByName("ShowIconDepth", out ShowIconDepth);
            temp.GetFieldByName("BuffName", out BuffName);
            temp.GetFieldByName("Resource", out Resource);
            temp.GetFieldByName("ResourceRole", out ResourceRole);
            temp.GetFieldByName("BufferPamar1", out BufferPamar1);
            temp.GetFieldByName("BufferPamar2", out BufferPamar2);
            temp.GetFieldByName("BufferPamar3", out BufferPamar3);
            temp.GetFieldByName("LockInfo", out LockInfo);
            temp.GetFieldByName("Res", out Res);
            temp.GetFieldByName("SoundRes", out SoundRes);
        }
    }
    /// <summary>
    /// BuffName holds a translation key, so the text returned is the GetTranslation result, not the
    /// raw cell.
    /// </summary>
    public static string GetBuffName(int id)
    {
        ExlRow temp = ExlDataMgr.Buffers.GetRowById(id);
        if (temp != null)
        {
            return ExlDataMgr.GetTranslation(temp.GetRowField(BuffName).ToString());
        }
        return "null";
    }

    /// <summary>
    /// Translates the LockInfo cell in the same way as GetBuffName.
    /// </summary>
    public static string GetBuffLockInfo(int id)
    {
        ExlRow temp = ExlDataMgr.Buffers.GetRowById(id);
        if (temp != null)
        {
            return ExlDataMgr.GetTranslation(temp.GetRowField(LockInfo).ToString());
        }
        return "null";
    }
    /// <summary>
    /// Returns the Res cell untranslated; the BuffIcon name is used only for this method.
    /// </summary>
    public static string GetBuffIcon(int id)
    {
        ExlRow temp = ExlDataMgr.Buffers.GetRowById(id);
        if (temp != null)
        {
            return temp.GetRowField(Res).ToString();
        }
        return "null";
    }
}
