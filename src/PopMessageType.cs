/// <summary>
/// GoldShortage is -10100, the same number as MessageType.NOT_ENOUGH_MONEY_1.
/// </summary>
public enum PopMessageType
{
	GoldShortage = -10100
}
