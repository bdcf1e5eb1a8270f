/// <summary>
/// PCO_OFF is 0, the opt of a plane with no command.
/// </summary>
public enum PlaneCommandOpt
{
	PCO_OFF,
	PCO_ON
}
