/// <summary>
/// Twelve country banner values, numbered from 1 to 12 in the order declared.
/// </summary>
public enum CountryBannerEnum{
	
	Meiguo = 1,
	Yinguo,
	Deguo,
	Faguo,
	Yidali,
	Riben,
	Zhonguo,
	Eluosi,
	Yindu,
	Baxi,
	Taiguo,
	Nanfei,
}
