// Replaces NGUI's NGUIText: only the text alignment is used.
public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified
	}
}
