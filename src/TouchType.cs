/// <summary>
/// Single member TASK_COMPLETE, with value 0.
/// </summary>
public enum TouchType
{
	TASK_COMPLETE
}
