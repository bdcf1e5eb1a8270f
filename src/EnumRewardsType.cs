public enum EnumRewardsType
{
	FactoryMax
}
