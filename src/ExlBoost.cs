/// <summary>
/// 加成表的加成id
/// </summary>
public class ExlBoost
{
	/// <summary>
	/// Each name takes its value from BoostsEnum, so these ids always equal the matching BoostsEnum
	/// members for the neutral uranium, oil and energy output and capacity.
	/// </summary>
	public enum ExlNameIndex
	{
		neutralUraniumMineOutput = (int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME,//铀每小时产量
		neutralUraniumCapacity = (int)BoostsEnum.OTHER_URANIUM_CAPACITY,//铀仓库容量
		neutralOilMineOutput = (int)BoostsEnum.OTHER_OIL_HOURLYINCOME,//石油每小时产量
		neutralOilCapacity = (int)BoostsEnum.OTHER_OIL_CAPACITY,//石油仓库容量
		neutralEnergyMineOutput = (int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME,//能源每小时产量
		neutralEnergyCapacity = (int)BoostsEnum.OTHER_ENGRY_CAPACITY,//能源仓库容量
	}
}
