/// <summary>
/// Callback type taking one string and an array of award strings, returning nothing.
/// </summary>
public delegate void GMCommondDelegate(string strsz, string[] strAward);
