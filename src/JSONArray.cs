/*
 * Keeps its items in the _list field rather than in the inherited list storage, and Count, the
 * indexer and ToString all read _list; ToString writes the items as JSON-style text and recurses
 * into nested JSONObject and JSONArray values.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class JSONArray : List<object>
{
	public List<object> _list = new List<object>();
	
	public JSONArray()
	{
		
	}
	
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("[");
		for (int i = 0; i < _list.Count; i++)
		{
			if (_list[i] is JSONObject)
			{
				sb.Append(string.Format("{0},",((JSONObject)_list[i]).ToString()));
			}
			else if (_list[i] is JSONArray)
			{
				sb.Append(string.Format("{0},",((JSONArray)_list[i]).ToString()));
			}
			else if (_list[i] is string)
			{
				sb.Append(string.Format("\"{0}\",",((string)_list[i]).Replace("\\", "\\\\").Replace("\"", "\\\"")));
			}
			else
			{
				sb.Append(string.Format("\"{0}\",",string.Empty));
			}
		}
		if (sb.Length > 1)
		{
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	new public int Count
	{
		get
		{
			return _list.Count;
		}
	}
	new public object this[int index]
    {
        get
        {
            if (index < _list.Count)
            {
                return _list[index];
            }
            return null;
        }
        set
        {
            // An index at or past the end appends instead, so setting index 5 on a two-item list
            // stores the value at index 2.
            if (index < _list.Count)
            {
                _list[index] = value;
            }
            else
			{
				_list.Add(value);
			}
        }
    }
}
