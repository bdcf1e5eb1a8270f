/// <summary>
/// Message priority kinds count from None at zero up to CueTop at six.
/// </summary>
public enum EMsgPriority
{
	None,
	Notice,
	Cue,
	MessageCue,
	ErrorCueMild,
	ErrorCue,
	CueTop
}
