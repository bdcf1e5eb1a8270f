/// <summary>
/// NULL is 0 and the default; Mine, Alliance and Others follow as 1 to 3.
/// </summary>
public enum OccupyTypeEnum
{
	NULL,
	Mine,
	Alliance,
	Others
}
