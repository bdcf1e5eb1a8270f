public enum ECVBUYWAY
{
	GoldBuy,
	GoldUpGrade
}
