/// <summary>
/// Rendering layer targets count from Default at zero up to TopScreenEffect at nine.
/// </summary>
public enum LayerTarget
{
	Default,
	GameCityBottom,
	GameCityCenter,
	GameCityTop,
	BattleBottom,
	BattleCenter,
	BattleTop,
	ScreenEffect,
	MyUI,
	TopScreenEffect
}
