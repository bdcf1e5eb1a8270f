/// <summary>
/// Five members, FAST as 0 through BLINK as 4.
/// </summary>
public enum WorldLightEffectSpeed
{
	FAST,
	MIDDLE,
	SLOW,
	VERY_SLOW,
	BLINK
}
