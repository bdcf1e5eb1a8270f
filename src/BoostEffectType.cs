/// <summary>
/// Boost ids, named by their number.
/// </summary>
public static class BoostEffectType
{
	/// <summary>
	/// Each value repeats the number in its name, so Type_121 is 121; renaming or renumbering a
	/// constant must keep the two matched.
	/// </summary>
	public const int Type_104 = 104;
	public const int Type_121 = 121;
	public const int Type_122 = 122;
	public const int Type_123 = 123;
	public const int Type_124 = 124;
	public const int Type_125 = 125;
	public const int Type_131 = 131;
	public const int Type_132 = 132;
	public const int Type_133 = 133;
	public const int Type_134 = 134;
	public const int Type_135 = 135;
	/// <summary>
	/// Values come in runs, such as 121 to 125 and 141 to 145, with gaps between runs.
	/// </summary>
	public const int Type_141 = 141;
	public const int Type_142 = 142;
	public const int Type_143 = 143;
	public const int Type_144 = 144;
	public const int Type_145 = 145;
	public const int Type_204 = 204;
}
