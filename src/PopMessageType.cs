public enum PopMessageType
{
	GoldShortage
}
