/// <summary>
/// Ship types 1 to 15, named by their number.
/// </summary>
public enum ComponentData
{
	SHIPTYPE1 = 1,
	SHIPTYPE2 = 2,
	SHIPTYPE3 = 3,
	SHIPTYPE4 = 4,
	SHIPTYPE5 = 5,
	SHIPTYPE6 = 6,
	SHIPTYPE7 = 7,
	SHIPTYPE8 = 8,
	SHIPTYPE9 = 9,
	SHIPTYPE10 = 10,
	SHIPTYPE11 = 11,
	SHIPTYPE12 = 12,
	SHIPTYPE13 = 13,
	SHIPTYPE14 = 14,
	SHIPTYPE15 = 15
}
