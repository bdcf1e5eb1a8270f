/// <summary>
/// All three enums here start at 1, so a zeroed value matches none of them.
/// </summary>
public enum EffectMode
{
	Effect_Once = 1,
	Effect_Loop,
	Effect_PingPong
}

public enum EffectMovment
{
	Effect_Rotate = 1,
	Effect_Scale,
	Effect_Position,
	Effect_MoveRotate
}

public enum EffectType
{
	Effect_Login = 1,
	/// <summary>
	/// Carrier boost ids; their numbers are not known and count on from Effect_Login.
	/// </summary>
	CarrierTroopCapacity,
	CarrierCVValuePercent
}
