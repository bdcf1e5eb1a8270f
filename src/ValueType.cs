/// <summary>
/// ValueType 0 is a flat value; other values are ten-thousandths.
/// </summary>
public enum ValueType
{
	VALUE = 0
}
