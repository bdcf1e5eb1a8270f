/*
 * Stores key/value pairs in its own _dict field, which ContainsKey, Count, the indexer and
 * ToString use in place of the inherited dictionary storage, and writes them as a JSON-style
 * object whose keys and string values have backslashes and double quotes escaped.
 */
using System.Collections.Generic;
using System.Text;

public class JSONObject : Dictionary<string, object>
{
	public Dictionary<string, object> _dict = new Dictionary<string, object>();
	public JSONObject() 
	{
		
	}
		
	new public bool ContainsKey(string name)
	{
		return _dict.ContainsKey(name);
	}
	new public int Count
	{
		get
		{
			return _dict.Count;
		}
	}
	private static string Escape(string s)
	{
		return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
	}
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		foreach(KeyValuePair<string, object> kv in _dict)
		{
			if (kv.Value is JSONObject)
			{
				sb.Append(string.Format("\"{0}\":{1},",Escape(kv.Key),((JSONObject)kv.Value).ToString()));
			}
			else if (kv.Value is JSONArray)
			{
				sb.Append(string.Format("\"{0}\":{1},",Escape(kv.Key),((JSONArray)kv.Value).ToString()));
			}
			else if (kv.Value is string)
			{
				sb.Append(string.Format("\"{0}\":\"{1}\",",Escape(kv.Key),Escape((string)kv.Value)));
			}
			else
			{
				// Values other than objects, arrays and strings, such as numbers or a stored null,
				// come out as empty quoted strings.
				sb.Append(string.Format("\"{0}\":\"{1}\",",Escape(kv.Key),string.Empty));
			}
		}
		if (sb.Length > 1)
		{
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("}");
		return sb.ToString();
	}
	new public object this[string key]
    {
        get
        {
            if (_dict.ContainsKey(key))
            {
                return _dict[key];
            }
            return null;
        }
        set
        {
			// Null or empty keys are ignored; a null value removes an existing key but is stored
			// as-is for a new key.
			if (!string.IsNullOrEmpty(key))
			{
				if (_dict.ContainsKey(key))
				{
					if (value == null)
					{
						_dict.Remove(key);
					}
					else
					{
						_dict[key] = value;
					}
				}
				else
				{
					_dict.Add(key, value);
				}
			}
        }
    }
}
