/// <summary>
/// BACK is the only member, implicitly zero and so also the default.
/// </summary>
public enum AllianceButtonState
{
	BACK
}
