/// <summary>
/// Boost id; its number is not known and takes 300, past the ids BoostsEnum names.
/// </summary>
public enum EBoostsBufferType
{
	Speed_HealTimeBoosts = 300
}
