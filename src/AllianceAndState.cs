/// <summary>
/// Whether the player and the target each have an alliance, as WorldResInfo.GetAlliAnceState gives it.
/// YES_ONLYME is 1: JudgeOtherAllianceRight compares the state with 1 for that case.
/// </summary>
public enum AllianceAndState
{
	YES_BOTH,
	YES_ONLYME,
	NO_ONLYHIM,
	NO_BOTH
}
