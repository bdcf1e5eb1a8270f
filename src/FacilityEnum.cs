/// <summary>
/// Resource ids as the march request sends them: silver 2, wood 3, stone 4.
/// </summary>
public enum FacilityEnum
{
	Silver = 2,
	Wood = 3,
	Stone = 4
}
