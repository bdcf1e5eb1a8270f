public enum BuildUpState
{
	ENotIdleToOpenQueneTime
}
