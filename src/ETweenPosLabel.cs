/// <summary>
/// Tween position labels count from zero: None, To, PlayContext, then Back at three.
/// </summary>
public enum ETweenPosLabel
{
	None,
	To,
	PlayContext,
	Back
}
