/*
 * Reads the BuffData table's column keys and resolves a BuffData row ID into a translated name, a
 * translated description, its BuffID, or the BuffObject of the linked Buffers row. Missing rows
 * give an empty string or 0 instead of null. Several fields take their keys from columns with
 * different names.
 */
using UnityEngine;

public class ExlField_BuffData
{
    public static readonly int ID;
    public static readonly int BuffID;
    public static readonly int BuffPro;
    public static readonly int AttributeID;
    public static readonly int AttributeValueType;
    public static readonly int AttributeValue;
    public static readonly int RroundCount;
    public static readonly int BuffDataName;
    public static readonly int BuffDataInfo;
    static ExlField_BuffData()
    {
        ExlData temp = ExlDataMgr.BuffData;
        if (temp != null)
        {
            temp.GetFieldByName("ID", out ID);
            temp.GetFieldByName("BuffID", out BuffID);
            // Column names differ from the field names here: Pro feeds BuffPro, Class feeds
            // AttributeValueType, Arg feeds AttributeValue, Time feeds RroundCount and Info feeds
            // BuffDataInfo.
            temp.GetFieldByName("Pro", out BuffPro);
            temp.GetFieldByName("AttributeID", out AttributeID);
            temp.GetFieldByName("Class", out AttributeValueType);
            temp.GetFieldByName("Arg", out AttributeValue);
            temp.GetFieldByName("Time", out RroundCount);
            temp.GetFieldByName("BuffDataName", out BuffDataName);
            temp.GetFieldByName("Info", out BuffDataInfo);
        }
    }

    public static string GetBuffDataNameById(int id)
    {
        string nameStr = string.Empty;
        ExlRow temp = ExlDataMgr.BuffData.GetRowById(id);
        if (temp != null)
        {
            nameStr = ExlDataMgr.GetTranslation(temp.GetRowField(BuffDataName).ToString());
        }
        return nameStr;
    }

    public static int GetBuffIDById(int id)
    {
        int buffId = 0;
        ExlRow temp = ExlDataMgr.BuffData.GetRowById(id);
        if (temp != null)
        {
            // Casts the BuffID cell directly, while GetBufferObjById parses the cell's text
            // instead.
            buffId = (int)temp.GetRowField(BuffID);
        }
        return buffId;
    }

    public static string GetBuffDataDesById(int id)
    {
        string infoStr = string.Empty;
        ExlRow temp = ExlDataMgr.BuffData.GetRowById(id);
        if (temp != null)
        {
            infoStr = ExlDataMgr.GetTranslation(temp.GetRowField(BuffDataInfo).ToString());
        }
        return infoStr;
    }

    /// <summary>
    /// Follows two tables: the BuffData row gives a BuffID, and that ID picks a Buffers row whose
    /// BuffObject cell is parsed and returned. If the BuffData row is missing, buffID stays 0 and
    /// the Buffers lookup still runs with ID 0. If the Buffers row is missing too, the result is 0.
    /// </summary>
    public static int GetBufferObjById(int buffId)
    {
        int buffObj = 0;
        int buffID = 0;
        ExlRow temp = ExlDataMgr.BuffData.GetRowById(buffId);
        if (temp != null)
        {
            buffID = int.Parse(temp.GetRowField(BuffID).ToString());
        }
        ExlRow buffersTemp = ExlDataMgr.Buffers.GetRowById(buffID);

        if (buffersTemp != null)
        {
            buffObj = int.Parse(buffersTemp.GetRowField(ExlField_Buffers.BuffObject).ToString());
        }
        return buffObj;
    }
}
