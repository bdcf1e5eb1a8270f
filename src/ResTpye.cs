/// <summary>
/// Planet is 0 and World is 1, in declaration order.
/// </summary>
public enum ResTpye
{
	Planet,
	World
}
