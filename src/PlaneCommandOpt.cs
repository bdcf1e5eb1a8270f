/// <summary>
/// planeInfo.opt: 0 when no plane operation runs (CityTimeBt), 1 while a plane is made.
/// </summary>
public enum PlaneCommandOpt
{
	PCO_OFF = 0,
	PCO_ON = 1
}
