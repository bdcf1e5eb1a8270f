/// <summary>
/// Building states count up from one: normal, building, upgrading, then removing at four.
/// </summary>
public enum EBuildingState
{
	ENORMAL = 1,
	EBUILDING,
	EUPGRADEING,
	EREMOVEING
}
