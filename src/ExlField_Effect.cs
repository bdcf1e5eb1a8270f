/*
 * Resolves the column indices of the Effect table into static readonly fields, one per column, in
 * a static constructor that runs before the class is first used. Callers pass these indices to
 * GetRowField to read an Effect row's cells. Nothing is resolved when the table is null, so each
 * index is left at 0.
 */
using System;

public class ExlField_Effect
{
	public static readonly int ID;
	public static readonly int Type;
	public static readonly int Icon;
	public static readonly int FullScreen;
	public static readonly int AnchorGrid;
	public static readonly int Movment;
	public static readonly int Mode;
	public static readonly int Duration;
	public static readonly int Place;
	public static readonly int Size;
	public static readonly int Depth;
	public static readonly int Aspect;
	public static readonly int AnimCurve;
	public static readonly int Angle;
	public static readonly int Speed;
	public static readonly int ScaleFormor;
	public static readonly int ScaleAfter;
	public static readonly int From;
	public static readonly int To;
	public static readonly int ColorFrom;
	public static readonly int ColorTo;
	public static readonly int Breed;
	public static readonly int NextId;

	static ExlField_Effect()
	{
		ExlData _data = ExlDataMgr.Effect;
		 if(_data != null)
		 {
			// Each column name is passed exactly as written, including Movment and ScaleFormor, so
			// it must match the table header character for character.
			_data.GetFieldByName("ID" , out ID);
			_data.GetFieldByName("Type" , out Type);
			_data.GetFieldByName("Icon" , out Icon);
			_data.GetFieldByName("FullScreen" , out FullScreen);
			_data.GetFieldByName("AnchorGrid" , out AnchorGrid);
			_data.GetFieldByName("Movment" , out Movment);
			_data.GetFieldByName("Mode" , out Mode);
			_data.GetFieldByName("Duration" , out Duration);
			_data.GetFieldByName("Place" , out Place);
			_data.GetFieldByName("Size" , out Size);
			_data.GetFieldByName("Depth" , out Depth);
			_data.GetFieldByName("Aspect" , out Aspect);
			_data.GetFieldByName("AnimCurve" , out AnimCurve);
			_data.GetFieldByName("Angle" , out Angle);
			_data.GetFieldByName("Speed" , out Speed);
			_data.GetFieldByName("ScaleFormor" , out ScaleFormor);
			_data.GetFieldByName("ScaleAfter" , out ScaleAfter);
			_data.GetFieldByName("From" , out From);
			_data.GetFieldByName("To" , out To);
			_data.GetFieldByName("ColorFrom" , out ColorFrom);
			_data.GetFieldByName("ColorTo" , out ColorTo);
			_data.GetFieldByName("Breed" , out Breed);
			_data.GetFieldByName("NextId" , out NextId);
		 }
	}
}
