/*
 * Holds one table as serialized rows. Each ExlRow is an array of boxed cell values, and
 * FieldNameList maps column names to column positions. Lookups return null for unknown names,
 * out-of-range rows or out-of-range columns. Until Init runs, GetRowById treats an id as a row
 * position. Init builds an id-to-position map from each row's first column; after that, GetRowById
 * looks ids up in the map and ContainsIndex can be used.
 */
using System.Collections.Generic;

[System.Serializable]
public class ExlData
{
    public ExlRow[] RowList;
    public List<string> FieldTypeList;
    public Dictionary<string, int> FieldNameList;
    [System.NonSerialized]
    private Dictionary<int, int> _indexList = null;

    /// <summary>
    /// Does a linear reverse search over the name map and returns the first name found for that
    /// column position, or null.
    /// </summary>
    public string GetFieldName(int field)
    {
        foreach (var pair in FieldNameList)
        {
            if (pair.Value == field)
            {
                return pair.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Casts the first row's cell at that column to int, so an empty row list or a non-int cell
    /// throws.
    /// </summary>
    public int GetFieldType(int field)
    {
        return (int)RowList[0].GetRowField(field);
    }

    public object GetField(int index, string fieldName)
    {
        int field = 0;
        if (GetFieldByName(fieldName, out field))
        {
            return GetField(index, field);
        }
        return null;
    }

    public object GetField(int id, int field)
    {

        ExlRow row = GetRowById(id);
        if (null != row)
        {
            return row.GetRowField(field);
        }
        
        return null;
    }

    /// <summary>
    /// Before Init, id 3 returns the row at position 3. After Init, id 3 returns the row whose
    /// first column holds 3, or null when no row holds it.
    /// </summary>
    public ExlRow GetRowById(int id)
    {
        if (null != _indexList)
        {
            int index = 0;
            if (_indexList.TryGetValue(id, out index))
            {
                return GetRowByIndex(index);
            }
        }
        else
        {
            return GetRowByIndex(id);
        }
        return null;
    }

    public object GetFieldByRowIndexAndFieldIndex(int rowIndex, int fieldIndex)
    {
        ExlRow row = GetRowByIndex(rowIndex);
        if (row != null)
        {
            return row.GetRowField(fieldIndex);
        }
        return null;
    }

    public ExlRow GetRowByIndex(int rowIndex)
    {
        if (rowIndex >= 0 && rowIndex < GetRowCount())
        {
            return RowList[rowIndex];
        }
        return null;
    }

    public int GetFieldCount()
    {
        return FieldNameList.Count;
    }

    public int GetRowCount()
    {
        return RowList.Length;
    }

    public bool GetFieldByName(string fieldName, out int field)
    {
        return FieldNameList.TryGetValue(fieldName, out field);
    }

    public bool ContainsIndex(int index)
    {
        return _indexList.ContainsKey(index);
    }

    //----------------
    // Tools
    //----------------
    public void Init()
    {
        if (null == _indexList)
        {
            int count = GetRowCount();
            _indexList = new Dictionary<int, int>();
            for (int i = 0; i < count; i++)
            {
                // The first column must hold a boxed int, because the unboxing cast fails
                // otherwise. Add also throws when two rows share an id.
                int id = (int)GetFieldByRowIndexAndFieldIndex(i, 0);
                _indexList.Add(id, i);
            }
        }
    }

    public ExlRow[] RowListP
    {
        get
        {
            return RowList;
        }
        set
        {
            RowList = value;
        }
    }

    public List<string> FieldTypeListP
    {
        get
        {
            return FieldTypeList;
        }
        set
        {
            FieldTypeList = value;
        }
    }

    public Dictionary<string, int> FieldNameListP
    {
        get
        {
            return FieldNameList;
        }
        set
        {
            FieldNameList = value;
        }
    }
}

[System.Serializable]
public class ExlRow
{
    public object[] FieldList;

    public object GetRowField(int index)
    {
        if (index >= 0 && index < FieldList.Length)
        {
            return FieldList[index];
        }
        return null;
    }

    public object[] FieldListP
    {
        get
        {
            return FieldList;
        }
        set
        {
            FieldList = value;
        }
    }
}
