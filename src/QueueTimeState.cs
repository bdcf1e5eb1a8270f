/// <summary>
/// QUEUE_SPEED_UP is 0 and the default; QUEUE_HELP_FRIEND is 1.
/// </summary>
public enum QueueTimeState
{
	QUEUE_SPEED_UP,
	QUEUE_HELP_FRIEND
}
