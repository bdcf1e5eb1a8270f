/// <summary>
/// Clamps a float into [min, max], returns the mask 1 &lt;&lt; v, and ANDs v with f.
/// </summary>
public class GameMathUtil
{
	public static float VerifyNum(float v, float min, float max)
	{
		if (v < min)
		{
			v = min;
		}
		else if (v > max)
		{
			v = max;
		}
		return v;
	}

	public static int BitMoveLeft(int v)
	{
		return 1 << v;
	}

	public static int CheckBit(int v, int f)
	{
		return v & f;
	}
}
