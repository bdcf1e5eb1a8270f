/*
 * Matches an angle against rows of the Direction table whose FromAngle to ToAngle range contains
 * it, both ends inclusive. GetRotation reports whether the first such row has Rotation 1.
 * GetAnimationRes also filters rows by ResType and by a hero id or id range in CVLimit. It then
 * picks a resource column by animation type, and hands PVE requests and Xingjun marching to
 * ExlField_MarchAnimation.
 */
using System;
using UnityEngine;

public class ExlField_Direction
{
	public static readonly int ID;
	public static readonly int ResType;
	public static readonly int CVLimit;
	public static readonly int FromAngle;
	public static readonly int ToAngle;
	public static readonly int Rotation;
	public static readonly int Res_XJ;
	public static readonly int Res_YS;
	public static readonly int Res_ZC;
	public static readonly int Res_JJ;

	static ExlField_Direction()
	{
		ExlData _data = ExlDataMgr.Direction;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("ID" , out ID);
			_data.GetFieldByName("ResType" , out ResType);
			_data.GetFieldByName("CVLimit" , out CVLimit);
			_data.GetFieldByName("FromAngle" , out FromAngle);
			_data.GetFieldByName("ToAngle" , out ToAngle);
			_data.GetFieldByName("Rotation" , out Rotation);
			_data.GetFieldByName("Res_XJ" , out Res_XJ);
			_data.GetFieldByName("Res_YS" , out Res_YS);
			_data.GetFieldByName("Res_ZC" , out Res_ZC);
			_data.GetFieldByName("Res_JJ" , out Res_JJ);
		 }
	}
	/// <summary>
	/// 是否翻转动画
	/// </summary>
	public static bool GetRotation(float angle)
	{
		for (int i = 0; i <= ExlDataMgr.Direction.GetRowCount(); i++)
		{
			ExlRow temp = ExlDataMgr.Direction.GetRowByIndex(i);
			
			// The first row whose range covers the angle decides the result, even if later rows
			// also cover it. Only Rotation 1 gives true.
			if (temp != null && (float)temp.GetRowField(FromAngle) <= angle
			    && (float)temp.GetRowField(ToAngle) >= angle)
			{
				int roation = (int)temp.GetRowField(Rotation);
				if (roation == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		return false;
	}
	public static string GetAnimationRes(float angle, WorldAnimationEnum type = WorldAnimationEnum.Xingjun, int HeroID = 10001,bool PVE = false)
	{
		GameDebug.Log("HeroID" + HeroID + " type" + type, "MyDebug=");
		string str = string.Empty;
		string strCV = string.Empty;
		// With PVE set, the table is never scanned and the result comes straight from
		// ExlField_MarchAnimation.
		if(PVE)
		{
			str = ExlField_MarchAnimation.GetAnimationRes(angle,HeroID);
			return str;
		}
		for (int i = 0; i <= ExlDataMgr.Direction.GetRowCount(); i++)
		{
			ExlRow temp = ExlDataMgr.Direction.GetRowByIndex(i);
			
			if (temp != null)
			{
				if(PVE)
				{
					if ((int)temp.GetRowField(ResType) == (int)ResTpye.Planet)
					{
						continue;
					}
				}
				else
				{
					// Rows whose ResType equals ResTpye.World are skipped on this path.
					if ((int)temp.GetRowField(ResType) == (int)ResTpye.World)
					{
						continue;
					}
				}
				
				strCV = temp.GetRowField(CVLimit).ToString();
				// CVLimit holds one hero id or an inclusive range "low,high". For example,
				// "10001,10005" accepts HeroID 10003, while "10001" accepts only 10001. Any count
				// of parts other than two compares the first part only.
				string[] vs = strCV.Split(',');
				if (vs.Length == 2)
				{
					if (HeroID<= int.Parse(vs[1]) && HeroID >= int.Parse(vs[0]))
					{
						
					}
					else
					{
						continue;
					}
				}
				else
				{
					if (HeroID != int.Parse(vs[0]))
					{
						continue;
					}
				}
				
				
				// The first row that passes both filters and contains the angle returns at once.
				// If none does, str stays empty.
				if ((float)temp.GetRowField(FromAngle) <= angle
				    && (float)temp.GetRowField(ToAngle) >= angle)
				{
					
					// When PVE is false, Xingjun takes its resource from ExlField_MarchAnimation.
					// Yunshu, Zhencha and Jijie read Res_YS, Res_ZC and Res_JJ. Any other type
					// returns an empty string for the matching row.
					if (type == WorldAnimationEnum.Xingjun)
					{
						if(!PVE)
						{
							str = ExlField_MarchAnimation.GetAnimationRes(angle,HeroID);
						}
						else
						{
						   str = temp.GetRowField(Res_XJ).ToString();
						}
						
					}
					else if (type == WorldAnimationEnum.Yunshu)
					{
						str = temp.GetRowField(Res_YS).ToString();
					}
					else if (type == WorldAnimationEnum.Zhencha)
					{
						str = temp.GetRowField(Res_ZC).ToString();
					}
					else if (type == WorldAnimationEnum.Jijie)
					{
						str = temp.GetRowField(Res_JJ).ToString();
					}
			
					return str;
				}
			}
		}
		return str;
	}
}
