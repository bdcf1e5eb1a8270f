/// <summary>
/// Resolves the ID and Text columns of the Translation table. GetText returns a row's Text cell for
/// an id, or null, not an empty string, when no row has that id.
/// </summary>
public class ExlField_Translation
{
    public static readonly int ID;
    public static readonly int Text;

    static ExlField_Translation()
    {
        ExlData exlTable = ExlDataMgr.Translation;
        if (exlTable != null)
        {
            exlTable.GetFieldByName("ID", out ID);
            exlTable.GetFieldByName("Text", out Text);            
        }
    }

    static public string GetText(int id) {
        ExlRow row = ExlDataMgr.Translation.GetRowById(id);
        if (null != row) {
            return row.GetRowField(Text).ToString();
        }
        return null;             
    }
}
