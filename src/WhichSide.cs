/// <summary>
/// Stored where a Fight side is kept: 1 attacker, 2 defender.
/// </summary>
public enum WhichSide
{
	Attacker = 1,
	Defender = 2
}
