/// <summary>
/// Land types of the WorldLand table (2 abyss, 11 open land, 12 sea) and point types (6 alliance
/// tower). Wonder and Fortress have no known number and take the next ones after 101.
/// </summary>
public static class WorldLand
{
	public const int Abyss = 2;
	public const int Dry = 11;
	public const int Sea = 12;
	public const int AllianceTower = 6;
	public const int Wonder = 102;
	public const int Fortress = 103;
}
