/// <summary>
/// Queue type of an alliance help request: 1 building, 2 research.
/// </summary>
public enum QueueType
{
	BUILD = 1
}
