/// <summary>
/// Index of Game.ChangResItemRadioButton: 0 draws the button as selected.
/// </summary>
public static class ResRadioState
{
	public const int Click_State = 0;
	public const int Normal_State = 1;
}
