/// <summary>
/// Resolves the guide-step table's column indexes by name and finds steps by the guide they belong
/// to. The two finders scan rows in table order and compare the Guide column, and
/// getLastGuideDetail relies on a guide's steps sitting in consecutive rows. The other methods
/// fetch one step by its id. An unknown id gives an empty string or 0 rather than "null".
/// </summary>
public class ExlField_GuideDetail
{
	public static readonly int	ID;
	public static readonly int	Guide;
	public static readonly int	Next;
	public static readonly int	DetailType;
	public static readonly int	Title;
	public static readonly int	Text;
	public static readonly int	Param_1;
	public static readonly int	Param_2;
	public static readonly int	Point_X;
	public static readonly int	Point_Y;
	public static readonly int	Block;
	public static readonly int	Skip;
	public static readonly int	Xscale;
	public static readonly int	Yscale;
	public static readonly int	Sound;
	public static readonly int	QueueTimeType;
	public static readonly int	HalfBlackMask_X;
	public static readonly int	HalfBlackMask_Y;
	public static readonly int	TextPositionY;
	public static readonly int	EffectNum;
	public static readonly int	Delay;
	public static readonly int	StartSound;
	public static readonly int	OverSound;
	public static readonly int	BodyRes;
	public static readonly int	BottomBtnID;

	static ExlField_GuideDetail()
	{
		ExlData data = ExlDataMgr.GuideDetail;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "Guide", out  Guide );
			data.GetFieldByName ( "Next", out  Next );
			data.GetFieldByName ( "DetailType", out  DetailType );
			data.GetFieldByName ( "Title", out  Title );
			data.GetFieldByName ( "Text", out  Text );
			data.GetFieldByName ( "Param_1", out  Param_1 );
			data.GetFieldByName ( "Param_2", out  Param_2 );
			data.GetFieldByName ( "Point_X", out  Point_X );
			data.GetFieldByName ( "Point_Y", out  Point_Y );
			data.GetFieldByName ( "Block", out  Block );
			data.GetFieldByName ( "Skip", out  Skip );
			data.GetFieldByName ( "Xscale", out  Xscale );
			data.GetFieldByName ( "Yscale", out  Yscale );
			data.GetFieldByName ( "Sound", out  Sound );
			data.GetFieldByName ( "QueueTimeType", out  QueueTimeType );
			data.GetFieldByName ( "HalfBlackMask_X", out  HalfBlackMask_X );
			data.GetFieldByName ( "HalfBlackMask_Y", out  HalfBlackMask_Y );
			data.GetFieldByName ( "TextPositionY", out  TextPositionY );
			data.GetFieldByName ( "EffectNum", out  EffectNum );
			data.GetFieldByName ( "Delay", out  Delay );
			data.GetFieldByName ( "StartSound", out  StartSound );
			data.GetFieldByName ( "OverSound", out  OverSound );
			data.GetFieldByName ( "BodyRes", out  BodyRes );
			data.GetFieldByName ( "BottomBtnID", out  BottomBtnID );
		}
	}

	/// <summary>
	/// Returns the ID of the last row in the first consecutive run of rows with this Guide value.
	/// With Guide values 5,7,7,7,9,7 and IDs 50,70,71,72,90,73, id 7 sets rid to 70, 71 and 72,
	/// stops at the row with 9 and returns 72, never reaching 73. No match returns 0.
	/// </summary>
	public static int getLastGuideDetail(int id)
	{
		int rid = 0;
		ExlRow line = null;
		for (int i = 0; i < ExlDataMgr.GuideDetail.GetRowCount(); i++)
		{
			line = ExlDataMgr.GuideDetail.GetRowByIndex(i);
			if (line != null)
			{
				if ((int)line.GetRowField(Guide) == id)
				{
					rid = (int)line.GetRowField(ID);
				}
				else if (rid != 0)
				{
					return rid;
				}
			}
		}
		return rid;
	}

	/// <summary>
	/// Returns the ID of the first row whose Guide equals id, or 0 when none does.
	/// </summary>
	public static int getFristGuideDetail(int id)
	{
		int rid = 0;
		ExlRow line = null;
		for (int i = 0; i < ExlDataMgr.GuideDetail.GetRowCount(); i++)
		{
			line = ExlDataMgr.GuideDetail.GetRowByIndex(i);
			if (line != null)
			{
				if ((int)line.GetRowField(Guide) == id)
				{
					return (int)line.GetRowField(ID);
				}
			}
		}
		return rid;
	}

    /// <summary>
    /// Param_1 is returned as text; a missing row yields string.Empty.
    /// </summary>
    public static string GetBtnsByID(int id)
    {
        ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
        if (row != null)
        {
            return row.GetRowField(Param_1).ToString();
        }
        return string.Empty;
    }
    public static float GetDelay(int id)
    {
        ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
        if (row != null)
        {
            return (float)row.GetRowField(Delay);
        }
        return 0f;
    }
}
