public enum eItemCommonType
{
	// the wishing coins' item box (ItemBox.WishingCoins), which LotteryUI opens
	Coin = 35
}
