/// <summary>
/// Name color kinds for city points, numbered 0 to 3.
/// </summary>
public static class ExlField_NameColor
{
	public const int CityPointType_RoleName = 0;
	public const int CityPointType_Alliance = 1;
	public const int CityPointType_anotherBuild = 2;
	public const int CityPointType_Pirate = 3;
}
