/*
 * Reads, edits and writes a flat key=value text file held in keyAndValue; on load, lines that are
 * empty or start with # are skipped.
 */
using System.Collections.Generic;
using System.IO;

public class Properties
{
	private const string DOT = "=";
	
	private const string IGNORE = "#";
	
	public Dictionary<string, string> keyAndValue = new Dictionary<string, string> ();
	
	private string mPath = string.Empty;
	
	public Properties ()
	{
	}
	
	public Properties (string path)
	{
		// A missing file gives empty settings, which Output writes to that path.
		this.mPath = path;
		if (!File.Exists (path)) {
			return;
		}
		StreamReader streamReader = new StreamReader (path);
		string line = null;
		while ((line = streamReader.ReadLine()) != null) {
			if (!string.IsNullOrEmpty (line) && !line.StartsWith (Properties.IGNORE)) {
				// Splits at the first "=", so "a=b=c" gives key "a" and value "b=c"; a non-comment
				// line with no "=" makes Substring throw. A repeated key keeps its last value.
				int index = line.IndexOf (Properties.DOT);
				string key = line.Substring (0, index);
				string value = line.Substring (index + 1);
				if (this.keyAndValue.ContainsKey (key)) {
					this.keyAndValue [key] = value;
				} else {
					this.keyAndValue.Add (key, value);
				}
			}
		}
		streamReader.Dispose ();
	}
	
	public bool HasString (string key)
	{
		return this.keyAndValue.ContainsKey (key);
	}
	
	public string GetString (string key)
	{
		if (this.keyAndValue.ContainsKey (key)) {
			// A backslash followed by n in a stored value becomes a real line break; a missing key
			// gives an empty string.
			return this.keyAndValue [key].Replace (@"\n", "\n");
		}
		return string.Empty;
	}
	
	public void SetString (string key, string value)
	{
		if (this.keyAndValue.ContainsKey (key)) {
			this.keyAndValue [key] = value;
		} else {
			this.keyAndValue.Add (key, value);
		}
	}

	public void Output ()
	{
		// Rewrites the whole file from the dictionary, so comments, blank lines and the original
		// line order are not kept.
		StreamWriter w = new StreamWriter (this.mPath);
		foreach (KeyValuePair<string, string> current in this.keyAndValue) {
			w.WriteLine (current.Key + Properties.DOT + current.Value);
		}
		w.Dispose ();
	}
	
	public override string ToString ()
	{
		string result = this.mPath;
		foreach (KeyValuePair<string, string> current in this.keyAndValue) {
			result += string.Format (",\n[{0}:{1}]", current.Key, current.Value);
		}
		return result;
	}
}
