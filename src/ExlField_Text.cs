/// <summary>
/// Column indices of Text, Priority and Color, looked up once by name; they stay 0 if
/// ExlDataMgr.Text is null at that point.
/// </summary>
public class ExlField_Text
{
	public static readonly int mText;
	public static readonly int mPriority;
	public static readonly int mColor;

	static ExlField_Text()
	{
		if (ExlDataMgr.Text != null)
		{
			ExlDataMgr.Text.GetFieldByName("Text", out ExlField_Text.mText);
			ExlDataMgr.Text.GetFieldByName("Priority", out ExlField_Text.mPriority);
			ExlDataMgr.Text.GetFieldByName("Color", out ExlField_Text.mColor);
		}
	}
}
