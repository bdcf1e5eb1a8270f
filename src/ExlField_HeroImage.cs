/*
 * Resolves the six column handles of the HeroImage table once, on first use of the class, for
 * other code to pass to GetRowField. If the table is null at that point, all six handles stay 0.
 */
using UnityEngine;

public class ExlField_HeroImage {    
	public static readonly int HeroImageID;
	public static readonly int HeadRes;
	public static readonly int BodyRes;
	public static readonly int HeroName;
	public static readonly int LocalPosition_1;
	public static readonly int LocalPosition_2;
	public ExlField_HeroImage () {}
	
	static ExlField_HeroImage () {
		ExlData data = ExlDataMgr.HeroImage;
		if (data != null) {
			data.GetFieldByName ("HeroImageID", out HeroImageID);
			data.GetFieldByName ("HeadRes", out HeadRes);
			data.GetFieldByName ("BodyRes", out BodyRes);
			data.GetFieldByName ("HeroName", out HeroName);
			data.GetFieldByName ("LocalPosition_1", out LocalPosition_1);
			data.GetFieldByName ("LocalPosition_2", out LocalPosition_2);
		}
	}
}
