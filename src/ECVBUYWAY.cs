/// <summary>
/// CV buy way: 1 bought with gold, 2 the other way CVBaseUI accepts (ExlField_CVData,
/// CVResearchList).
/// </summary>
public enum ECVBUYWAY
{
	GoldBuy = 1,
	GoldUpGrade = 2
}
