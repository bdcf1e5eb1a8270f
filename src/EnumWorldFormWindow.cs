/// <summary>
/// World form window ids; FleetCard is 0.
/// </summary>
public static class EnumWorldFormWindow
{
	public const int FleetCard = 0;
}
