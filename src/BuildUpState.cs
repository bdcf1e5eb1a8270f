/// <summary>
/// The single member ENotIdleToOpenQueneTime is fixed at 3; no member is zero.
/// </summary>
public enum BuildUpState
{
	ENotIdleToOpenQueneTime = 3
}
