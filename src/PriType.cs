/// <summary>
/// Role data key 209: when it is nonzero the player is asked before gold is spent.
/// </summary>
public enum PriType
{
	Gold = 209
}
