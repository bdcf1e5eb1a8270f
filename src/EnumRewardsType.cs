/// <summary>
/// Boost id in the Boosts columns of the factory upgrade table; taken as the total training
/// capacity boost, which is not confirmed.
/// </summary>
public enum EnumRewardsType
{
	FactoryMax = (int)BoostsEnum.ECONOMICS_TRAIN_CAPACITY
}
