public enum eItemCommonType
{
	Coin
}
