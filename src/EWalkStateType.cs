/// <summary>
/// Walk states: moving is one and standing is two; zero names neither state.
/// </summary>
public enum EWalkStateType
{
	EMOVE = 1,
	ESTAND
}
