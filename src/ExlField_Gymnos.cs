/// <summary>
/// Resolves the ID, hero XP modifier, modifier text and Extra column indexes of ExlDataMgr.GymnosUP
/// by name, once; they stay 0 if that table is null.
/// </summary>
public class ExlField_Gymnos 
{
    public static readonly int ID;
    public static readonly int HeroXpModifier;
    public static readonly int HeroXpModifierText;
    public static readonly int Extra;
    static ExlField_Gymnos()
	{
		ExlData data = ExlDataMgr.GymnosUP;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "HeroXpModifier", out  HeroXpModifier );
			data.GetFieldByName ( "HeroXpModifierText", out  HeroXpModifierText );
			data.GetFieldByName ( "Extra", out  Extra );
		}
	}
}
