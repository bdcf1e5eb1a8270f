/// <summary>
/// Resolves the column indices of the More table and looks up a row's translated name, icon, music
/// and show type by row ID. Each getter fetches the row again with GetRowById. The string getters
/// return the literal "null" when the row is missing.
/// </summary>
public class ExlField_More
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Icon;
    public static readonly int Music;
    public static readonly int Sort;

	public static readonly int ShowType;

    static ExlField_More()
    {
        ExlData d = ExlDataMgr.More;
        if (d != null)
        {
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("Name", out Name);
            d.GetFieldByName("Icon", out Icon);
            // Music takes the index of the column named "Musci", so that string must match the
            // table header exactly.
            d.GetFieldByName("Musci", out Music);
            d.GetFieldByName("Sort", out Sort);
			d.GetFieldByName("ShowType", out ShowType);
        }
    }

    /// <summary>
    /// 通过ID 获取该当前的Name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string GetName(int name)
    {
        // The argument is used as the row ID despite being called name.
        ExlRow r = ExlDataMgr.More.GetRowById(name);
        if (r != null)
        {
            // Name is a translation key and is returned translated; Icon and Music below are
            // returned as stored.
            return ExlDataMgr.GetTranslation(r.GetRowField(Name).ToString());
        }
        return "null";
    }

    public static string GetIcon(int icon)
    {
        ExlRow r = ExlDataMgr.More.GetRowById(icon);
        if (r != null)
        {
            return r.GetRowField(Icon).ToString();
        }
        return "null";
    }

    public static string GetMusic(int music)
    {
        ExlRow r = ExlDataMgr.More.GetRowById(music);
        if (r != null)
        {
            return r.GetRowField(Music).ToString();
        }
        return "null";
    }

    public static int GetShowType(int music)
    {
		ExlRow r = ExlDataMgr.More.GetRowById(music);
        if (r != null)
        {
			return (int)r.GetRowField(ShowType);
        }
		// Without a row, the show type falls back to 1, not 0.
		return 1;
    }
}
