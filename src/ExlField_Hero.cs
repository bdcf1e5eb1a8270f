/*
 * Resolves the Hero table's column handles once, in the static constructor, and reads ReachExp
 * from the row looked up by level, so the level number serves as the row id.
 */
using UnityEngine;

public class ExlField_Hero {    
	public static readonly int Hero_lv;
	public static readonly int ReachExp;
	public static readonly int Power;
	public static readonly int SkillPoint;
	public ExlField_Hero () {}
	
	static ExlField_Hero () {
		ExlData data = ExlDataMgr.Hero;
		if (data != null) {
			data.GetFieldByName ("Hero_lv", out Hero_lv);
			data.GetFieldByName ("ReachExp", out ReachExp);
			data.GetFieldByName ("Power", out Power);
			data.GetFieldByName ("SkillPoint", out SkillPoint);
		}
	}
	
	/// <summary>
	/// Returns 0 when no row has that level as its id.
	/// </summary>
	public static int GetHeroReachExp (int level) {
		ExlRow row = ExlDataMgr.Hero.GetRowById(level);
		if (row != null) {
			return (int)row.GetRowField (ReachExp);
		}
		return 0;
	}
}
