/*
 * Resolves the column handles of the ResourcesDetail table once and maps a detail id to the atlas
 * name stored in its row. The seventeen handles cover sorting layer, atlas and sprite, frame,
 * transform, size, colour, naming, looping, depth and anchor columns. GetAtlasName reads only the
 * Atlas handle, so it relies on the static constructor having resolved it from a loaded table.
 */
using System.Linq;


public class ExlField_ResourcesDetail
{
	public static readonly int ID;
	public static readonly int ResourcesId;
	public static readonly int ResourcesState;
	public static readonly int SortingLayerName;
	public static readonly int ResourcesType;
	public static readonly int Atlas;
	public static readonly int SpriteName;
	public static readonly int AllowRenderAdditive;
	public static readonly int Frame;
	public static readonly int LocalPosition;
	public static readonly int LocalRotation;
	public static readonly int Size;
	public static readonly int SetColor;
	public static readonly int NamePrefix;
	public static readonly int Loop;
	public static readonly int Depth;
	public static readonly int Anchor;
	
	/// <summary>
	/// Runs once, before the first access to any static member; with a null table every handle
	/// stays 0.
	/// </summary>
	static ExlField_ResourcesDetail()
	{
		ExlData _data = ExlDataMgr.ResourcesDetail;

		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_ResourcesDetail.ID);
			_data.GetFieldByName("ResourcesId", out ExlField_ResourcesDetail.ResourcesId);
			_data.GetFieldByName("ResourcesState", out ExlField_ResourcesDetail.ResourcesState);
			_data.GetFieldByName("SortingLayerName", out ExlField_ResourcesDetail.SortingLayerName);
			_data.GetFieldByName("ResourcesType", out ExlField_ResourcesDetail.ResourcesType);
			_data.GetFieldByName("Atlas", out ExlField_ResourcesDetail.Atlas);
			_data.GetFieldByName("SpriteName", out ExlField_ResourcesDetail.SpriteName);
			_data.GetFieldByName("AllowRenderAdditive", out ExlField_ResourcesDetail.AllowRenderAdditive);
			_data.GetFieldByName("Frame", out ExlField_ResourcesDetail.Frame);
			_data.GetFieldByName("LocalPosition", out ExlField_ResourcesDetail.LocalPosition);
			_data.GetFieldByName("LocalRotation", out ExlField_ResourcesDetail.LocalRotation);
			_data.GetFieldByName("Size", out ExlField_ResourcesDetail.Size);
			_data.GetFieldByName("SetColor", out ExlField_ResourcesDetail.SetColor);
			_data.GetFieldByName("NamePrefix", out ExlField_ResourcesDetail.NamePrefix);
			_data.GetFieldByName("Loop", out ExlField_ResourcesDetail.Loop);
			_data.GetFieldByName("Depth", out ExlField_ResourcesDetail.Depth);
			_data.GetFieldByName("Anchor", out ExlField_ResourcesDetail.Anchor);
		}
	}

	/// <summary>
	/// get the atlas name from the resources detail table, return null if the id is invalid or no row is found
	/// </summary>
	public static string GetAtlasName(int detailId)
	{
		// Ids of 0 or below are rejected before any lookup, so an unset id never reaches
		// GetRowById.
		if (detailId <= 0)
			return null;

		ExlRow row = ExlDataMgr.ResourcesDetail.GetRowById(detailId);
		if (row == null)
			return null;

		// The cell is returned through ToString, whatever type it holds, so the caller always gets
		// text for a found row.
		return row.GetRowField(Atlas).ToString();
	}
}
